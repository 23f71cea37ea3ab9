/*
 * Shows the player's diamond count by polling the user state every frame and rewriting the label
 * only when the value differs from the last one seen, alongside the inherited event handling.
 */
using UnityEngine;

namespace MainSceneComponents
{
    public class DiamondsLabel : DataLabelBase
    {
        /// <summary>
        /// -1 forces a write on the first frame.
        /// </summary>
        long oldDiamondsVal = -1;

        protected override void Initialize()
        {
            FormatString = Localization.Get("diamonds") + " {0}";
            changedDataEventId = GlobalNotifier.DataChangedNotificationId.DiamondsChanged;
        }

        void Update()
        {
            // Avoiding spikes caused by SetValue method
            if (oldDiamondsVal != GameStateManager.Instance().User.Diamonds)
            {
                oldDiamondsVal = GameStateManager.Instance().User.Diamonds;
                uiLabel.text = MathUtil.GetDisplayableAmount(GameStateManager.Instance().User.Diamonds.ToString());
            }
        }
    }
}
