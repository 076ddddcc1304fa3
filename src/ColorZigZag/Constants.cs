/*
 * Holds shared string constants and enums for store addresses, the leaderboard, saved keys and
 * analytics; it has no behaviour of its own.
 */
using UnityEngine;


namespace ColorZigZag
{
    public class Constants : MonoBehaviour
    {
        /// <summary>
        /// Each store has two address forms: a web address and one using the store app's own
        /// scheme.
        /// </summary>
        public const string k_AppStoreLinkFull = "https://itunes.apple.com/app/idYOUR_APP_STORE_ID";
        public const string k_AppStoreLink = "itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID";
        public const string k_GooglePlayLinkFull = "https://play.google.com/store/apps/details?id=com.peltenix.colorzigzag";
        public const string k_GooglePlayLink = "market://details?id=com.peltenix.colorzigzag";
        public const string k_FacebookLink = "https://www.facebook.com";
        /// <summary>
        /// Leaderboard identifier kept as a plain string.
        /// </summary>
        public const string k_Leaderboard = "YOUR_LEADERBOARD_ID";

        //Quests
        public const string k_FirstRun = "FirstRun";

        //Revive
        public const string k_ReviveCountDown = "ReviveCountDown";

        /// <summary>
        /// Event names spelled exactly as declared. Their integer values follow declaration order,
        /// so inserting a member shifts every later value.
        /// </summary>
        public enum eAnalyticsEvents
        {
            //General
            share,
            leaderboard,
            more_games,
            achievements,
            rate_us_impression,
            rate_us,
            //NO_ADS
            no_ads_impression,
            no_ads,
            no_ads_completed,
            //RV_COINS
            RV_coins_impression,
            RV_coins,
            RV_coins_complete,
            //RV_REVIVE
            RV_revive_impression,
            RV_revive,
            //RV_REVIVE_SKIP
            RV_revive_skip,
            RV_revive_complete,
            //Game
            played,
            //Shop
            character_shop_impression,
            character_shop,
            character_purchase_itemid,
            character_purchase_completed_itemid,
            ad_show,
            attempt_length,
            start_screen_length,
            end_screen_length,
            shop_length,
        }

        /// <summary>
        /// Parameter names attached to analytics events.
        /// </summary>
        public enum eAnalyticsValues
        {
            coin_balance,
            game_time,
            coins_collected,
            score,
            revive,
            origin,
            coins_spent,
            fail_reason,
            log_timed_event,
            coins_rewarded,
            socialService,
            seconds_left
        }

        /// <summary>
        /// The screen an action started from.
        /// </summary>
        public enum eOrigin
        {
            start_screen,
            end_screen
        }
    }
}
