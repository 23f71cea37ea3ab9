/*
 * Base class for the receiver of dialog commands. Start runs the subclass's Initialize and then
 * registers this object as the single CommonDialogs listener, and OnDestroy unregisters it.
 */
using UnityEngine;
using System;

namespace CommonDialogsNs
{
    public abstract class CommonDialogsListener : MonoBehaviour
    {

        protected virtual void Start()
        {
            // Initialize runs before Subscribe, so the dialog table exists before any command can
            // arrive.
            this.Initialize();
            this.Subscribe();
        }

        public abstract void Initialize();

        public abstract void OnNotification(CommonDialogs.CommandId id,Type dialog, object parameters);

        protected void Subscribe()
        {
            CommonDialogs.Register(this );
        }

        protected void UnSubscribe()
        {
            CommonDialogs.UnRegister(this);
        }

        protected virtual void OnDestroy()
        {
            this.UnSubscribe();
        }
    }
}
