// Player stand-in (the Unity editor's scene "Settings", opened by the HUD's "Button Settings"): the
// settings panel "UI - Settings" with the music and sound buttons, the notification and diamond
// confirmation toggles, the advanced panel (UI root size), the farm name, the Facebook and Google
// buttons, support (contact, FAQ, feedback) and a web link.
using System;
using UnityEngine;
using static Player.Kit;

namespace Player
{
	public static class SettingsScene
	{
		public static void Register()
		{
			Scene("Settings", Build);
		}

		static void Build()
		{
			GameObject root = Dialog("UI - Settings");
			root.AddComponent<UIRoot>();
			root.AddComponent<SetUIrootSize>();
			var close = root.GetComponentInChildren<CloseAndScaleButton>();
			Clickable("Button Music", root, typeof(AudioToggleButton)).GetComponent<AudioToggleButton>().isMusicButton = true;
			Clickable("Button Sound", root, typeof(AudioToggleButton));

			var push = Go("PushNotifications", root).AddComponent<PushNotificationSettingsButtonHandler>();
			push.toggleCrop = Toggle("Toggle Crop", root, push, "OnEnableDisableCropConfirmation");
			push.toggleMachine = Toggle("Toggle Machine", root, push, "OnEnableDisableMachineConfirmation");
			push.toggleBoat = Toggle("Toggle Boat", root, push, "OnEnableDisableBoatConfirmation");
			var diamonds = Go("DiamondsConfirmation", root).AddComponent<DiamondsConfirmationSetting>();
			diamonds.toggle = Toggle("Toggle Diamonds", root, diamonds, "OnEnableDisableConfirmation");

			GameObject advanced = Go("AdvanceSettings", root, null, typeof(UIPanel));
			var open = Clickable("Button Advanced", root, typeof(AdvanceSettingsButtonClick)).GetComponent<AdvanceSettingsButtonClick>();
			Set(open, "advanceSettingsPanel", advanced.GetComponent<UIPanel>());
			Button("Button AdvancedBack", advanced, open, "HideAdvanceSettings");
			Clickable("Button Bigger", advanced, typeof(ChangeUIrootSize)).GetComponent<ChangeUIrootSize>().val = 20;
			Clickable("Button Smaller", advanced, typeof(ChangeUIrootSize)).GetComponent<ChangeUIrootSize>().val = -20;

			// The farm name: typed into the input's label, saved by the button.
			GameObject input = Go("Input FarmName", root, null, typeof(UIInput));
			input.GetComponent<UIInput>().label = Go("Label", input, null, typeof(UILabel)).GetComponent<UILabel>();
			var town = Clickable("Button SaveName", root, typeof(InterfaceTownName)).GetComponent<InterfaceTownName>();
			town.input = input.GetComponent<UIInput>();
			town.label = town.input.label;
			town.closeAndScaleButton = close;

			Set(Clickable("Button Facebook", root, typeof(FacebookSettingButton)).GetComponent<FacebookSettingButton>(), "closeButton", close);
			Set(Clickable("Button Google", root, typeof(GoogleSettingButton)).GetComponent<GoogleSettingButton>(), "closeButton", close);
			Clickable("Button GoogleConnect", root, typeof(GoogleConnect));
			Clickable("Button GoogleAchievements", root, typeof(GoogleAchievementButton));
			Clickable("Button Contact", root, typeof(ContactUsButtonClickListener));
			Clickable("Button FAQ", root, typeof(FAQButtonClickListener));
			Clickable("Button Feedback", root, typeof(FeedbackButtonClickListener));
			Clickable("Button Website", root, typeof(OpenUrlButton));
		}

		/// <summary>A clickable object with the component and a "Field" label (the one AudioToggleButton and GoogleConnect find).</summary>
		static GameObject Clickable(string name, GameObject parent, Type component)
		{
			GameObject go = Go(name, parent, null, typeof(UISprite), typeof(BoxCollider), component);
			Go("Field", go, null, typeof(UILabel));
			return go;
		}

		static UIToggle Toggle(string name, GameObject parent, MonoBehaviour target, string method)
		{
			var toggle = Go(name, parent, null, typeof(UISprite), typeof(BoxCollider), typeof(UIToggle)).GetComponent<UIToggle>();
			toggle.onChange.Add(new EventDelegate(target, method));
			return toggle;
		}
	}
}
