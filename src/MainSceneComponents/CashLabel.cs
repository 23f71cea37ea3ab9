/*
 * Shows the player's coin count by polling the user state every frame, on top of the cash-changed
 * event handling inherited from DataLabelBase.
 */
using UnityEngine;

namespace MainSceneComponents
{
    public class CashLabel : DataLabelBase
    {
        /// <summary>
        /// Starts at -1 so that the first Update always writes the label.
        /// </summary>
        long oldCoinsVal = -1;

        protected override void Initialize()
        {
            FormatString = Localization.Get("cash") + " {0}";
            changedDataEventId = GlobalNotifier.DataChangedNotificationId.CashChanged;
        }

        void Update()
        {
            // Avoiding spikes caused by SetValue method
            if (oldCoinsVal != GameStateManager.Instance().User.Coins)
            {
                oldCoinsVal = GameStateManager.Instance().User.Coins;
                uiLabel.text = MathUtil.GetDisplayableAmount(GameStateManager.Instance().User.Coins.ToString());
            }
        }
    }
}
