/*
 * Gives one shared RSSCloudController, reached through Instance, with public completion delegates
 * for sales and newspaper data whose optional flag defaults to no failure.
 */
using System.Collections.Generic;
using LitJson;


public class RSSCloudController
{
		/// <summary>
		/// Callers assign onCompleteSalesData; invoking it with no argument passes isFailure as
		/// false.
		/// </summary>
		public delegate void OnCompleteSalesData( bool isFailure = false );
		public OnCompleteSalesData onCompleteSalesData = null;

		public delegate void OnCompleteNewspaperData( bool isFailure = false );
		public OnCompleteNewspaperData onCompleteNewspaperData = null;

		/// <summary>
		/// The instance is built when the static field is initialised and Instance only returns it,
		/// so every caller shares the same fields and delegate slots.
		/// </summary>
		private static RSSCloudController sInstance = new RSSCloudController();
		public static RSSCloudController Instance
		{
			get{ return sInstance; }
		}

	 	List<string> followersWhoNeedHelp = new List<string>();
		public bool isObjectIDRetrieved = false;
		public RSSItemModel itemModelWithObjectId = null;

		public void updateItemToFeatured( int itemId )
		{
		}
		
		public void purchaseItem( int itemId, string buyerName, string buyerId )
		{
		}
		
		public void deleteItem( int itemId )
		{
		}

		public void UpdateId( string from, string to )
		{
		}

		public void getUserSaleItems( string userId )
		{
		}

		public void getNewsPaperAds( string userId )
		{
		}

		private void PutHelpFirstTimeOnParse( string userid, bool isNeedHelp )
		{
		}

		private void UpdateHelpOnParse( string itemid, bool isNeedHelp )
		{
		}

		public void UpdateUserHelpStatus( string userid, bool isNeedHelp )
		{
		}

		public void GetUserHelpStatus( System.Collections.Generic.List<string> followFriendIdList )
		{
		}
}
