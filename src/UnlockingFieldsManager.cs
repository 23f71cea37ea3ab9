/*
 * Keeps one shared list of UnlockField records, with the manager created lazily by getInstance.
 * loadOldFormat rebuilds the list from a dictionary of field id to unlocked value, updateField
 * replaces or appends one record by id, and getRelevantModel finds one. The list is turned into
 * JSON with LitJson and wrapped in a dictionary under "fields".
 */
using System.Collections.Generic;
using System;

public class UnlockingFieldsManager
{
    private static UnlockingFieldsManager manager;
    private List<UnlockField> fields = new List<UnlockField>();

    private UnlockingFieldsManager()
    {
        fields = new List<UnlockField>();
    }

    /// <summary>
    /// Created on the first call; every later call returns the same manager.
    /// </summary>
    public static UnlockingFieldsManager getInstance()
    {
        if (manager == null)
        {
            manager = new UnlockingFieldsManager();
        }
        return manager;
    }

    /// <summary>
    /// Replaces the whole list, and a null dictionary leaves it empty. Each value goes through
    /// Convert.ToInt32, so true and "1" both become 1.
    /// </summary>
    public void loadOldFormat(Dictionary<string, object> data)
    {
        fields = new List<UnlockField>();
        if (data != null)
        {
            foreach (var fieldData in data)
            {
                UnlockField field = new UnlockField();
                field.FieldId = fieldData.Key;
                field.Unlocked = Convert.ToInt32(fieldData.Value);
                fields.Add(field);
            }
        }
    }

    public UnlockField getRelevantModel(string id)
    {
        // Only the search id is trimmed; stored ids are compared exactly, so " a " matches a
        // stored "a" but not a stored " a".
        id = id.Trim();
        foreach (var field in fields)
        {
            if (id.Equals(field.FieldId))
            {
                return field;
            }
        }
        return null;
    }

    //Checks if a field with this id already exists or not. If no such field found, adds the given field.
    public void updateField(UnlockField field)
    {
        // isNew is set to true when an existing record is replaced, so the append below runs only
        // when no id matched.
        bool isNew = false;
        if (field != null)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                if (field.FieldId.Equals(fields[i].FieldId))
                {
                    fields[i] = field;
                    isNew = true;
                    break;
                }
            }
            if (!isNew)
            {
                fields.Add(field);
            }
        }
    }

    public string getAsJson()
    {
        return LitJson.JsonMapper.ToJson(fields);
    }

    public Dictionary<string, object> getDictionary()
    {
        Dictionary<string, object> map = new Dictionary<string, object>();
        // The value is the JSON string itself, not a nested structure.
        map.Add("fields", getAsJson());
        return map;
    }
}
