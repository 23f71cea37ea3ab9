// Player stand-in (the Unity editor's errand boy objects): the boy on the farm (GameScreen) with
// his arrive/leave clips and their events, the board of the fetched item, and the prefabs under
// Resources/ErrandBoy (item list, search offers, sleeping, buy again, nice work).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class ErrandBoyPrefabs
	{
		public static void Register()
		{
			Prefab("ErrandBoy/ErrandBoyItem", () =>
			{
				GameObject root = Go("ErrandBoyItem", null, null, typeof(UISprite), typeof(BoxCollider), typeof(ErrandBoyItem));
				Go("itemImage", root, null, typeof(UISprite));
				return root;
			});
			Prefab(GFUtil.ERRAND_BOY_PREFAB, () =>
			{
				GameObject root = Dialog("ErrandBoyPrefab");
				var view = root.AddComponent<ErrandBoyView>();
				Set(view, "errandBoyItemPrefab", Resources.Load("ErrandBoy/ErrandBoyItem"));
				Set(view, "errandBoyItemParent", Go("Items", root).transform);
				GameObject search = Go("Button Search", root, null, typeof(UISprite), typeof(BoxCollider), typeof(ErrandBoySearchButton));
				search.GetComponent<BoxCollider>().enabled = false;
				Set(search.GetComponent<ErrandBoySearchButton>(), "buttonBg", search.GetComponent<UISprite>());
				Set(search.GetComponent<ErrandBoySearchButton>(), "buttonCollider", search.GetComponent<BoxCollider>());
				return root;
			});
			Prefab("ErrandBoy/ErrandBoySearchPrefab", () =>
			{
				GameObject root = Dialog("ErrandBoySearchPrefab");
				var view = root.AddComponent<ErrandBoySearchView>();
				Button("Button Item1", root, view, "FirstItemSelected");
				Button("Button Item2", root, view, "SecondItemSelected");
				Button("Button Item3", root, view, "ThirdItemSelected");
				Button("Button NoneRightNow", root, view, "NoneRightNow");
				return root;
			});
			Prefab("ErrandBoy/ErrandBoySleepingPrefab", () =>
			{
				GameObject root = Dialog("ErrandBoySleepingPrefab");
				root.AddComponent<ErrandBoySleepingView>();
				return root;
			});
			Prefab("ErrandBoy/ErrandBoyNiceWorkPrefab", () => Dialog("ErrandBoyNiceWorkPrefab"));
			Prefab("ErrandBoy/ErrandBoyBuyAgainPrefab", () =>
			{
				// The close button asks the view, which closes through the root's CloseAndScaleButton.
				GameObject root = Go("ErrandBoyBuyAgainPrefab", null, null, typeof(CloseAndScaleButton));
				Set(root.GetComponent<CloseAndScaleButton>(), "scaleTarget", root);
				Set(root.GetComponent<CloseAndScaleButton>(), "destroyTarget", root);
				var view = root.AddComponent<ErrandBoyBuyAgainView>();
				Button("Button Close", root, view, "CloseButtonClick");
				Button("Button 1Day", root, view, "UnlockFor1Day");
				Button("Button 5Days", root, view, "UnlockFor5Day");
				Button("Button 10Days", root, view, "UnlockFor10Day");
				Button("Button NoThanks", root, view, "NoThanksButtonClick");
				foreach (string d in new[] { "discount5Days", "discount10Days" }) Set(view, d, Go(d, root));
				view.transform.Find("discount5Days").gameObject.SetActive(false);
				view.transform.Find("discount10Days").gameObject.SetActive(false);
				return root;
			});
		}

		/// <summary>The boy on the farm (he takes the clicks) and the board where he puts what he fetched; GameScreen calls it.</summary>
		public static GameObject Farm(GameObject farm)
		{
			GameObject boy = Solid("ErrandBoy", farm, 300f, 400f, typeof(UISprite), typeof(UISpriteAnimationWithFinish), typeof(Animation), typeof(ErrandBoyAnimation), typeof(ErrandBoyController));
			boy.tag = "ErrandBoyController";
			// The arrive clip ends in PlayIdleAnimation, the leave clip in LeaveAnimDone (its events).
			boy.GetComponent<Animation>().AddClip(Clip(3f, "PlayIdleAnimation"), "ErrandBoyAnim");
			boy.GetComponent<Animation>().AddClip(Clip(3f, "LeaveAnimDone"), "ErrandBoyLeaveAnim");
			var animation = boy.GetComponent<ErrandBoyAnimation>();
			Set(animation, "positionFrom", Go("ErrandBoy From", farm).transform);
			Set(animation, "positionTo", Go("ErrandBoy To", farm).transform);
			Set(animation, "sprite", boy.GetComponent<UISprite>());
			Set(animation, "spriteAnimation", boy.GetComponent<UISpriteAnimationWithFinish>());
			GameObject ballon = Go("ErrandBoyBallon", boy, null, typeof(ErrandBoyBallon));
			ballon.GetComponent<ErrandBoyBallon>().itemSprite = Go("Sprite Item", ballon, null, typeof(UISprite)).GetComponent<UISprite>();
			ballon.GetComponent<ErrandBoyBallon>().ballonSprite = ballon.AddComponent<UISprite>();
			ballon.SetActive(false);
			GameObject discount = Go("DiscountBallon", boy, null, typeof(UISprite), typeof(BoxCollider), typeof(TweenRotation), typeof(DiscountBallonView));
			// Clickable only once it floats off (ErrandBoyAnimation.PlayBallonAnimation enables its collider).
			discount.GetComponent<BoxCollider>().enabled = false;
			discount.SetActive(false);
			Set(animation, "errandBoyBallon", ballon.GetComponent<ErrandBoyBallon>());
			Set(animation, "discountBallon", discount);

			GameObject board = Solid("ErrandBoyBuyItem", farm, 360f, 400f, typeof(ErrandBoyBuyItem));
			board.GetComponent<BoxCollider>().enabled = false;
			GameObject item = Go("Sprite BoughtItem", board, null, typeof(UISprite));
			item.GetComponent<UISprite>().enabled = false;
			Set(board.GetComponent<ErrandBoyBuyItem>(), "itemSprite", item.GetComponent<UISprite>());
			GameObject anim = Go("BoughtItemAnimation", board);
			anim.SetActive(false);
			Set(board.GetComponent<ErrandBoyBuyItem>(), "animObject", anim);
			Set(boy.GetComponent<ErrandBoyController>(), "errandBoyAnimation", animation);
			Set(boy.GetComponent<ErrandBoyController>(), "errandBoyBuyItem", board.GetComponent<ErrandBoyBuyItem>());
			return boy;
		}

		static AnimationClip Clip(float length, string endEvent)
		{
			// The clip's length is set directly here; in Unity, AnimationClip.length is read-only
			// and comes from the clip's curves. The one event is placed at that length, so the
			// named method runs when the clip ends (3 seconds for both of the boy's clips).
			var clip = new AnimationClip { length = length };
			clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
			return clip;
		}
	}
}
