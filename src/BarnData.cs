/*
 * Keeps the stash's level, capacity and sprite in static fields that start from defaults on first
 * use. PopulateBarnData looks up the capacity for the user's saved level in the Storage XML
 * resource. UpdateBarnStorage moves the level up by one and sets a new capacity. The item count is
 * fetched from StashManager on every read.
 */
using System.Xml;
using ExtensionsNs;
using UnityEngine;

public static class BarnData
{
    public const string BarnFileName = "Storage";

    public const int MAX_BARN_UPGRADE_LEVEL = 30;
    public static int storageLimit;
    public static int storageLevel;
    public static string spriteName;

    public static int itemsCount
    {
        get { return StashManager.getInstance().getBarnCount(); }
    }

    static BarnData()
    {
        ResetToDefault();
    }

    public static string GetTextForLabel()
    {
        return "My Stash : " + itemsCount + "/" + storageLimit;
    }

    public static float GetPercent()
    {
        // A limit of zero reads as full; otherwise, for example, 750 items with a limit of 1500
        // gives 0.5.
        return storageLimit == 0 ? 1 : itemsCount / (float) storageLimit;
    }

    public static void PopulateBarnData()
    {
        storageLevel = GameStateManager.Instance().User.stashState;

        var xmlDoc = new XmlDocument();
        var xmlfile = Resources.Load(BarnFileName) as TextAsset;

        xmlDoc.LoadXml(xmlfile.text);

        XmlNode root = xmlDoc.DocumentElement;
        XmlNode levelInfo = root.SelectSingleNode(string.Format("/storage/level[@id='{0}']", storageLevel));

        // For an undefined level, storageLimit keeps whatever value it already had.
        if (levelInfo == null)
        {
            Debug.LogWarning("level " + storageLevel + " is not defined in Storage.XML");
            return;
        }

        int temp = 0;
        levelInfo.TryGetInt("limit", out temp);
        storageLimit = temp;
    }

    public static void ResetToDefault()
    {
        storageLevel = 1;
        storageLimit = 1500;
        spriteName = "barn_storage_01";
    }

    public static void UpdateBarnStorage(int newLimit, string newSpriteName)
    {
        AudioBox.PlayAudio("upgradeunlock");
        // The saved user state and the cached level both move up by one, so a later
        // PopulateBarnData looks up the same level.
        GameStateManager.Instance().User.stashState += 1;
        storageLevel += 1;
        storageLimit = newLimit;
    }
}
