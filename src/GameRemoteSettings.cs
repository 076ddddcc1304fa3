/*
 * Project-level subclass that adds nothing to GameRemoteSettingsBase.
 */
using LorvaTor;

public class GameRemoteSettings : GameRemoteSettingsBase
{
}
