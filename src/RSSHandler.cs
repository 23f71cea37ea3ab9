/*
 * Sends RSS marketplace calls to the game server through the SCGameStateRequest singleton, as GET
 * requests with query strings or, for putting an item on sale, a POST of the item's JSON.
 * Sale-item and newspaper fetches hand their replies straight to the caller's callback. The other
 * calls route replies to the handlers here, which treat the exact strings "error" or "exception"
 * as failure and show a popup.
 */
using UnityEngine;
using System;


public class RSSHandler : Singleton <RSSHandler>
{
	public void putItemOnSale( RSSItemModel item )
	{
		// A null item is logged and dropped, so no request is sent and no completion handler runs.
		if( item == null )
		{
			Debug.LogError( "Try to post null item on sale" );
			return;
		}

		Singleton<SCGameStateRequest>.Instance.sendPostRequest( "rss/put_item_on_sale", item.getAsJson(), PostItemOnSaleComplete );
	}

	public void updateItemToFeatured( int cid )
	{
		Singleton<SCGameStateRequest>.Instance.sendGetRequest( "rss/update_item_to_featured?cid=" + cid, UpdateFeatureOnComplete );
	}
	
	public void purchaseItem( int cid, string buyerName, string buyerId )
	{
		// Only the buyer name is URL-escaped; cid and buyerId go into the query as they are. With
		// cid 12, buyerId u1 and name Ann the path is
		// rss/purchase_item?cid=12&buyer_id=u1&buyer_name=Ann.
		string byName = WWW.EscapeURL(buyerName);
		Singleton<SCGameStateRequest>.Instance.sendGetRequest( "rss/purchase_item?cid=" + cid + "&buyer_id=" + buyerId + "&buyer_name=" + byName, PurchaseItemOnComplete );
	}
	
	public void deleteItem( int cid )
	{
		Singleton<SCGameStateRequest>.Instance.sendGetRequest( "rss/delete_item?cid=" + cid, DeleteItemOnComplete );
	}

	public void getUserSaleItems( string userId, Action<string> onCompleteMethodName )
	{
		Singleton<SCGameStateRequest>.Instance.sendGetRequest( "rss/get_user_sale_items?user_id=" + userId, onCompleteMethodName );
	}

	public void getNewsPaperAds( string userId, Action<string> onCompleteNewspaperData )
	{
		Debug.Log( "send reqpuest getNewsPaperAds " + userId );
		Singleton<SCGameStateRequest>.Instance.sendGetRequest( "rss/get_news_paper_ads?user_id=" + userId, onCompleteNewspaperData );
	}

	public void PostItemOnSaleComplete( string response )
	{
		Debug.LogError( "PostItemOnSaleComplete :" + response );
		// The loading indicator is hidden whatever the reply. The literal strings "error" and
		// "exception" mark failure, which a popup shows.
		GFUtil.ShowLoadingIndicator( false, false );
		if( response.Equals("error") || response.Equals("exception") )
		{
			//show error
			GameController.PopupMessage( response, "Error POSTING Item on sale", "Okay" );
		}
	}

	public void DeleteItemOnComplete( string response )
	{
		Debug.LogError( "DeleteItemOnComplete :" + response );
		// On failure this returns before the loading indicator is hidden, whereas the post and
		// purchase handlers hide it first.
		if( response.Equals("error") || response.Equals("exception") )
		{
			//show error
			GameController.PopupMessage( response, "Error DELETING Item from sale", "Okay" );
			return ;
		}
		GFUtil.ShowLoadingIndicator( false, false );	
	}

	public void UpdateFeatureOnComplete( string response )
	{
		Debug.LogError( "UpdateFeatureOnComplete :" + response );
		if( response.Equals("error") || response.Equals("exception") )
		{
			//show error
			GameController.PopupMessage( response, "Error UPDATE FEATURE Item from sale", "Okay" );
			return ;
		}
		GFUtil.ShowLoadingIndicator( false, false );	
	}

	public void PurchaseItemOnComplete( string response )
	{
		Debug.LogError( "PurchaseItemOnComplete :" + response );
		GFUtil.ShowLoadingIndicator( false, false );
		if( response.Equals("error") || response.Equals("exception") )
		{
			//show error
			GameController.PopupMessage( response, "Error Purchasing Item", "Okay" );
		}
	}
}
