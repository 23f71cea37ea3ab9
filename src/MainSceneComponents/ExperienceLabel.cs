/*
 * Shows experience as "xp/goalXp": the first Update fills the label, and later experience or
 * goal-experience change notifications refresh it.
 */
using UnityEngine;

namespace MainSceneComponents
{
    /// <summary>
    /// Tip: Attach the script to label object to see the correct xp/goalxp text 
    /// on UILabel
    /// </summary>
    public class ExperienceLabel : MonoBehaviour
    {
        UILabel _uiLabel;
        /// <summary>
        /// Setting this back to true makes the next Update refresh the label once more.
        /// </summary>
        public bool UpdateOnce = true;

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

        /// <summary>
        /// Example: xp 150 and goalXp 400 give "150/400".
        /// </summary>
        protected string FormatString = "{0}/{1}";
        protected virtual void Start()
        {
            Subscribe();
        }

        void Update()
        {
            if (UpdateOnce)
            {
                UpdateOnce = false;
                RefreshValues();
            }
        }

        protected void RefreshValues()
        {
            // Without a UILabel on this GameObject, the refresh logs an error and changes nothing.
            if (uiLabel == null)
            {
                Debug.LogError("UILabel component not found");
                return;
            }
            int xp = GameStateManager.Instance().User.Xp;
            int goalXp = GameStateManager.Instance().User.GoalXp;
            
            uiLabel.text = string.Format(FormatString, xp, goalXp);  // !!! Avoid MathUtil truncation. Label now doesn't serve level gets
        }
        protected void Subscribe()
        {
            // Unlike DataLabelBase, this uses the parameterless DataChangedEvent, so values are
            // read from the user state rather than taken from the event.
            GlobalNotifier.DataChangedEvent += OnDataChangedEvent;      // WARNING: The processing moment (update or not) is not obvious. 
        }
        protected void UnSubscribe()
        {
            GlobalNotifier.DataChangedEvent -= OnDataChangedEvent;
        }
        public virtual void OnDataChangedEvent(GlobalNotifier.DataChangedNotificationId id)
        {
            if (id == GlobalNotifier.DataChangedNotificationId.ExperienceChanged ||
                id == GlobalNotifier.DataChangedNotificationId.GoalExperienceChanged)
            {
                RefreshValues();
            }
        }

        protected virtual void OnDestroy()
        {
            // Removes the handler from the static event so it no longer reaches this destroyed
            // component.
            UnSubscribe();
        }
    }
}
