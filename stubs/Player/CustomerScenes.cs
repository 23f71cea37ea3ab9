// Player stand-in (the Unity editor's scene "CustomerBuy", the customers' walk clips in GameScreen
// and the art CustomerFullScreen/customer_<name>): the roadside customer's offer popup with its
// Sell, Decline and Close buttons (ButtonCustomerConfirm yes, no, maybe).
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class CustomerScenes
	{
		public static void Register()
		{
			foreach (string image in GameController.GlobalCustomerData.spriteImages)
				Engine.Assets["CustomerFullScreen/customer_" + image] = () => new Texture2D { name = "customer_" + image };
			Scene("CustomerBuy", () =>
			{
				GameObject root = Go("UI - CustomerBuy", null, null, typeof(CustomerBuyScreenController), typeof(CloseAndScaleButton));
				var closer = root.GetComponent<CloseAndScaleButton>();
				Set(closer, "scaleTarget", root);
				Set(closer, "destroyTarget", root);
				Answer("Button Sell", root, ButtonCustomerConfirm.Action.yes, closer);
				Answer("Button Decline", root, ButtonCustomerConfirm.Action.no, closer);
				Answer("Button Close", root, ButtonCustomerConfirm.Action.maybe, closer);
			});
		}

		static void Answer(string name, GameObject root, ButtonCustomerConfirm.Action action, CloseAndScaleButton closer)
		{
			var button = Go(name, root, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonCustomerConfirm)).GetComponent<ButtonCustomerConfirm>();
			button.action = action;
			button.closeAndScaleButton = closer;
		}

		/// <summary>
		/// A customer's clips and balloon: coming walks from "Position From" to its stop, leaving from
		/// there to "Position To" and calls CustomerLeaveDone at its end (an animation event).
		/// </summary>
		public static void Walks(GameObject customer, string side, GameObject points)
		{
			Vector3 stop = points.transform.Find("Position Stop" + side).localPosition;
			Vector3 to = points.transform.Find("Position To").localPosition;
			var animation = customer.GetComponent<Animation>();
			animation.AddClip(Clip("Customer" + side + "Coming", 4f, stop, null), "Customer" + side + "Coming");
			animation.AddClip(Clip("Customer" + side + "Leaving", 4f, to, "CustomerLeaveDone"), "Customer" + side + "Leaving");
			GameObject balloon = Go("Balloon", customer, null, typeof(UISprite), typeof(CustomrBallon));
			var ballon = balloon.GetComponent<CustomrBallon>();
			ballon.ballonSprite = balloon.GetComponent<UISprite>();
			ballon.customerBuyItemSprite = Go("Sprite Item", balloon, null, typeof(UISprite)).GetComponent<UISprite>();
			customer.GetComponent<CustomerController>().customerBallon = ballon;
			// Kept in the scene although hidden in the inspector: B's first walk starts before its Start.
			customer.GetComponent<CustomerController>().sprite = customer.GetComponent<UISprite>();
			balloon.SetActive(false);
		}

		static AnimationClip Clip(string name, float length, Vector3 end, string endEvent)
		{
			var clip = new AnimationClip { name = name, length = length };
			clip.SetCurve("", typeof(Transform), "localPosition.x", AnimationCurve.Linear(0f, 0f, length, end.x));
			clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, 0f, length, end.y));
			if (endEvent != null) clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
			return clip;
		}
	}
}
