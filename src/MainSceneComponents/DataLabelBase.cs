/*
 * Base for labels that show one value: Start runs Initialize, subscribes to the external
 * data-changed event and shows "?" until an event with the matching id arrives, whose parameter
 * then becomes the text.
 */
using System;
using UnityEngine;

namespace MainSceneComponents
{
    public class DataLabelBase : MonoBehaviour
    {
        UILabel _uiLabel; 
    
        /// <summary>
        /// Fetched lazily from this GameObject's UILabel and cached.
        /// </summary>
        protected UILabel uiLabel
        {
            get
            {
                if (_uiLabel == null)
                {
                    _uiLabel = GetComponent<UILabel>();
                }
                return _uiLabel; 
            }
        }
        protected GlobalNotifier.DataChangedNotificationId changedDataEventId;
        protected string FormatString = "Label {0}";
        protected virtual void Start()
        {
            Initialize();
            Subscribe();
            SetValue("?");
        }

        /// <summary>
        /// Subclasses override this to choose the event id; the base default is the cash event.
        /// </summary>
        protected virtual void Initialize()
        {
            FormatString = Localization.Get("cash") + " {0}";
            changedDataEventId = GlobalNotifier.DataChangedNotificationId.CashChanged;
        }
        protected void SetValue(string val)
        {
            uiLabel.text = MathUtil.GetDisplayableAmount(val);
        }
        protected void Subscribe()
        {
            GlobalNotifier.ExtDataChangedEvent += OnExtDataChangedEvent;
        }
        protected void UnSubscribe()
        {
            GlobalNotifier.ExtDataChangedEvent -= OnExtDataChangedEvent;
        }
        public virtual void OnExtDataChangedEvent(GlobalNotifier.DataChangedNotificationId id, Type paramType, object param)
        {
            if (id == changedDataEventId)
            {
                // Convert.ToString turns a null parameter into an empty string.
                SetValue(Convert.ToString(param));
            }
        }
        protected virtual void OnDestroy()
        {
            // The event is static, so removing the handler stops it from firing on a destroyed
            // component.
            UnSubscribe();
        }
    }
}
