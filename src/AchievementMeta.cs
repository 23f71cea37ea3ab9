/*
 * Plain data holder for one achievement definition parsed from XML: its id, its name, its item,
 * and its stages keyed by stage number.
 */
using System.Collections.Generic;
using UnityEngine;



public class AchievementMeta
{
	private int identifier;
	private string _name;
	private string item;
	/// <summary>
	/// Keys 1 to 3 are filled by AchievementsManager.populateAchivementsMeta, and there is no key
	/// 0.
	/// </summary>
	private Dictionary<int, achivementStage> stages;

	public AchievementMeta ()
	{
		stages = new Dictionary<int, achivementStage> ();
	}

	public int Id {
		get {
			return identifier;
		}
		set {
			identifier = value;
		}
	}

	public string Name {
		get {
			return _name;
		}
		set {
			_name = value;
		}
	}

	public string Item {
		get {
			return item;
		}
		set {
			item = value;
		}
	}

	public Dictionary<int, achivementStage> Stages {
		get {
			return stages;
		}
		set {
			stages = value;
		}
	}

	public override string ToString ()
	{
		return "Name:\t" + _name;
	}
}
