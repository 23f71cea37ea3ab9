/*
 * Rebuilds the decorations from a map. It clears this object's children, then creates one
 * decorationPrefab for each listed decoration that is not an inventory item and hands it the
 * model. Instance is set in Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class StoreDecorationController : MonoBehaviour
{
	private static StoreDecorationController instance;

	public static StoreDecorationController Instance
	{
		get
		{
			return StoreDecorationController.instance;
		}
	}

	private void Start()
	{
		StoreDecorationController.instance = this;
	}

	public void LoadDecorations(ELMap decorationsMap)
	{
		this.RemoveAlreadyLoadedDecorations();
		// decorationsMap must be non-null; a missing list just loads nothing. Each element must be
		// an ELMap, or the cast throws.
		IList ilist = decorationsMap.GetIList("decorations");
		if (ilist != null)
		{
			foreach (object obj in ilist)
			{
				ELMap decorationModelMap = (ELMap)obj;
				Decoration decoration = new Decoration(decorationModelMap);
				if (!decoration.IsInventoryItem)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/decorationPrefab")) as GameObject;
					DecorationController component = gameObject.GetComponent<DecorationController>();
					if (component != null)
					{
						component.LoadDecoration(decoration);
					}
				}
			}
		}
	}

	private void RemoveAlreadyLoadedDecorations()
	{
		// Destroy is deferred to the end of the frame, so the old children still exist while the
		// new prefabs are created.
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			GameObject gameObject = base.transform.GetChild(i).gameObject;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
