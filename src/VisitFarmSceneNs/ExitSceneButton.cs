/*
 * Turns each click on its object into a DoCloseFriendsFarm notification on the global notifier.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class ExitSceneButton: MonoBehaviour
    {
        #region public implementation

        public ExitSceneButton()
        {
        }

        #endregion

        void OnClick()
        {
            GlobalNotifier.Notify(GlobalNotifier.NotificationId.DoCloseFriendsFarm);
        }
    }
}
