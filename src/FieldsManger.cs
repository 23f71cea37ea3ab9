/*
 * Answers price, deeds and level lookups by field name from the static fieldsDic; PopulateFields
 * hands reloading to FieldsDefinationData.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// FieldsManager: will handle all field details that are required for Game
/// </summary>
public class FieldsManger
{
    /// <summary>
    /// Keyed by exact, case-sensitive name.
    /// </summary>
    public static Dictionary<string, FieldModel> fieldsDic = new Dictionary<string, FieldModel>();
	//This function will store the Values Based on the fields_new.XML
	public static void PopulateFields()
	{
		FieldsDefinationData.ReLoad();
	}
	/// <summary>
	/// TryGetValue overwrites the new FieldModel; an unknown name logs an error and returns 0, the
	/// same as a stored zero, and a null name throws as Dictionary does.
	/// </summary>
	public static int GetPrice(string name)
	{
		FieldModel model = new FieldModel();
		bool evaluation = fieldsDic.TryGetValue(name,out model);
		if(evaluation)
		{
			return model.price;
		}
		else
		{
			Debug.LogError("PRICE doesn't exist, check the Fields_New.XML for " + name);
			return 0;
		}
	}
	public static int GetDeeds(string name)
	{
		FieldModel model = new FieldModel();
		bool evaluation = fieldsDic.TryGetValue(name, out model);
		if (evaluation)
		{
			return model.deeds;
		}
		else
		{
			Debug.LogError("DEEDS doesn't exist, check the Fields_New.XML for " + name);
			return 0;
		}
	}
	
	public static int GetLevel(string name)
	{
		FieldModel model = new FieldModel();
		bool evaluation = fieldsDic.TryGetValue(name, out model);
		if (evaluation)
		{
			return model.level;
		}
		else
		{
			Debug.LogError("LEVEL doesn't exist, check the Fields_New.XML for " + name);
			return 0;
		}
	}

}
