/*
 * Provides a base component for dialog windows, and a static channel that routes open and close
 * commands to a single registered listener. A dialog hides itself in Awake. OnShow activates it
 * and enables the UICamera and Camera on its grandparent, and OnClose re-enables touch counting on
 * the grid when a grid exists. CommonDialogs holds one static listener: Register replaces it and
 * UnRegister clears it. Send, Open and Close forward a command with a dialog type to that
 * listener, and do nothing when none is registered.
 */
using UnityEngine;
using System;

namespace CommonDialogsNs
{
    public class CommonDialogController : MonoBehaviour
    {   
        public IDialogParameters DialogParameters;
        private Transform _cachedTransform;
        /// <summary>
        /// Looks up transform on first use and reuses it afterwards.
        /// </summary>
        public Transform cachedTransform { get { if (_cachedTransform == null) _cachedTransform = transform; return _cachedTransform;  } }
        
        public virtual void Awake()
        {
            this.gameObject.SetActive(false);
        }

        private void EnableCamera(bool val)
        {
            // The object holding the cameras is the dialog's grandparent, so a dialog must sit
            // exactly two levels below it.
            var cameraObject = transform.parent.parent.transform.gameObject;
            if (cameraObject != null)
            {
                cameraObject.GetComponent<UICamera>().enabled = val;
                cameraObject.GetComponent<Camera>().enabled = val;
            }

        }
        
        public virtual void OnShow()
        {
            this.gameObject.SetActive(true);
            EnableCamera(true);
        }

        public virtual void OnClose()
        {
            if (GameController.GridMovement != null)
            {
                GameController.GridMovement.EnableTouchesCount();
            }
        }
    }
      public class CommonDialogs
    {
          public enum CommandId
          {
              Open,	// = 0 open a window
              Close  // = 1 close a window, that was opened before
          }

          public delegate void OnDiamondsButtonClicked();
          /// <summary>
          /// Static callbacks that other code can assign and invoke; they are not called anywhere
          /// here.
          /// </summary>
          public static OnDiamondsButtonClicked onDiamondsButtonClicked;
          public delegate void OnUpgradeDone();
          public static OnUpgradeDone onUpgradeDone=null;
      
          static CommonDialogsListener listener;

          public static void Register(CommonDialogsListener eventsListener)
          {
              listener = eventsListener;
          }

          public static void UnRegister(CommonDialogsListener eventsListener)
          {
              // Clears the listener whatever argument is passed.
              listener = null;
          }

          public static void Send(CommonDialogs.CommandId id, Type dialogManagerTypeId , object parameters)
          {
              if (listener == null)
                  return;
              listener.OnNotification(id,dialogManagerTypeId, parameters);
          }

          /// <summary>
          /// The type argument alone picks which dialog the listener acts on; paramters is handed
          /// through unchanged.
          /// </summary>
          public static void Open<UpgradeDialog>(object paramters)
          {
              CommonDialogs.Send(CommonDialogs.CommandId.Open, typeof(UpgradeDialog), paramters);
          }

          public static void Close<UpgradeDialog>()
          {
            Send(CommandId.Close, typeof(UpgradeDialog), null);
          }

       

    }
}
