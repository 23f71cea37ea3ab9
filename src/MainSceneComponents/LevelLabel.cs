/*
 * Shows the player level, updated through DataLabelBase when a level-changed event arrives.
 */
namespace MainSceneComponents
{
    public class LevelLabel : DataLabelBase
    {
        protected override void Initialize()
        {
            FormatString = "{0}";
            changedDataEventId = GlobalNotifier.DataChangedNotificationId.LevelChanged;
        }
    }
}
