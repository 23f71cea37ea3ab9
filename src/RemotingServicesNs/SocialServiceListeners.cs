/*
 * Supplies the social-service side of login for GanjaServer: a listener builds or reads
 * Credentials, hands them to GanjaServer.UpdateCredentials and raises AuthInfoLoaded, the id on
 * which GanjaServerHandler.OnNotification loads the game from the server. DummyServiceListener
 * works without a social service, from the fixed profile of DummyLocalUser, so its loading
 * finishes in the same call. GoogleServiceListener starts from Social.Active.localUser:
 * OnStateLoaded checks credentials read from a save slot, OnStateConflict chooses between two
 * stored copies, and RefillFromPlugins rebuilds wrong credentials, finishing in UpdateGanjaData
 * once the Facebook read answers. When stored credentials prove wrong, DoSaveAuthInfo is raised
 * right after AuthInfoLoaded so that the corrected set is saved back.
 */
using System;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using Prime31;
using _SysNs;

namespace RemotingServicesNs
{
    /// <summary>
    /// A local user with fixed values: signed in, online, no friends, one constant id and name. The
    /// class lists ILocalUser again, so calls made through ILocalUser or IUserProfile reach these
    /// hiding members, while calls through a LocalUser reference still reach the base class's
    /// members.
    /// </summary>
    public class DummyLocalUser: LocalUser, ILocalUser
    {

        /// <summary>
        /// Starts true, so the user counts as signed in even before Authenticate is called.
        /// </summary>
        bool _authenticated = true;
        public new bool authenticated { get { return _authenticated; } }
        public new IUserProfile[] friends { get { return null; } }
        public new bool underage { get { return false; } }

        /// <summary>
        /// Answers at once, inside this call, with true; a null callback throws a
        /// NullReferenceException.
        /// </summary>
        public new void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            callback(_authenticated);
        }

        /// <summary>
        /// Always reports failure, matching friends, which is null.
        /// </summary>
        public new void LoadFriends(Action<bool> callback)
        {
            callback(false);
        }
        public new string id
        {
            get
            {
                return "100000000000000000001";
            }
        }

        public new UnityEngine.Texture2D image
        {
            get
            {
                return null;
            }
        }

        public new bool isFriend
        {
            get
            {
                return false;
            }
        }

        public new UserState state
        {
            get
            {
                return UserState.Online;
            }
        }

