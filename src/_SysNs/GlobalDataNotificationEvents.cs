/*
 * Two abstract MonoBehaviour bases connect a component to static GlobalNotifier events: one to the
 * data-changed pair, the other to the gameplay pair. Each base subscribes its virtual handlers in
 * Start and removes them in OnDestroy, and subclasses override only the handlers they need. A
 * subclass that overrides Start or OnDestroy must call the base version. Otherwise the handlers
 * are never attached, or they stay attached to the static events after the component is destroyed.
 */
using System;
using UnityEngine;

namespace _SysNs
{
    // Events should pass Data: int,double,string, custom Data etc
    // Object not as param. Not for ext functions...
    public abstract class GlobalDataNotificationListener : MonoBehaviour
    {
        protected virtual void Start()
        {
            Subscribe();
        }

        /// <summary>
        /// Subscribe has no guard, so calling it again adds the handlers a second time and each
        /// event then reaches them twice.
        /// </summary>
        protected void Subscribe()
        {
            GlobalNotifier.DataChangedEvent += OnDataChangedEvent;
            GlobalNotifier.ExtDataChangedEvent += OnExtDataChangedEvent;
        }

        protected void UnSubscribe()
        {
            GlobalNotifier.DataChangedEvent -= OnDataChangedEvent;
            GlobalNotifier.ExtDataChangedEvent -= OnExtDataChangedEvent;
        }

        public virtual void OnDataChangedEvent(GlobalNotifier.DataChangedNotificationId id)
        {
        }

        public virtual void OnExtDataChangedEvent(GlobalNotifier.DataChangedNotificationId id, Type paramType,
            object param)
        {
        }

        protected virtual void OnDestroy()
        {
            UnSubscribe();
        }
    }

    // Events should pass Data: int,double,string, custom Data etc
    // Object not as param. Not for ext functions...
    public abstract class GlobalGameplayNotificationListener : MonoBehaviour
    {
        protected virtual void Start()
        {
            Subscribe();
        }

        protected void Subscribe()
        {
            // Same pairing as the data listener: both gameplay events are attached here and
            // detached together in UnSubscribe.
            GlobalNotifier.GameplayEvent += OnGameplayEvent;
            GlobalNotifier.ExtGameplayEvent += OnExtGameplayEvent;

            // Logs the GameObject name on every subscription.
            Debug.Log("----------------------          GlobalGameplayNotificationListener - subscribed " +
                      gameObject.name);
        }

        protected void UnSubscribe()
        {
            GlobalNotifier.GameplayEvent -= OnGameplayEvent;
            GlobalNotifier.ExtGameplayEvent -= OnExtGameplayEvent;
        }

        public virtual void OnGameplayEvent(GlobalNotifier.GameplayNotificationId id)
        {
        }

        public virtual void OnExtGameplayEvent(GlobalNotifier.GameplayNotificationId id, Type paramType, object param)
        {
        }

        protected virtual void OnDestroy()
        {
            UnSubscribe();
        }
    }
}
