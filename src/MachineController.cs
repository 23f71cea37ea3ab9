using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class MachineController : MonoBehaviour
{
	/// <summary>
	/// Drawing data per machine: mainSpriteName and currentRank build sprite names of the form
	/// "machine_&lt;main&gt;_&lt;rank&gt;_&lt;frame&gt;", and aSpriteRank holds one entry per rank,
	/// indexed by currentRank - 1.
	/// </summary>
	[Serializable]
	public class SpriteData
	{
		/// <summary>
		/// Settings for one rank; as built by SetSpriteDataRank, each upgrade cost is 3 times the
		/// rank (3 for rank 1, 12 for rank 4), with frames 1 and fpf 0.
		/// </summary>
		public class ASpriteRank
		{
			public int upgradeBoltsCost;

			public int upgradeNailsCost;

			public int upgradePlanksCost;

			public int upgradeTapesCost;

			/// <summary>
			/// Number of working-animation frames; 1 means the static "_0" sprite is used instead
			/// of cycling.
			/// </summary>
			public int frames;

			/// <summary>
			/// Extra updates each frame is held; RefreshView advances the frame once spriteTimer
			/// exceeds this value.
			/// </summary>
			public int fpf;
		}

		public string mainSpriteName;

		public string machineName;

		public ASpriteRank[] aSpriteRank;

		/// <summary>
		/// Kept at 1 or more because RefreshView and adjustSmokePosition index arrays with
		/// currentRank - 1.
		/// </summary>
		public int currentRank = 1;
	}

	/// <summary>
	/// Snapshot of the fields that matter for saving and notifications; RefreshView compares one
	/// taken before and one taken after its work each frame.
	/// </summary>
	public class MachineEventData
	{
		public string machineName;

		public int MachineState;

		public int MachineRank;

		public bool working;

		public string spriteName;

		public bool isMachineInUnlockingState;

		private string gameobjectName;

		/// <summary>
		/// Defaults used when no model is loaded; state and rank start at 1, as for a fresh
		/// machine.
		/// </summary>
		public void Reset()
		{
			MachineState = 1;
			MachineRank = 1;
			working = false;
			spriteName = string.Empty;
			isMachineInUnlockingState = false;
			gameobjectName = string.Empty;
		}

		/// <summary>
		/// Name and object name are copied even without a model, so such a machine still reports
		/// who it is while every other field is reset.
		/// </summary>
		public void Read(MachineController machineController)
		{
			machineName = machineController.spriteData.machineName;
			gameobjectName = machineController.gameObject.name;
			if (machineController.machine == null)
			{
				Reset();
				return;
			}
			MachineState = machineController.machine.MachineState;
			MachineRank = machineController.machine.MachineRank;
			working = machineController.working;
			spriteName = machineController.spriteMachine.spriteName;
			isMachineInUnlockingState = machineController.isMachineInUnlockingState;
		}

		/// <summary>
		/// Only the five state fields are compared; a change of name alone does not count as
		/// different.
		/// </summary>
		public bool IsDifferent(MachineEventData other)
		{
			return MachineState != other.MachineState || MachineRank != other.MachineRank || working != other.working || spriteName != other.spriteName || isMachineInUnlockingState != other.isMachineInUnlockingState;
		}
	}

	/// <summary>
	/// Local position given to a scene-placed machine that has no saved position.
	/// </summary>
	[SerializeField]
	private Vector2 defaultPositionAlreadyPlacedMachines;

	/// <summary>
	/// True for machines built into the scene and found by id; false for machines bought from the
	/// store. It selects the save path in SaveMachineData.
	/// </summary>
	public bool IsAlreadyPlaced = true;

	/// <summary>
	/// Smoke offsets per rank for the "Spacecake Oven" name, indexed by currentRank - 1; the two
	/// arrays below work the same way for their machine names.
	/// </summary>
	private Vector2[] oven = new Vector2[4]
	{
		new Vector2(60f, 175f),
		new Vector2(25f, 195f),
		new Vector2(25f, 220f),
		new Vector2(35f, 240f)
	};

	private Vector2[] pieOven = new Vector2[5]
	{
		new Vector2(-5f, 220f),
		new Vector2(-5f, 210f),
		new Vector2(-5f, 240f),
		new Vector2(-45f, 270f),
		new Vector2(-45f, 270f)
	};

	private Vector2[] soupkitchen = new Vector2[5]
	{
		new Vector2(-20f, 100f),
		new Vector2(0f, 210f),
		new Vector2(0f, 210f),
		new Vector2(-20f, 200f),
		new Vector2(-20f, 210f)
	};

	/// <summary>
	/// Slot count for both the model's Slots and the local machineSlots; LoadAlreadyPlacedMachine
	/// also uses a literal 6.
	/// </summary>
	private int maximumSlots = 6;

	/// <summary>
	/// Frame in 1..frames for the multi-frame sprite path, with spriteTimer counting updates
	/// between frame changes.
	/// </summary>
	private int currentFrame = 1;

	private ObjectDragController objectDragController;

	private static Dictionary<string, int> kl;

	private UISprite spriteMachine;

	/// <summary>
	/// Saved model; null until a load or create path runs, and RefreshView returns at once while it
	/// or machineSlots is null.
	/// </summary>
	public MachineModel machine;

	/// <summary>
	/// Display-side slot data kept parallel to machine.Slots by index.
	/// </summary>
	public MachineSlotsLocal[] machineSlots;

	/// <summary>
	/// Config loaded from XML or the store item: required level, cash cost, and unlock and upgrade
	/// durations.
	/// </summary>
	public MachineLocal machineLocal;

	private Camera uiCamera;

	private Animation workingAnim;

	[SerializeField]
	private ParticleSystem smokeParticle;

	public bool IsDebug;

	/// <summary>
	/// True while this machine holds the shared repair/upgrade flag; RefreshView releases that flag
	/// only from the machine where this is set.
	/// </summary>
	[HideInInspector]
	public bool isMachineInUnlockingState;

	private int spriteTimer;

	private int saveTimer;

	public bool working;

	[SerializeField]
	private UISprite doneIcon;

	private Vector3 beginScale;

	/// <summary>
	/// Seconds left on the current repair or upgrade, refreshed by RefreshView in states 2 and 99
	/// and shown in the upgrade message on tap.
	/// </summary>
	public long timeLeftToComplete;

	/// <summary>
	/// Set when an upgrade finishes while this object is live, so the next tap only plays a sound
	/// and clears it instead of opening the machine.
	/// </summary>
	private bool isShowBowImageAfterUgrade;

	public SpriteData spriteData;

	private bool playSoundOnce;

	private bool isAnimRunning;

	/// <summary>
	/// Guards SaveOnMachineChangedRoutine so overlapping runs wait instead of notifying together.
	/// </summary>
	public bool isSaveOnMachineChangedRoutineInProgress;

	/// <summary>
	/// Reused snapshots, reset and refilled in every RefreshView, so no new objects are made each
	/// frame.
	/// </summary>
	private MachineEventData lastEvData = new MachineEventData();

	private MachineEventData newEvData = new MachineEventData();

	public bool doOnce = true;

	/// <summary>
	/// Entry point for scene-placed machines; for store machines the call does nothing, as they
	/// load through LoadMachine.
	/// </summary>
	public void LoadAlreadyPlaced()
	{
		if (IsAlreadyPlaced)
		{
			LoadAlreadyPlacedMachine();
		}
	}

	/// <summary>
	/// For scene-placed machines, level, cost and durations come from MachineManagerXML by
	/// mainSpriteName; this runs after Awake, so machineLocal already exists.
	/// </summary>
	private void Start()
	{
		if (IsAlreadyPlaced)
		{
			LoadDataFromXML(spriteData.mainSpriteName);
		}
	}

	/// <summary>
	/// Looks up the field camera and done icon by object name, hooks drag completion to
	/// SaveMachineData so every drop saves the position, and creates machineLocal before any load
	/// path needs it.
	/// </summary>
	private void Awake()
	{
		uiCamera = GameObject.Find("Camera GameField").GetComponent<Camera>();
		objectDragController = GetComponent<ObjectDragController>();
		objectDragController.onDraggingCompleteObject = SaveMachineData;
		GameObject gameObject = GameObject.Find("Machine" + spriteData.mainSpriteName + "_doneicon");
		// If no scene object has the expected done-icon name, the serialized doneIcon is used; it
		// is hidden with alpha 0 until UpdateSlots shows it.
		if (gameObject != null)
		{
			doneIcon = gameObject.GetComponent<UISprite>();
		}
		doneIcon.alpha = 0f;
		spriteMachine = base.gameObject.GetComponent<UISprite>();
		machineLocal = new MachineLocal();
		if (IsAlreadyPlaced)
		{
			beginScale = base.transform.localScale;
		}
		// The Animation component is added here so RefreshView can attach the working clip later.
		workingAnim = base.gameObject.AddComponent<Animation>();
	}

	/// <summary>
	/// Fills machineLocal from items in the MachineItems text resource whose name attribute
	/// matches; each child element sets one field, and a later match overwrites an earlier one.
	/// With no match, machineLocal keeps its old values.
	/// </summary>
	private void LoadDataForStoreMachineFromXML(string machineName)
	{
		TextAsset textAsset = Resources.Load("MachineItems") as TextAsset;
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, external entities and DTDs referenced by the resource are not fetched.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(textAsset.text);
		string xpath = "/machineItems/item";
		XmlNodeList xmlNodeList = xmlDocument.SelectNodes(xpath);
		foreach (XmlNode item in xmlNodeList)
		{
			XmlAttribute nameAttribute = (item.Attributes != null) ? item.Attributes["name"] : null;
			if (nameAttribute == null || nameAttribute.Value != machineName)
			{
				continue;
			}
			XmlNodeList childNodes = item.ChildNodes;
			foreach (XmlNode node in childNodes)
			{
				// Level is set to 1 whatever the element holds.
				if (node.Name == "level")
				{
					machineLocal.Level = 1;
				}
				if (node.Name == "spriteName")
				{
					machineLocal.SpriteName = node.InnerXml;
				}
				if (node.Name == "iconSpriteName")
				{
					machineLocal.IconSpriteName = node.InnerXml;
				}
				// int.Parse throws on text that is not a plain integer, which ends the load at
				// that element.
				if (node.Name == "cashCost")
				{
					machineLocal.CashCost = int.Parse(node.InnerXml);
				}
				if (node.Name == "unlockingHours")
				{
					machineLocal.UnlockingHoursToComplete = int.Parse(node.InnerXml);
				}
				if (node.Name == "unlockingMinutes")
				{
					machineLocal.UnlockingMinutesToComplete = int.Parse(node.InnerXml);
				}
				if (node.Name == "upgradingHours")
				{
					machineLocal.UpgradingHoursToComplete = int.Parse(node.InnerXml);
				}
				if (node.Name == "upgradingMinutes")
				{
					machineLocal.UpgradingMinutesToComplete = int.Parse(node.InnerXml);
				}
			}
		}
	}

	/// <summary>
	/// Reads required level, cost and both durations from MachineManagerXML, keyed by machine name.
	/// </summary>
	private void LoadDataFromXML(string machineName)
	{
		machineLocal.Level = MachineManagerXML.GetUnlockingLevel(machineName);
		machineLocal.CashCost = MachineManagerXML.GetUnlockingCost(machineName);
		machineLocal.UnlockingHoursToComplete = MachineManagerXML.GetUnlockingHours(machineName);
		machineLocal.UnlockingMinutesToComplete = MachineManagerXML.GetUnlockingMinutes(machineName);
		machineLocal.UpgradingHoursToComplete = MachineManagerXML.GetUpgradingHours(machineName);
		machineLocal.UpgradingMinutesToComplete = MachineManagerXML.GetUpgradingMinutes(machineName);
	}

	public MachineModel GetMachineModel()
	{
		return machine;
	}

	/// <summary>
	/// Builds a new model for the item being bought (MachinePlacing.Current) and places it at a
	/// screen position; it then either charges cash and starts the repair at once or, when another
	/// machine is busy, defers and asks the player to finish that one first.
	/// </summary>
	public MachineModel SetAndDisplayMachine(Vector3 position)
	{
		machine = new MachineModel();
		machine.Name = MachinePlacing.Current.machineName;
		machineLocal.SpriteName = MachinePlacing.Current.spriteName;
		machineLocal.IconSpriteName = MachinePlacing.Current.iconSpriteName;
		machineLocal.CashCost = MachinePlacing.Current.cashCost;
		machineLocal.UpgradingHoursToComplete = MachinePlacing.Current.upgradingHours;
		machineLocal.UpgradingMinutesToComplete = MachinePlacing.Current.upgradingMinutes;
		machineLocal.UnlockingHoursToComplete = MachinePlacing.Current.unlockingHours;
		machineLocal.UnlockingMinutesToComplete = MachinePlacing.Current.unlockingMinutes;
		LevelUpManager.getInstance().UpdateMachineList(machine.Name);
		// Six empty slots; an empty itemName marks a free slot.
		machine.Slots = new MachineSlotModel[maximumSlots];
		for (int i = 0; i < maximumSlots; i++)
		{
			machine.Slots[i] = new MachineSlotModel();
			machine.Slots[i].itemName = string.Empty;
		}
		InitializeSlots();
		SetSpriteDataRank();
		machine.MachineState = 1;
		machine.MachineRank = 1;
		SetSpriteDataObject(MachinePlacing.Current.iconSpriteName, machine.MachineRank, machine.Name);
		// Taking the current maximum depth draws the new machine above the others.
		machine.Depth = GameController.GetMaximumDepth();
		DisplayMachine(position);
		base.gameObject.name = "Machine";
		// The id is a fixed prefix plus the machine name and an underscore, the same form
		// LoadAlreadyPlacedMachine looks up.
		string mId = "GanjaFarm_MachineData_" + machine.Name + "_";
		machine.mId = mId;
		machine.PositionX = Convert.ToInt32(base.transform.localPosition.x);
		machine.PositionY = Convert.ToInt32(base.transform.localPosition.y);
		machine.IsFlip = false;
		GameController.Machine.Current.targetMachineControllerForBuying = this;
		// SetBuildingState sets the shared flag, so a second purchase while the first is still
		// repairing takes the else branch.
		if (!GameController.IsMachineUnlockOrUpgrade)
		{
			// Charges the CashCost copied from the store item above, then starts the repair in
			// state 2 and saves.
			GameController.AddData("cash", -GameController.Machine.Current.targetMachineControllerForBuying.machineLocal.CashCost);
			GameController.Machine.Current.targetMachineControllerForBuying.SetBuildingState(2);
			SaveMachineData();
		}
		else
		{
			// After 0.3 s the store drag is flagged, while the popup offers to finish the current
			// repair.
			Invoke("SetDragFromStore", 0.3f);
			GameController.PopupMessage("Repair Failed", "You can repair/upgrade only one machine at a time. Complete the previous machine now?", "repair");
		}
		return machine;
	}

	private void SetDragFromStore()
	{
		GameController.Machine.isDragFromStore = true;
	}

	private void InitializeSlots()
	{
		machineSlots = new MachineSlotsLocal[maximumSlots];
		for (int i = 0; i < maximumSlots; i++)
		{
			machineSlots[i] = new MachineSlotsLocal();
		}
	}

	/// <summary>
	/// Converts a screen position in pixels to a clamped viewport position (x 540 on a
	/// 1080-pixel-wide screen gives 0.5), then places the machine 50 units below that point under
	/// the Machines parent at unit scale.
	/// </summary>
	private void DisplayMachine(Vector3 pos)
	{
		GameObject gameObject = GameObject.Find("Machines");
		base.transform.parent = gameObject.transform;
		spriteMachine.spriteName = machineLocal.SpriteName;
		spriteMachine.depth = machine.Depth;
		spriteMachine.MakePixelPerfect();
		pos.x = Mathf.Clamp01(pos.x / (float)Screen.width);
		pos.y = Mathf.Clamp01(pos.y / (float)Screen.height);
		base.transform.position = uiCamera.ViewportToWorldPoint(pos);
		base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - 50f, 0f);
		base.transform.localScale = Vector3.one;
		AddButtonComponent();
	}

	/// <summary>
	/// Restores a saved store machine: parents it, names it "Machine" plus its id, loads sprite and
	/// config from the XML by name, restores position and flip, and reclaims the shared flag if the
	/// machine was saved mid-upgrade (state 99).
	/// </summary>
	public void LoadMachine(MachineModel loadMachine)
	{
		if (GameController.GetGameDataController().IsOnFriend)
		{
			doneIcon.enabled = false;
		}
		else
		{
			doneIcon.enabled = true;
		}
		machine = new MachineModel();
		machine = loadMachine;
		GameObject gameObject = GameObject.Find("Machines");
		base.transform.parent = gameObject.transform;
		base.gameObject.name = "Machine" + loadMachine.mId;
		LoadDataForStoreMachineFromXML(loadMachine.Name);
		spriteMachine.spriteName = machineLocal.SpriteName;
		spriteMachine.depth = GameController.GetMaximumDepth();
		spriteMachine.MakePixelPerfect();
		base.transform.localPosition = new Vector3((float)loadMachine.PositionX, (float)loadMachine.PositionY, 0f);
		base.transform.localScale = Vector3.one;
		// A flipped machine is mirrored by a 180-degree turn about the Y axis.
		if (loadMachine.IsFlip)
		{
			spriteMachine.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
		}
		else
		{
			spriteMachine.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		}
		// Quick-set friend views do not claim the shared flag.
		if (machine.MachineState == 99 && !GameController.GetGameDataController().IsOnFriend_QuickSet)
		{
			GameController.IsMachineUnlockOrUpgrade = true;
			GameController.MachineForSpeedup = this;
			isMachineInUnlockingState = true;
		}
		InitializeSlots();
		SetSlotsInformation();
		SetSpriteDataRank();
		SetSpriteDataObject(machineLocal.IconSpriteName, loadMachine.MachineRank, loadMachine.Name);
		Debug.Log(machine.Name + " " + MachinePlacing.Current.machineName);
		AddButtonComponent();
	}

	/// <summary>
	/// Rebuilds each slot's icon as "icon_" plus its item name and clears the slot's timer fields.
	/// </summary>
	private void SetSlotsInformation()
	{
		// Assumes machine.Slots holds at least maximumSlots (6) entries; every slot reads the
		// "output" of the nest tag chosen from its own item.
		if (machineSlots != null && machineSlots.Length > 1)
		{
			XmlFire.SetTextAsset("MachinesInput");
			for (int i = 0; i < maximumSlots; i++)
			{
				machineSlots[i].making = false;
				// An empty item name gives an empty icon, which UpdateSlots treats as an idle
				// slot.
				if (machine.Slots[i].itemName.Length > 0)
				{
					machineSlots[i].iconName = "icon_" + machine.Slots[i].itemName;
					machine.Slots[i].iconName = "icon_" + machine.Slots[i].itemName;
				}
				else
				{
					machineSlots[i].iconName = string.Empty;
					machine.Slots[i].iconName = string.Empty;
				}
				XmlFire.SetXmlNestTag(machine.Slots[i].itemName);
				machine.Slots[i].itemAmount = XmlFire.GetNestElementToInt("output");
				machineSlots[i].timeSpan = string.Empty;
				machineSlots[i].secondsLeft = 0;
			}
		}
	}

	/// <summary>
	/// Adds a button whose colour turns grey while pressed or disabled and stays white otherwise.
	/// </summary>
	private void AddButtonComponent()
	{
		UIButton uIButton = base.gameObject.AddComponent<UIButton>();
		uIButton.defaultColor = Color.white;
		uIButton.hover = Color.white;
		uIButton.disabledColor = Color.gray;
		uIButton.pressed = Color.gray;
	}

	/// <summary>
	/// Copies position, rounded by Convert.ToInt32 (halves go to the even integer, so 12.5 becomes
	/// 12), flip and depth into the model, saves it on the store or scene-placed path chosen by
	/// IsAlreadyPlaced, and records the change with DeltaManager.
	/// </summary>
	public void SaveMachineData()
	{
		if (base.transform != null && machine != null)
		{
			machine.PositionX = Convert.ToInt32(base.transform.localPosition.x);
			machine.PositionY = Convert.ToInt32(base.transform.localPosition.y);
		}
		if (machine != null)
		{
			machine.IsFlip = GFUtil.ConvertRotationValueToBool(spriteMachine);
			machine.Depth = spriteMachine.depth;
			if (!IsAlreadyPlaced)
			{
				ServerGameManager.getInstance().saveStoreMachine(machine);
				DeltaManager.sharedDeltaManager().UpdateObject(machine.getMap(), objectType.storeMachine, false);
			}
			else
			{
				ServerGameManager.getInstance().saveAlreadyPlacedMachine(machine);
				DeltaManager.sharedDeltaManager().UpdateObject(machine.getMap(), objectType.alreadyPlacedMachine, false);
			}
		}
	}

	/// <summary>
	/// Maps two stored machine names to the names shown to the player; any other name is returned
	/// as given.
	/// </summary>
	public string CheckIfDisplayNameChange(string meName)
	{
		switch (meName)
		{
		case "Molly Machine":
			return "Cannabis Oil";
		case "Sewing Machine":
			return "Loom Machine";
		default:
			return meName;
		}
	}

	/// <summary>
	/// Tap handler: marks the tap so pinch handling cancels, shows only the name on a friend's
	/// farm, and otherwise pulses the scale and runs OnClickAction. When a drag controller exists,
	/// the action runs only if it reports isOnClickFired.
	/// </summary>
	private void OnClick()
	{
		PinchController.IsCancelClick = true;
		if (GameController.GetGameDataController().IsOnFriend)
		{
			GameController.DisplayOnScreenMessage(CheckIfDisplayNameChange(spriteData.machineName), base.transform.position.x, base.transform.position.y);
		}
		else if (!(objectDragController != null) || objectDragController.isOnClickFired)
		{
			// Two tweens: up to 1.05 over 0.3 s, then back to 1 starting after 0.2 s.
			Hashtable args = iTween.Hash("x", 1.05f, "y", 1.05f, "z", 0f, "time", 0.3f, "easetype", "easeOutBack");
			iTween.ScaleTo(base.gameObject, args);
			Hashtable args2 = iTween.Hash("x", 1f, "y", 1f, "z", 0f, "time", 0.3f, "delay", 0.2f, "easetype", "easeOutBack");
			iTween.ScaleTo(base.gameObject, args2);
			StartCoroutine(OnClickAction());
		}
	}

	/// <summary>
	/// Builds four rank entries, index = rank - 1, each with one static frame and a cost of 3 ×
	/// rank per material.
	/// </summary>
	private void SetSpriteDataRank()
	{
		spriteData.aSpriteRank = new SpriteData.ASpriteRank[4];
		for (int i = 0; i < 4; i++)
		{
			spriteData.aSpriteRank[i] = new SpriteData.ASpriteRank();
			spriteData.aSpriteRank[i].fpf = 0;
			spriteData.aSpriteRank[i].frames = 1;
			spriteData.aSpriteRank[i].upgradeBoltsCost = 3 * (i + 1);
			spriteData.aSpriteRank[i].upgradeNailsCost = 3 * (i + 1);
			spriteData.aSpriteRank[i].upgradePlanksCost = 3 * (i + 1);
			spriteData.aSpriteRank[i].upgradeTapesCost = 3 * (i + 1);
		}
	}

	private void SetSpriteDataObject(string spriteName, int machineRank, string machineName)
	{
		spriteData.mainSpriteName = spriteName;
		// A rank of 0 or below is stored as 1 so currentRank - 1 stays a valid index.
		spriteData.currentRank = ((machineRank <= 0) ? 1 : machineRank);
		spriteData.machineName = machineName;
	}

	/// <summary>
	/// All per-frame work is in RefreshView.
	/// </summary>
	private void Update()
	{
		RefreshView();
	}

	/// <summary>
	/// Sets each slot's seconds left, shows the done icon when a filled slot has finished or the
	/// machine can be repaired, and sets working when any slot finishes in the future.
	/// </summary>
	private void UpdateSlots()
	{
		bool isSlotDone = false;
		for (int i = 0; i < machineSlots.Length; i++)
		{
			long serverTimeInSeconds = GFUtil.getServerTimeInSeconds();
			// Compares the slot's timeTocomplete with server time in seconds: 1000 against 940
			// leaves 60, and a negative result is clamped to 0.
			long secondsLeft = (long)machine.Slots[i].timeTocomplete - serverTimeInSeconds;
			if (secondsLeft < 0)
			{
				secondsLeft = 0L;
			}
			machineSlots[i].secondsLeft = (int)secondsLeft;
			if (secondsLeft < 1 && machineSlots[i].iconName != string.Empty)
			{
				isSlotDone = true;
			}
		}
		// The icon also shows for a state-1 machine once the player's level reaches
		// machineLocal.Level.
		if (isSlotDone || (GameStateManager.Instance().User.Level >= machineLocal.Level && machine.MachineState == 1))
		{
			doneIcon.alpha = 1f;
			if (machine.MachineState == 3)
			{
				AddZoomInOutAnim();
			}
		}
		else
		{
			RemoveZoomInOutAnim();
			doneIcon.alpha = 0f;
		}
		// This loop compares timeComplete in DateTime ticks, not seconds; it stops at the first
		// slot still running with working true and otherwise ends false. With no slots, working
		// keeps its last value.
		for (int j = 0; j < machine.Slots.Length; j++)
		{
			DateTime serverTime = GFUtil.GetServerTime();
			if (machine.Slots[j].timeComplete > serverTime.Ticks)
			{
				working = true;
				break;
			}
			working = false;
		}
	}

	private void AddZoomInOutAnim()
	{
	}

	private void RemoveZoomInOutAnim()
	{
	}

	/// <summary>
	/// Moves the smoke to the offset for this machine and rank; only the three smoke machine names
	/// have tables, and any other name leaves it in place. The rank must fit the table: 1 to 4 for
	/// the oven, 1 to 5 for the other two.
	/// </summary>
	private void adjustSmokePosition()
	{
		if (smokeParticle != null)
		{
			if (spriteData.machineName == "Pie Oven")
			{
				smokeParticle.transform.localPosition = pieOven[spriteData.currentRank - 1];
			}
			else if (spriteData.machineName == "Soup Kitchen")
			{
				smokeParticle.transform.localPosition = soupkitchen[spriteData.currentRank - 1];
			}
			else if (spriteData.machineName == "Spacecake Oven")
			{
				smokeParticle.transform.localPosition = oven[spriteData.currentRank - 1];
			}
		}
	}

	/// <summary>
	/// Per-frame state handling. lastEvData is read before UpdateSlots, so a change to working made
	/// there shows up when newEvData is read at the end. In between it handles the upgrade timer
	/// and working animation for states 3, 99 and -99, forces state 1 below the required level, and
	/// runs the repair timer for state 2.
	/// </summary>
	private void RefreshView()
	{
		lastEvData.Reset();
		newEvData.Reset();
		if (machine == null || machineSlots == null)
		{
			return;
		}
		lastEvData.Read(this);
		UpdateSlots();
		// On a friend's farm the neighbour's level gates the display and the done icon is hidden.
		int playerLevel = 0;
		if (GameController.GetGameDataController().IsOnFriend)
		{
			playerLevel = GameStateManager.Instance().Neighbour.Level;
			doneIcon.enabled = false;
		}
		else
		{
			doneIcon.enabled = true;
			playerLevel = GameStateManager.Instance().User.Level;
		}
		// Only machines the viewer's level allows, in state 3, 99 or -99, take this branch; states
		// 1 and 2 are drawn below.
		if (playerLevel >= machineLocal.Level && (machine.MachineState == 3 || machine.MachineState == 99 || machine.MachineState == -99))
		{
			if (machine.MachineState == 99)
			{
				// The working clip and smoke are stopped while upgrading.
				if (isAnimRunning)
				{
					workingAnim.RemoveClip("workingAnim");
					isAnimRunning = false;
					if (isSmokeMachine() && smokeParticle != null)
					{
						smokeParticle.gameObject.SetActive(false);
						smokeParticle.Stop();
					}
				}
				// Remaining seconds from the start time and duration stored by UpdateMachineRank.
				timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64(machine.TimeCompleted), Convert.ToInt64(machine.timeToComplete));
				spriteMachine.spriteName = (spriteMachine.spriteName = "machine_closed");
				// When the upgrade runs out: state -99 so this fires once, the bow sprite, a
				// sound, and release of the shared flag if this machine held it.
				if (timeLeftToComplete <= 0)
				{
					machine.MachineState = -99;
					isShowBowImageAfterUgrade = true;
					spriteMachine.spriteName = "machine_closed_bow";
					if (isMachineInUnlockingState && !GameController.GetGameDataController().IsOnFriend)
					{
						GameController.IsMachineUnlockOrUpgrade = false;
						isMachineInUnlockingState = false;
					}
					AudioBox.PlayAudio("unlockupgrade");
				}
				else
				{
					// Set again every frame while the upgrade runs.
					isMachineInUnlockingState = true;
				}
			}
			else if (working)
			{
				// The working clip is loaded once per run and only in state 3; isAnimRunning keeps
				// it from being added every frame.
				if (!isAnimRunning && machine.MachineState == 3)
				{
					AnimationClip animationClip = UnityEngine.Object.Instantiate(Resources.Load("Working")) as AnimationClip;
					workingAnim.AddClip(animationClip, "workingAnim");
					isAnimRunning = true;
					workingAnim.Play("workingAnim");
					if (isSmokeMachine() && smokeParticle != null)
					{
						smokeParticle.gameObject.SetActive(true);
						adjustSmokePosition();
						smokeParticle.Play();
					}
				}
				// With frames 1, as SetSpriteDataRank builds, the static sprite is used: main
				// "oven" at rank 2 gives "machine_oven_2_0".
				if (spriteData != null && spriteData.aSpriteRank[spriteData.currentRank - 1].frames == 1)
				{
					spriteMachine.spriteName = "machine_" + spriteData.mainSpriteName + "_" + spriteData.currentRank + "_0";
					spriteMachine.MakePixelPerfect();
				}
				else
				{
					// Multi-frame path: spriteTimer counts updates, and once it exceeds fpf the
					// frame advances and wraps from frames back to 1; with frames 3 and fpf 0,
					// starting at 1, successive updates show 2, 3, 1, 2.
					spriteTimer++;
					if (spriteTimer > spriteData.aSpriteRank[spriteData.currentRank - 1].fpf)
					{
						spriteTimer = 0;
						currentFrame++;
						if (currentFrame > spriteData.aSpriteRank[spriteData.currentRank - 1].frames)
						{
							currentFrame = 1;
						}
					}
					spriteMachine.spriteName = "machine_" + spriteData.mainSpriteName + "_" + spriteData.currentRank + "_" + currentFrame;
				}
			}
			else
			{
				// Not working: the clip and smoke are dropped and the idle sprite shown.
				if (isAnimRunning)
				{
					workingAnim.RemoveClip("workingAnim");
					isAnimRunning = false;
					if (isSmokeMachine() && smokeParticle != null)
					{
						smokeParticle.gameObject.SetActive(false);
						smokeParticle.Stop();
					}
				}
				spriteMachine.spriteName = "machine_" + spriteData.mainSpriteName + "_" + spriteData.currentRank + "_0";
				spriteMachine.MakePixelPerfect();
			}
		}
		// Below the required level the state is forced back to 1 every frame, whatever was saved;
		// friend views are exempt.
		if (GameStateManager.Instance().User.Level < machineLocal.Level && !GameController.GetGameDataController().IsOnFriend)
		{
			machine.MachineState = 1;
		}
		if (machine.MachineState == 1)
		{
			spriteMachine.spriteName = "machine_" + spriteData.mainSpriteName + "_junk";
		}
		// Repair timer: once it runs out the bow sprite shows and the shared flag is released, but
		// the state stays 2 until a tap moves it to 3 in OnClickAction.
		if (machine.MachineState == 2)
		{
			timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64(machine.TimeCompleted), Convert.ToInt64(machine.timeToComplete));
			if (timeLeftToComplete <= 0)
			{
				spriteMachine.spriteName = "machine_closed_bow";
				if (isMachineInUnlockingState && !GameController.GetGameDataController().IsOnFriend)
				{
					GameController.IsMachineUnlockOrUpgrade = false;
					isMachineInUnlockingState = false;
				}
				machine.MachineState = 2;
			}
			else
			{
				// While the repair runs this machine claims the shared flag each frame, except on
				// quick-set friend views.
				if (!GameController.GetGameDataController().IsOnFriend_QuickSet)
				{
					isMachineInUnlockingState = true;
					GameController.IsMachineUnlockOrUpgrade = true;
					GameController.MachineForSpeedup = this;
				}
				spriteMachine.spriteName = "machine_closed";
			}
		}
		// A difference in any of the five compared fields starts a save-and-notify run and resizes
		// the sprite for its new name.
		newEvData.Read(this);
		if (lastEvData.IsDifferent(newEvData))
		{
			StartCoroutine(SaveOnMachineChangedRoutine());
			spriteMachine.MakePixelPerfect();
		}
	}

	/// <summary>
	/// True only for the three machine names that have smoke offset tables.
	/// </summary>
	private bool isSmokeMachine()
	{
		if (spriteData.machineName != "Pie Oven" && spriteData.machineName != "Soup Kitchen")
		{
			return spriteData.machineName == "Spacecake Oven";
		}
		return true;
	}

	/// <summary>
	/// Takes back the experience given for the current placing item, then destroys this object;
	/// nothing is saved here.
	/// </summary>
	public void DeleteMachine()
	{
		GameController.AddData("exp", -MachinePlacing.Current.expOnPlace);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Picks one action per tap, checked in order: a level too low shows the repair level; state 1
	/// opens buying; state 2 either finishes a done repair or offers a skip; a just-finished
	/// upgrade only clears the bow; states 3, 99 and -99 open the machine, the tutorial or the skip
	/// offer.
	/// </summary>
	private IEnumerator OnClickAction()
	{
		if (GameStateManager.Instance().User.Level < machineLocal.Level)
		{
			AudioBox.PlayAudio("tap");
			GameController.DisplayOnScreenMessage(CheckIfDisplayNameChange(spriteData.machineName) + "\n" + Localization.Get("Repair at level") + " " + machineLocal.Level + ".", base.transform.position.x, base.transform.position.y);
		}
		else if (machine.MachineState == 1)
		{
			AudioBox.PlayAudio("tap");
			GameController.OpenBuyMachine(this);
		}
		else if (machine.MachineState == 2)
		{
			// Local remaining time; the field of the same name is not used in this branch.
			long timeLeftToComplete = GFUtil.getRemainingTime(Convert.ToInt64(machine.TimeCompleted), Convert.ToInt64(machine.timeToComplete));
			if (timeLeftToComplete <= 0)
			{
				AudioBox.PlayAudio("unlockupgrade");
				// Repair done: rank is raised to at least 1, the state becomes 3 and the model is
				// saved.
				if (machine.MachineRank < 1)
				{
					machine.MachineRank = 1;
					spriteData.currentRank = ((machine.MachineRank <= 0) ? 1 : machine.MachineRank);
				}
				machine.MachineState = 3;
				SaveMachineData();
			}
			else
			{
				ShowPopupAnimation();
				AudioBox.PlayAudio("upgradeunlock");
				// Time left is shown as whole minutes through ShowProperTimeFormat followed by
				// leftover seconds: 125 s passes 2 to the formatter and appends "5s".
				GameController.DisplayOnScreenMessage(Localization.Get("Repairing") + " " + CheckIfDisplayNameChange(spriteData.machineName) + "\n" + Localization.Get("Time Left") + ": " + MathUtil.ShowProperTimeFormat((int)timeLeftToComplete / 60) + (int)timeLeftToComplete % 60 + "s", base.gameObject.transform.position.x, base.gameObject.transform.position.y);
				machine.MachineRank = 1;
				GameController.OpenSkipContainer(this);
			}
		}
		else if (isShowBowImageAfterUgrade)
		{
			// The first tap after an upgrade ends only plays the sound and clears the flag; the
			// next tap reaches the branch below.
			AudioBox.PlayAudio("unlockupgrade");
			isShowBowImageAfterUgrade = false;
		}
		else if (machine.MachineState == 3 || machine.MachineState == 99 || machine.MachineState == -99)
		{
			if (machine.MachineState == 99)
			{
				ShowPopupAnimation();
				AudioBox.PlayAudio("upgradeunlock");
				// Uses the field updated by RefreshView, so the time shown is at most one frame
				// old.
				GameController.DisplayOnScreenMessage(Localization.Get("Upgrading") + " " + CheckIfDisplayNameChange(spriteData.machineName) + "\n" + Localization.Get("Time Left") + ": " + MathUtil.ShowProperTimeFormat((int)this.timeLeftToComplete / 60) + (int)this.timeLeftToComplete % 60 + "s", base.gameObject.transform.position.x, base.gameObject.transform.position.y);
				GameController.OpenSkipContainer(this);
			}
			else
			{
				// A tap in state -99 makes the machine usable again as state 3.
				machine.MachineState = 3;
				// The tutorial flag is stored before the tutorial loads, so it appears once.
				if (IsTutorialShown() == 0)
				{
					PlayerPrefs.SetInt("GF_Machine_Tutorial", 1);
					ShowMachineTutorial();
				}
				else
				{
					AudioBox.PlayAudio("tap");
					// Waits 0.3 s before opening the machine screen.
					yield return new WaitForSeconds(0.3f);
					GameController.OpenMachine(this);
				}
			}
		}
	}

	private void OpenMachineFromTutorial()
	{
		GameController.OpenMachine(this);
	}

	/// <summary>
	/// Returns 0 when the tutorial still needs showing; from level 6 up it returns 1, so the
	/// tutorial is skipped.
	/// </summary>
	private int IsTutorialShown()
	{
		if (GameStateManager.Instance().User.Level < 6)
		{
			return PlayerPrefs.GetInt("GF_Machine_Tutorial", 0);
		}
		return 1;
	}

	/// <summary>
	/// Loads the tutorial scene on top of the current one and, 5 s later, hooks its close event so
	/// closing it opens this machine.
	/// </summary>
	private void ShowMachineTutorial()
	{
		Application.LoadLevelAdditive("MachineTutorial");
		Invoke("SetClickCallBack", 5f);
	}

	/// <summary>
	/// If the tutorial scene or its close component is not found by then, no hook is set and
	/// closing opens nothing.
	/// </summary>
	private void SetClickCallBack()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("MachineTutorialScene");
		if (gameObject != null)
		{
			TutorialCloseAndScale componentInChildren = gameObject.GetComponentInChildren<TutorialCloseAndScale>();
			if (componentInChildren != null)
			{
				componentInChildren.onDialogClose = OpenMachineFromTutorial;
			}
		}
	}

	/// <summary>
	/// Same scale pulse as OnClick, using LeanTween; skipped if the object is gone.
	/// </summary>
	private void ShowPopupAnimation()
	{
		if (!(base.gameObject == null))
		{
			LeanTween.scale(base.gameObject, new Vector3(1.05f, 1.05f, 0f), 0.3f).setEase(LeanTweenType.easeOutBack);
			LeanTween.scale(base.gameObject, new Vector3(1f, 1f, 0f), 0.3f).setEase(LeanTweenType.easeOutBack).setDelay(0.2f);
		}
	}

	/// <summary>
	/// Starts an upgrade: claims the shared flag, sets state 99, stores the start time and a
	/// duration in seconds (1 h 30 min gives 5400), then saves. The rank itself is not changed
	/// here; RefreshView turns 99 into -99 when the time is up.
	/// </summary>
	public void UpdateMachineRank()
	{
		if (GameController.GetGameDataController().IsOnFriend_QuickSet)
		{
			return;
		}
		AudioBox.PlayAudio("upgradeunlock");
		isMachineInUnlockingState = true;
		GameController.MachineForSpeedup = this;
		GameController.IsMachineUnlockOrUpgrade = true;
		ShowPopupAnimation();
		adjustSmokePosition();
		machine.MachineState = 99;
		Debug.LogError("Machine state is 99 for machine : " + machine.Name);
		machine.timeToComplete = machineLocal.UpgradingHoursToComplete * 60 * 60 + machineLocal.UpgradingMinutesToComplete * 60;
		machine.TimeCompleted = GFUtil.getServerTimeInSeconds();
		SaveMachineData();
	}

	/// <summary>
	/// Starts a repair: sets the given state (callers pass 2), resets rank to 1, claims the shared
	/// flag, stores the start time and the unlock duration, then saves. Quick-set friend views skip
	/// all of it.
	/// </summary>
	public void SetBuildingState(int state)
	{
		if (!GameController.GetGameDataController().IsOnFriend_QuickSet)
		{
			machine.MachineState = state;
			Debug.LogError("ONLY FOR UNLOCK");
			machine.MachineRank = 1;
			spriteData.currentRank = 1;
			AudioBox.PlayAudio("upgradeunlock");
			ShowPopupAnimation();
			isMachineInUnlockingState = true;
			GameController.MachineForSpeedup = this;
			GameController.IsMachineUnlockOrUpgrade = true;
			machine.timeToComplete = machineLocal.UnlockingHoursToComplete * 60 * 60 + machineLocal.UnlockingMinutesToComplete * 60;
			machine.TimeCompleted = GFUtil.getServerTimeInSeconds();
			SaveMachineData();
		}
	}

	/// <summary>
	/// Waits for a running copy, polling every 0.5 s up to 10 times (about 5 s); if that copy is
	/// still running, this run clears the flag and ends without notifying. Otherwise it takes the
	/// flag, waits a frame and then to that frame's end, snapshots the machine, waits one more
	/// frame, posts a MachineUpgraded notice and frees the flag.
	/// </summary>
	private IEnumerator SaveOnMachineChangedRoutine()
	{
		int counter = 10;
		while (isSaveOnMachineChangedRoutineInProgress)
		{
			if (counter-- <= 0)
			{
				break;
			}
			Debug.Log("SaveOnMachineChangedRoutine already IN PROGRESS, wait....");
			yield return new WaitForSeconds(0.5f);
		}
		if (isSaveOnMachineChangedRoutineInProgress)
		{
			isSaveOnMachineChangedRoutineInProgress = false;
			yield break;
		}
		isSaveOnMachineChangedRoutineInProgress = true;
		yield return null;
		yield return new WaitForEndOfFrame();
		MachineEventData machineEventData = new MachineEventData();
		machineEventData.Read(this);
		yield return null;
		GlobalNotifier.Notify<MachineEventData>(GlobalNotifier.GameplayNotificationId.MachineUpgraded, machineEventData);
		isSaveOnMachineChangedRoutineInProgress = false;
	}

	/// <summary>
	/// Only state 2 is acted on: it charges CashCost, starts the repair and queues a
	/// save-and-notify; any other state is logged and ignored.
	/// </summary>
	public void ChangeThingState(int state)
	{
		if (state != 2)
		{
			Debug.Log("ChangeThingState called with state " + state + "for machine " + spriteData.machineName);
			return;
		}
		GameController.AddData("cash", -machineLocal.CashCost);
		SetBuildingState(state);
		StartCoroutine(SaveOnMachineChangedRoutine());
	}

	/// <summary>
	/// Same as ChangeThingState but with no cash charge.
	/// </summary>
	public void ChangeThingStateFromDiamonds(int state)
	{
		if (state != 2)
		{
			Debug.Log("ChangeThingState called with state " + state + "for machine " + spriteData.machineName);
			return;
		}
		SetBuildingState(state);
		StartCoroutine(SaveOnMachineChangedRoutine());
	}

	/// <summary>
	/// Looks up the scene machine by the id prefix plus machineName; if found it restores state,
	/// position, slot icons and rank, otherwise it makes a new model at the default position with
	/// six empty slots.
	/// </summary>
	private void LoadAlreadyPlacedMachine()
	{
		if (GameController.GetGameDataController() != null && GameController.GetGameDataController().IsOnFriend)
		{
			doneIcon.enabled = false;
		}
		else
		{
			doneIcon.enabled = true;
		}
		string mId = "GanjaFarm_MachineData_" + spriteData.machineName + "_";
		InitializeSlots();
		machine = ServerGameManager.getInstance().getRelevantMachine(mId);
		if (machine != null)
		{
			Debug.Log(machine.getJsonString());
			// A stored state of 0 is treated as 2.
			if (machine.MachineState == 0)
			{
				machine.MachineState = 2;
			}
			if (machine.MachineState == 99 && !GameController.GetGameDataController().IsOnFriend_QuickSet)
			{
				GameController.IsMachineUnlockOrUpgrade = true;
				GameController.MachineForSpeedup = this;
				isMachineInUnlockingState = true;
			}
			spriteMachine.depth = GameController.GetMaximumDepth();
			// A position counts as saved only when both coordinates are non-zero; otherwise the
			// scene position is written into the model.
			if (machine.PositionX != 0.0 && machine.PositionY != 0.0)
			{
				if (machine.IsFlip)
				{
					spriteMachine.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
				}
				else
				{
					spriteMachine.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
				}
				base.gameObject.transform.localPosition = new Vector2((float)machine.PositionX, (float)machine.PositionY);
			}
			else
			{
				machine.PositionX = base.gameObject.transform.localPosition.x;
				machine.PositionY = base.gameObject.transform.localPosition.y;
			}
			InitializeSlots();
			// Copies icon names for six slots from the saved model, which must hold at least six.
			for (int i = 0; i < 6; i++)
			{
				machineSlots[i].iconName = machine.Slots[i].iconName;
			}
			spriteData.aSpriteRank = new SpriteData.ASpriteRank[4];
			for (int j = 0; j < 4; j++)
			{
				spriteData.aSpriteRank[j] = new SpriteData.ASpriteRank();
				spriteData.aSpriteRank[j].fpf = 0;
				spriteData.aSpriteRank[j].frames = 1;
				spriteData.aSpriteRank[j].upgradeBoltsCost = 3 * (j + 1);
				spriteData.aSpriteRank[j].upgradeNailsCost = 3 * (j + 1);
				spriteData.aSpriteRank[j].upgradePlanksCost = 3 * (j + 1);
				spriteData.aSpriteRank[j].upgradeTapesCost = 3 * (j + 1);
			}
			spriteData.currentRank = ((machine.MachineRank <= 0) ? 1 : machine.MachineRank);
			// A machine mid-repair or mid-upgrade becomes the current target for the machine and
			// buying screens.
			if (machine.MachineState == 2 || machine.MachineState == 99)
			{
				GameController.Machine.Current.targetMachineController = this;
				GameController.Machine.Current.targetMachineControllerForBuying = this;
			}
			return;
		}
		// No saved machine: a new model with both mId and Name set to the id.
		machine = new MachineModel();
		machine.mId = mId;
		machine.Name = mId;
		if (machine.MachineState == 0)
		{
			machine.MachineState = 2;
		}
		if (machine.MachineState == 99 && !GameController.GetGameDataController().IsOnFriend_QuickSet)
		{
			GameController.IsMachineUnlockOrUpgrade = true;
			GameController.MachineForSpeedup = this;
			isMachineInUnlockingState = true;
		}
		if (machine.Depth > 0)
		{
			spriteMachine.depth = GameController.GetMaximumDepth();
		}
		if (machine.PositionX != 0.0 && machine.PositionY != 0.0)
		{
			base.gameObject.transform.localPosition = new Vector2(Convert.ToInt32(machine.PositionX), Convert.ToInt32(machine.PositionY));
		}
		else
		{
			base.gameObject.transform.localPosition = new Vector2(Convert.ToInt32(defaultPositionAlreadyPlacedMachines.x), Convert.ToInt32(defaultPositionAlreadyPlacedMachines.y));
			machine.PositionX = base.gameObject.transform.localPosition.x;
			machine.PositionY = base.gameObject.transform.localPosition.y;
		}
		machine.Slots = new MachineSlotModel[maximumSlots];
		for (int k = 0; k < maximumSlots; k++)
		{
			machine.Slots[k] = new MachineSlotModel();
			machine.Slots[k].itemName = string.Empty;
		}
		InitializeSlots();
		spriteData.aSpriteRank = new SpriteData.ASpriteRank[4];
		for (int l = 0; l < 4; l++)
		{
			spriteData.aSpriteRank[l] = new SpriteData.ASpriteRank();
			spriteData.aSpriteRank[l].fpf = 0;
			spriteData.aSpriteRank[l].frames = 1;
			spriteData.aSpriteRank[l].upgradeBoltsCost = 3 * (l + 1);
			spriteData.aSpriteRank[l].upgradeNailsCost = 3 * (l + 1);
			spriteData.aSpriteRank[l].upgradePlanksCost = 3 * (l + 1);
			spriteData.aSpriteRank[l].upgradeTapesCost = 3 * (l + 1);
		}
	}

	/// <summary>
	/// Round-trips the model through its JSON string to build an ELMap from the decoded table.
	/// </summary>
	public ELMap GetMapR_()
	{
		ELMap result = new ELMap(Utils.JsonSerializer.Decode(machine.getJsonString()) as Hashtable);
		return result;
	}
}