        public new string userName
        {
            get
            {
                return "Dummy user";
            }
        }
    }

    public class DummyServiceListener : ISocialServiceListener
    {
        DummyLocalUser _dummyLocalUser = new DummyLocalUser();
        Credentials _credentials = new Credentials();

        /// <summary>
        /// Rebuilds the credentials from the dummy user on every call instead of reading stored
        /// ones, then raises AuthInfoLoaded; unlike the other load paths it does not raise
        /// DoSaveAuthInfo.
        /// </summary>
        public void LoadCredentialsFromSocialService()
        {
            GenerateCredentialsForDummyUser();
            GanjaServer.UpdateCredentials(this.credentials);
            GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoLoaded);
        }
        public DummyLocalUser DummyLocalUser { get { return _dummyLocalUser; } }
        public Credentials credentials { get { return _credentials; } }


        /// <summary>
        /// Ties every id field to the dummy user's id: GlobalUserId and GoogleId both become that
        /// id, and the password is generated from it. DataFormatId takes the current
        /// VersionManager.VersionMarker, so credentials built here always carry the current data
        /// format.
        /// </summary>
        public void GenerateCredentialsForDummyUser()
        {
            this.credentials.GlobalUserId = DummyLocalUser.id;
            this.credentials.GlobalPassword = this.credentials.GeneratePassword(DummyLocalUser.id);
            this.credentials.GoogleId = DummyLocalUser.id;

            this.credentials.GlobalUserId = DummyLocalUser.id;
            this.credentials.DataFormatId = VersionManager.VersionMarker;
            this.credentials.GlobalPassword = this.credentials.GeneratePassword(DummyLocalUser.id);
            this.credentials.UserDisplayName = DummyLocalUser.userName;
            this.credentials.UpdateTimeStamp();
            this.credentials.GoogleId = DummyLocalUser.id;

            // If UpdateTimeStamp still left TimeStamp empty, it is stamped once more.
            if (string.IsNullOrEmpty(this.credentials.TimeStamp))
            {
                this.credentials.UpdateTimeStamp();
            }
        }


        /// <summary>
        /// Keeps the held credentials only when Credentials.IsCorrect accepts them and their
        /// GoogleId equals the id of Social.Active.localUser, which is not necessarily
        /// DummyLocalUser. Otherwise they are regenerated from the dummy user.
        /// </summary>
        public void LoadCredentialsFromLocalUser()
        {
            if (Credentials.IsCorrect(credentials) && credentials.GoogleId == UnityEngine.Social.Active.localUser.id)
            {
                _LOG.Warn(" Loading credentials from service successful, loaded:" + credentials.Serialize());

                GanjaServer.UpdateCredentials(this.credentials);
                GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoLoaded);
            }
            else
            {

                _LOG.Warn(" Founded that loaded credentials are wrong, it is " + credentials.Serialize() + ", generate new ones");
                GenerateCredentialsForDummyUser();
                GanjaServer.UpdateCredentials(this.credentials);
                _LOG.Warn(" Using  corrected credentials as loaded: " + credentials.Serialize());
                // AuthInfoLoaded comes before DoSaveAuthInfo, so the corrected credentials are
                // already in GanjaServer when the save request copies GanjaServer.AuthInfo.
                GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoLoaded);
                _LOG.Warn(" Saving corrected credentials as " + credentials.Serialize());
                GanjaServer.Notify(GanjaServer.NotificationId.DoSaveAuthInfo);

            }
        }

        /// <summary>
        /// Copies GanjaServer.AuthInfo into the held credentials first, so the overload stamps
        /// whatever GanjaServer currently holds.
        /// </summary>
        public void SaveAuthInfoToSocialService()
        {
            credentials.LoadFromOtherPallet(GanjaServer.AuthInfo);
            SaveAuthInfoToSocialService(credentials);
        }

        /// <summary>
        /// Nothing is stored here: the credentials only get a new timestamp, and AuthInfoSaved is
        /// raised at once.
        /// </summary>
        public void SaveAuthInfoToSocialService(Credentials newCredentials)
        {
            newCredentials.UpdateTimeStamp();
            GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoSaved);
        }
    }




    /// <summary>
    /// credentials: GameServices. Find information about credentials that will help to identify current user on some external service
    /// </summary>
    public     class GoogleServiceListener : ISocialServiceListener 
    {
        
        Credentials _credentials = new Credentials();

       


        public Credentials credentials { get { return _credentials; } }

        public void LoadCredentialsFromSocialService()
        {
            if (!IsAuthenticated())
            {
                _LOG.Err("LoadCredentialsFromGoogleGameService Can't load auth info as not authentificated");
                return;
            }
            _LOG.Info("Reading from PlayGamesPlatform...");
            


        }

        /// <summary>
        /// A null local user counts as not signed in, rather than throwing.
        /// </summary>
        protected bool IsAuthenticated()
        {
            return (UnityEngine.Social.Active.localUser != null) ? UnityEngine.Social.Active.localUser.authenticated : false;     
        }

        /// <summary>
        /// A failed read is only logged and raises nothing, so no AuthInfoLoaded follows it. A read
        /// that succeeds overwrites the held credentials from the slot's bytes before they are
        /// checked.
        /// </summary>
        public void OnStateLoaded(bool success, int slot, byte[] data)
        {
            _LOG.Info("Process on state loaded...");
            if (!success)
            {
                _LOG.Warn(" Loading credentials failed  ");
            }
            else
            {

                credentials.BinaryDeserialize(data);
                // This is the same check as in the dummy listener: valid credentials that belong
                // to the signed-in Google user. Any mismatch, for example a slot saved by another
                // account, sends the flow to RefillFromPlugins.
                if (Credentials.IsCorrect(credentials) && credentials.GoogleId == UnityEngine.Social.Active.localUser.id)
                {
                    _LOG.Warn(" Loading credentials from service successful, loaded:" + credentials.Serialize());
                    GanjaServer.UpdateCredentials(this.credentials);
                    GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoLoaded);

                }
                else
                {

                    _LOG.Warn(" Founded that loaded credentials are wrong, it is " + credentials.Serialize());
                    RefillFromPlugins();

                }
            }
        }

        /// <summary>
        /// This is the callback given to FacebookExt.ReadFacebookData. A null result leaves
        /// FacebookId as it was, but the credentials are still pushed, announced as loaded and sent
        /// to be saved.
        /// </summary>
        public void UpdateGanjaData(FacebookMeResult meResult)
        {
            if (meResult != null)
            {
                _LOG.Info("GoogleServiceListener updating FacebookId, Old FacebookId = '" + credentials.FacebookId + " new FacebookId " + meResult.id);
                credentials.FacebookId = meResult.id;

            }
            else
            {
                _LOG.Info("GoogleServiceListener nothing got from Facebook plugin, it stay unchanged");
            };




            GanjaServer.UpdateCredentials(this.credentials);
            _LOG.Warn(" Using  corrected credentials as loaded: " + credentials.Serialize());
            GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoLoaded);
            _LOG.Warn(" Saving corrected credentials as " + credentials.Serialize());
            GanjaServer.Notify(GanjaServer.NotificationId.DoSaveAuthInfo);
        }












        /// <summary>
        /// When one side is null, the other side is returned, so with local bytes and a null server
        /// copy the local bytes win; when both are null, the result is null. Otherwise both copies
        /// are deserialized only to compare them and are destroyed afterwards.
        /// </summary>
        public byte[] OnStateConflict(int slot, byte[] local, byte[] server)
        {
           _LOG.Warn("--- Found conflict ----");
            byte[] conflictResult = null;
            if (server == null)
            {
                conflictResult = local;
            }
            else
            if (local == null)
            {
                conflictResult = server;
            }
            else
            {
                {
                    var serverMe = new Credentials(); var localMe = new Credentials();
                    serverMe.BinaryDeserialize(server); localMe.BinaryDeserialize(local);

                    // The server copy replaces the local one only when the local credentials are
                    // earlier than the server's; in every other case the local copy is kept.
                    conflictResult = localMe.IsEarler(serverMe) ? server : local;

                    serverMe.DestroyData(); serverMe = null; localMe.DestroyData(); localMe = null;
                }
            }
            return (conflictResult);
        }

        public void SaveAuthInfoToSocialService()
        {
            credentials.LoadFromOtherPallet(GanjaServer.AuthInfo);
            SaveAuthInfoToSocialService(credentials);
        }



        /// <summary>
        /// Returns without any log or notification when there are no credentials or no signed-in
        /// user, so no AuthInfoSaved is raised in those cases.
        /// </summary>
        public void SaveAuthInfoToSocialService(Credentials newCredentials)
        {

            if (newCredentials == null || IsAuthenticated() == false) return;

			newCredentials.UpdateTimeStamp(); 
            byte[] dataPallet = newCredentials.BinarySerialize();

            if (dataPallet == null) { _LOG.Err("credentials:Nothing to save"); return; }

            _LOG.Info("Saving " + newCredentials.Serialize());
    
        }

        /// <summary>
        /// Only a successful save raises AuthInfoSaved; a failure is only logged.
        /// </summary>
        public void OnStateSaved(bool success, int slot)
        {
            _LOG.Info(success ? "credentials: SAVED SUCCESSFULLY" : "credentials: CAN'T  SAVE");
            if (success)
            {
                GanjaServer.Notify(GanjaServer.NotificationId.AuthInfoSaved);
            }
        }


        /// <summary>
        /// Every field is refilled from the signed-in social user before the Facebook read starts,
        /// so the credentials that UpdateGanjaData pushes already carry them.
        /// </summary>
        public void RefillFromPlugins()
        {
            _LOG.Warn("Refill credentials from plugins");
            credentials.GlobalUserId = UnityEngine.Social.Active.localUser.id;
            credentials.DataFormatId = VersionManager.VersionMarker;
            credentials.GlobalPassword = credentials.GeneratePassword(UnityEngine.Social.Active.localUser.id);
            credentials.UserDisplayName = UnityEngine.Social.Active.localUser.userName;
            credentials.UpdateTimeStamp();

            credentials.GoogleId = UnityEngine.Social.Active.localUser.id;

            FacebookExt.ReadFacebookData(UpdateGanjaData);
        }
       


    }


}
