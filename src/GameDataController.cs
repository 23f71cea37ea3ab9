/*
 * Holds three flags on a singleton, named for friend visits, quick-set and game loading. The
 * properties read and write them with no checks and no side effects.
 */
using UnityEngine;

public class GameDataController : Singleton<GameDataController>{
	
	  private bool isOnFriend =false;
      private bool isOnFriendQuickSet = false;
      private bool isGameLoaded = false;


      public bool IsOnFriend
      {
          get { return isOnFriend; }
          set { isOnFriend = value; }
      }

      public bool IsGameLoaded
      {
          get { return isGameLoaded; }
          set { isGameLoaded = value; }
      }


      public bool IsOnFriend_QuickSet
      {
          get { return isOnFriendQuickSet; }
          set { isOnFriendQuickSet = value; }
      }
}
