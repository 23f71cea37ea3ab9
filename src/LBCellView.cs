/*
 * Fills one leaderboard row from an LbItemModel and, when the row is tapped, moves the LBView's
 * single shared visit-farm button into it with the row's user id and name. The current player's
 * own row is tinted green and ignores taps.
 */
using UnityEngine;

public class LBCellView : MonoBehaviour {
	
	[SerializeField]
	private UILabel index;
	
	[SerializeField]
	private UILabel level;
	
	[SerializeField]
	private UILabel username;

	[SerializeField]
	private UISprite rowBg;
	
	[SerializeField]
	private UILabel rank;
	
	private LBView lbView;
	private string visitid = string.Empty;
	private string visitname = string.Empty;
	
	public void DisplayItem(LbItemModel itemModel, int listIndex, LBView lbview) {
		index.text = listIndex.ToString();
		level.text = itemModel.level+"";
		username.text = itemModel.userName;
		rank.text = itemModel.score+"";
		lbView = lbview;
		visitid = itemModel.userId;
		visitname = itemModel.userName;
		
		// The own-row check reads visitid, so it has to run after visitid is assigned above.
		bool isMyCell = IsMyCell ();
		
		if(isMyCell)
		{
			rowBg.color = new Color(0.17f,0.80f,0.17f);
		}
	}
	
	private bool IsMyCell () {
		// The Facebook id is compared only when a session is valid and that id is longer than two
		// characters; otherwise the game's user id is compared.
		if(FacebookCombo.isSessionValid () && GameController.MY_FACEBOOK_ID.Length > 2)
		{
			if(visitid.Equals(GameController.MY_FACEBOOK_ID))
			{
				return true;
			}
		}else
		{
			if(visitid.Equals (GameController.GetUserId ()))
			{
				return true;
			}
		}
		return false;
	}
	
	public void CellOnClick () {
		bool isMyCell = IsMyCell();
		if(isMyCell)
		{
			return;
		}
		
		if(lbView!= null)
		{
			lbView.visitFarmButton.SetActive(true);
			// Reparenting moves the one shared button out of the row that held it before, so only
			// one row shows it at a time.
			lbView.visitFarmButton.transform.parent = transform;
			lbView.visitFarmButton.transform.localPosition = new Vector3(270, 0, 0);
			LbVisitFarmButton lvfb_ = lbView.visitFarmButton.GetComponentInChildren <LbVisitFarmButton>();
			
			if(lvfb_ != null){
				lvfb_.userId = visitid ;
				lvfb_.userName = visitname;
			}
		}
	}
}
