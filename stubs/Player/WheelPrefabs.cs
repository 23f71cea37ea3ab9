// Player stand-in (the Unity editor's wheel of fortune prefabs, Resources/Wheel): the wheel dialog
// with its twelve item slots round the wheel, the pointer that finds the slot under it, the
// spin-for-diamonds button, the stars and the won-item animation; and the wheel's item view.
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class WheelPrefabs
	{
		/// <summary>Radius of the wheel's item circle; each slot's collider just covers its twelfth of it.</summary>
		const float Radius = 100f;

		public static void Register()
		{
			Prefab("Wheel/WheelItem", () =>
			{
				GameObject root = Go("WheelItem", null, null, typeof(WheelItemView));
				root.GetComponent<WheelItemView>().imageSprite = Go("imageSprite", root, null, typeof(UISprite)).GetComponent<UISprite>();
				return root;
			});
			Prefab(GFUtil.WHEEL_PREFAB, () =>
			{
				GameObject root = Dialog("WheelPrefab");
				var view = root.AddComponent<WheelView>();
				// Away from the farm and in front of it (lower z), so the pointer's raycast finds the slots.
				GameObject wheel = Go("Wheel", root, null, typeof(WheelController));
				wheel.transform.localPosition = new Vector3(-1000f, -1000f, -5f);
				var controller = wheel.GetComponent<WheelController>();
				Set(controller, "wheelCollider", Sphere(wheel, Radius + 30f));
				var slots = new Transform[12];
				for (int i = 0; i < 12; i++)
				{
					float a = i * 30f * Mathf.Deg2Rad;
					GameObject slot = Go("Item " + (i + 1), wheel);
					slot.transform.localPosition = new Vector3(Radius * Mathf.Sin(a), Radius * Mathf.Cos(a), 0f);
					Sphere(slot, 27f);
					slots[i] = slot.transform;
				}
				Set(view, "wheelItemsTransform", slots);
				Set(view, "wheelItemPrefab", Resources.Load("Wheel/WheelItem"));
				GameObject pointer = Go("Pointer", root, null, typeof(WheelItemDetection));
				pointer.transform.localPosition = new Vector3(-1000f, -1000f + Radius, -10f);

				GameObject spin = Go("Button SpinForDiamonds", root, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonMessage), typeof(SpinForDiamonds));
				spin.GetComponent<ButtonMessage>().target = spin;
				spin.GetComponent<ButtonMessage>().functionName = "SpinForDiamondButtonClick";
				Set(spin.GetComponent<SpinForDiamonds>(), "bgSprite", spin.GetComponent<UISprite>());

				// The won item: a click on it ends the spin (WheelAnimationListener.OnAnimationClick).
				GameObject won = Go("WheelAnimation", root, null, typeof(UISprite), typeof(BoxCollider), typeof(ButtonMessage), typeof(WheelAnimationListener));
				won.GetComponent<ButtonMessage>().target = won;
				won.GetComponent<ButtonMessage>().functionName = "OnAnimationClick";
				Set(controller, "wheelAnimation", won);
				Set(controller, "selectedItemSprite", Go("Sprite WonItem", won, null, typeof(UISprite)).GetComponent<UISprite>());
				Set(controller, "selectedItemQuantity", Go("Label WonQuantity", won, null, typeof(UILabel)).GetComponent<UILabel>());
				Go("Lights", won, null, typeof(UISprite), typeof(WheelOfFortuneAnimation)).GetComponent<WheelOfFortuneAnimation>().prefix = "wheel_lights";
				won.SetActive(false);

				GameObject stars = Go("Stars", root, null, typeof(StarsController));
				foreach (string s in new[] { "emptyStar1", "emptyStar2", "emptyStar3" })
				{
					GameObject star = Go(s, stars, null, typeof(UISprite));
					star.GetComponent<UISprite>().spriteName = "icon_star_big";
					star.GetComponent<UISprite>().enabled = false;
					Set(stars.GetComponent<StarsController>(), s, star.GetComponent<UISprite>());
				}
				return root;
			});
		}

		static SphereCollider Sphere(GameObject go, float radius)
		{
			var c = go.AddComponent<SphereCollider>();
			c.radius = radius;
			return c;
		}
	}
}
