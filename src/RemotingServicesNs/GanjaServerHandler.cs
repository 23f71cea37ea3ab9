using System.Collections;
using UnityEngine;
using _SysNs;

namespace RemotingServicesNs
{
    /// <summary>
    /// Handles the server notifications that the debug buttons raise: saves the game state to the
    /// server, loads it from there, synchronises (save, then load) and logs in again through the
    /// social listener, which reloads the game once the credentials are loaded.
    /// </summary>
    public class GanjaServerHandler : GanjaServerListener
    {
        private ISocialServiceListener socialListener = new DummyServiceListener();

        /// <summary>
        /// Reports the connection state, which the server buttons start from.
        /// </summary>
        protected override void Start()
        {
            GanjaServer.SetInternetAccessibility(GFUtil.IsInternetAvailable());
            base.Start();
        }

        protected override void OnNotification(GanjaServer.NotificationId id)
        {
            switch (id)
            {
                case GanjaServer.NotificationId.DoSaveGameFromDsToServer: SaveGameToServer(); break;
                case GanjaServer.NotificationId.DoLoadGameFromServerToDs: LoadGameFromServer(); break;
                case GanjaServer.NotificationId.DoSynchronize: StartCoroutine(Synchronize()); break;
                case GanjaServer.NotificationId.DoRelogin:
                case GanjaServer.NotificationId.DoLoadAuthInfo: socialListener.LoadCredentialsFromSocialService(); break;
                case GanjaServer.NotificationId.DoSaveAuthInfo: socialListener.SaveAuthInfoToSocialService(); break;
                case GanjaServer.NotificationId.AuthInfoLoaded: LoadGameFromServer(); break;
            }
        }

        private void SaveGameToServer()
        {
            _LOG.Info("Saving the game state to the server");
            Singleton<SCGameStateHandler>.Instance.forcePostGameState();
        }

        /// <summary>
        /// Fetches the own farm's state (appstart); LoadGameState refreshes the farm with it. The
        /// changes not yet saved are dropped with the farm they belonged to, as GFUtil.RestartGame does.
        /// </summary>
        private void LoadGameFromServer()
        {
            GameObject gameState = GameObject.FindGameObjectWithTag("GAMESTATE");
            if (gameState != null)
            {
                _LOG.Info("Loading the game state from the server");
                DeltaManager.sharedDeltaManager().resetDelta();
                gameState.GetComponent<LoadGameState>().FetchGameState();
            }
        }

        /// <summary>
        /// The load waits a second so that the save's request is answered first.
        /// </summary>
        private IEnumerator Synchronize()
        {
            SaveGameToServer();
            yield return new WaitForSeconds(1f);
            LoadGameFromServer();
        }
    }
}
