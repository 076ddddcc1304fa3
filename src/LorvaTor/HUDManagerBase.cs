/*
 * Base HUD manager whose Show and Hide switch the GameObject under HUDRefs.HUDParent on and off.
 * Its initialization and core-loop hooks are empty virtuals that subclasses override to add
 * behaviour.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace LorvaTor
{
    public class HUDManagerBase : LifeCycleAttacher, ICoreLoopEvents, IInitializationEvents
    {
        [ReadOnly]
        public HUDRefs HUDRefs;

        /// <summary>
        /// Returns -2000, which is later than the game manager's -2800.
        /// </summary>
        protected override int GetExecutionOrder() { return -2000; }

        #region Methods
        public virtual void Show()
        {
            // HUDRefs and its HUDParent must be assigned before Show or Hide runs, or these calls
            // throw a NullReferenceException.
            this.HUDRefs.HUDParent.gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            this.HUDRefs.HUDParent.gameObject.SetActive(false);
        }
        #endregion Methods

        #region Initialization
        public virtual void OnInit_AppLaunch()
        {
        }
        public virtual void OnInit_Init()
        {
        }
        #endregion Initialization

        #region CoreLoop
        public virtual void OnCoreLoop_Awake()
        {
        }

        public virtual void OnCoreLoop_Start()
        {
        }

        public virtual void OnCoreLoop_End()
        {
        }

        public virtual void OnCoreLoop_Update()
        {
        }

        public virtual void OnCoreLoop_FixedUpdate()
        {

        }
        #endregion CoreLoop
    }
}
