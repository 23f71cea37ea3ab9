/*
 * Rebuilds the trees from a map and keeps an index from treeId to controller. LoadTrees clears the
 * children and the index, then instantiates a TreePrefab for each entry in the trees list, loads
 * its TreeModel and records the controller. UpdateCompletedTrees uses that index to pass each
 * helping friend's id to the matching tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoreTreeController : MonoBehaviour
{
	private static StoreTreeController instance;

	/// <summary>
	/// Filled by LoadTrees and emptied by RemoveAlreadyLoadedTrees; if two trees share an id, the
	/// first one loaded keeps the entry.
	/// </summary>
	public Dictionary<int, TreeController> gameObjectDict = new Dictionary<int, TreeController>();

	public static StoreTreeController Instance
	{
		get
		{
			return StoreTreeController.instance;
		}
	}

	private void Start()
	{
		StoreTreeController.instance = this;
	}

	private void Awake()
	{
		StoreTreeController.instance = this;
	}

	public void LoadTrees(ELMap tre)
	{
		this.RemoveAlreadyLoadedTrees();
		// tre must be non-null, and each list element must be an ELMap.
		IList ilist = tre.GetIList("trees");
		if (ilist != null)
		{
			foreach (object obj in ilist)
			{
				ELMap map = (ELMap)obj;
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/TreePrefab")) as GameObject;
				TreeController component = gameObject.GetComponent<TreeController>();
				if (component != null)
				{
					TreeModel treeModel = new TreeModel(map);
					component.LoadTree(treeModel);
					if (!this.gameObjectDict.ContainsKey(treeModel.treeId))
					{
						this.gameObjectDict.Add(treeModel.treeId, component);
					}
				}
			}
		}
	}

	public void RemoveAlreadyLoadedTrees()
	{
		this.gameObjectDict.Clear();
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			GameObject gameObject = base.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public void UpdateCompletedTrees(IList listOfIndexes)
	{
		if (listOfIndexes != null)
		{
			List<BoatHelperModel> list = new List<BoatHelperModel>();
			foreach (object obj in listOfIndexes)
			{
				ELMap elmap = (ELMap)obj;
				// A missing item_index reads as -99999, and a missing friendId reads as an empty
				// string.
				int intValueForKey = elmap.GetIntValueForKey("item_index", -99999);
				string stringValueForKey = elmap.GetStringValueForKey("friendId", string.Empty);
				if (intValueForKey != 99999 && this.gameObjectDict.Count > 0)
				{
					TreeController treeController = null;
					// TryGetValue leaves treeController null for an index with no loaded tree, so
					// such entries are skipped.
					this.gameObjectDict.TryGetValue(intValueForKey, out treeController);
					if (treeController)
					{
						treeController.UpdateTreeAgainstHelp(stringValueForKey);
					}
				}
			}
		}
	}
}
