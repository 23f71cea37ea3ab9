/*
 * Places, restores and saves one decoration in the farm. SetAndDisplayDecoration builds the
 * Decoration for a new placement, either from the server inventory or newly from
 * DecorationPlacing.Current. LoadDecoration instead rebuilds one from saved data and reads sprite
 * and cost details from the DecorationItems XML. Both parent the object under "Decorations", set
 * sprite, depth and position, optionally add a frame animation, and add a UIButton.
 * SaveDecorationData writes position, flip and depth back and sends the Decoration to
 * ServerGameManager; it also runs whenever ObjectDragController finishes a drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;
using Prime31;

public class DecorationController : MonoBehaviour {

    ObjectDragController objectDragController;
    public UISprite sprite;
    Decoration decoration;
    Camera uiCamera;
    /// <summary>
    /// Holds display details (sprite name, costs, animation flag) that are kept apart from the
    /// Decoration passed to the save.
    /// </summary>
    DecorationLocal decorationLocal;

    #region MonoBehaviour Methods

    /// <summary>
    /// Awake sets up the camera, the drag hook and decorationLocal that the placement and load
    /// methods use.
    /// </summary>
    void Awake()
    {
        uiCamera = GameObject.Find("Camera GameField").GetComponent<Camera>();
        objectDragController = GetComponent<ObjectDragController>();
        //need to save data once object drag controller drags this decoration
        objectDragController.onDraggingCompleteObject = SaveDecorationData;
        decorationLocal = new DecorationLocal();
    }
    #endregion

    public Decoration GetDecoration()
    {
        return decoration;
    }

    /// <summary>
    /// Builds a Decoration from each entry of the server's decorations list and returns the first
    /// whose name matches and that is flagged as an inventory item. It returns null if the list is
    /// missing or nothing matches.
    /// </summary>
    private Decoration GetFromInventory(string decoName)
    {
        IList decorationsData = ServerGameManager.getInstance().DecorationsMap.GetIList("decorations");
        if (decorationsData != null)
        {
            for (int i = 0; i < decorationsData.Count; i++)
            {
                ELMap map = decorationsData[i] as ELMap;
                Decoration dc = new Decoration(map);
                if (dc.Name.Equals(decoName) && dc.IsInventoryItem)
                {
                    return dc;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// position is in screen pixels and is converted in DisplayDecoration. The inventory path
    /// reuses the stored Decoration, marks it as no longer in inventory and saves it. If no
    /// inventory item matches, it falls through to creating a new one.
    /// </summary>
    public void SetAndDisplayDecoration(Vector3 position, bool isFromInventory = false)
    {
        if (isFromInventory)
        {
            decoration = GetFromInventory(DecorationPlacing.Current.decorationName);
            if(decoration != null)
            {
                decoration.IsInventoryItem = false;
                decorationLocal.SpriteName = DecorationPlacing.Current.spriteName;
                decorationLocal.IsAnimated = DecorationPlacing.Current.isAnimated;
                // Depth is taken from GameController.GetMaximumDepth for the placed decoration.
                decoration.Depth = GameController.GetMaximumDepth();
                // The position recorded here is read before DisplayDecoration moves the object;
                // SaveDecorationData reads it again after the move.
                decoration.PositionX = Convert.ToInt32(transform.localPosition.x);
                decoration.PositionY = Convert.ToInt32(transform.localPosition.y);
                decoration.IsFlip = GFUtil.ConvertRotationValueToBool(sprite);
                DisplayDecoration(position);
                LevelUpManager.getInstance().UpdateDecorationList(decoration.Name);
                SaveDecorationData();
                return;
            }
        }
        // The new-item path also records the cash and diamond costs, which the inventory path
        // leaves unset.
        decoration = new Decoration();
        decoration.Name = DecorationPlacing.Current.decorationName;
        decorationLocal.SpriteName = DecorationPlacing.Current.spriteName;
        decorationLocal.CashCost = DecorationPlacing.Current.cashCost;
        decorationLocal.DiamondCost = DecorationPlacing.Current.diamondCost;
        decorationLocal.IsAnimated = DecorationPlacing.Current.isAnimated;
        decoration.Depth = GameController.GetMaximumDepth();
        LevelUpManager.getInstance().UpdateDecorationList(decoration.Name);
        DisplayDecoration(position);
        // The name uses DecorationId before it is set from the client id, so it holds the default
        // id.
        name = "Decoration" + DecorationPlacing.Current.decorationName + decoration.DecorationId;
        decoration.DecorationId = decoration.cid;
        decoration.PositionX = Convert.ToInt32(transform.localPosition.x);
        decoration.PositionY = Convert.ToInt32(transform.localPosition.y);
        decoration.IsFlip = GFUtil.ConvertRotationValueToBool(sprite);
        SaveDecorationData();

    }

    /// <summary>
    /// Reads the DecorationItems text asset and, for every item whose name attribute matches,
    /// copies spriteName and cashCost from its children. XmlResolver is null, so external entities
    /// are not resolved, and int.Parse throws if cashCost is not an integer.
    /// </summary>
    void LoadDataFromXML(string decorationName)
    {
        TextAsset itemsDoc = Resources.Load("DecorationItems") as TextAsset;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(itemsDoc.text);

        string xPath = "/decoration/item";
        XmlNodeList nodes = doc.SelectNodes(xPath);
        foreach (XmlNode node in nodes)
        {
            XmlAttribute nameAttribute = node.Attributes["name"];
            if (nameAttribute == null || nameAttribute.Value != decorationName)
            {
                continue;
            }
            XmlNodeList nodesChild = node.ChildNodes;
            foreach (XmlNode nodeChild in nodesChild)
            {
                if (nodeChild.Name == "spriteName")
                {
                    decorationLocal.SpriteName = nodeChild.InnerXml;
                }

                if (nodeChild.Name == "cashCost")
                {
                    decorationLocal.CashCost = int.Parse(nodeChild.InnerXml);
                }

                // The check looks at the whole item's markup, so any occurrence of "animated" in
                // the item's attributes or text sets the flag. It repeats for each child but only
                // ever sets true.
                if(node.OuterXml.Contains("animated"))
                {
                    decorationLocal.IsAnimated = true;
                }
            }
        }
    }

    void DisplayDecoration(Vector3 pos)
    {
        GameObject decorationHolder = GameObject.Find("Decorations");
        transform.parent = decorationHolder.transform;
        sprite.spriteName = decorationLocal.SpriteName;
        sprite.depth = decoration.Depth;
        sprite.MakePixelPerfect();
        // Screen pixels become viewport coordinates clamped to 0..1: on a 1280x720 screen, a point
        // at (640, 900) becomes (0.5, 1). z passes through as the distance from the camera.
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);
        transform.position = uiCamera.ViewportToWorldPoint(pos);
        // After the conversion, the object is lowered 50 local units and set to z 0 under the
        // Decorations parent.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 50, 0f);
        transform.localScale = Vector3.one;

        if(decorationLocal.IsAnimated)
        {
            AddAnimation(decorationLocal.SpriteName);
        }


        AddButtonComponent();

    }

    /// <summary>
    /// Uses the saved Decoration object as it is, so the new Decoration created first is replaced
    /// at once. Sprite and animation come from the XML by name; position and flip come from the
    /// saved data.
    /// </summary>
    public void LoadDecoration(Decoration loadDecoration)
    {
        decoration = new Decoration();
        decoration = loadDecoration;
        LoadDataFromXML(loadDecoration.Name);
        GameObject decorationHolder = GameObject.Find("Decorations");
        transform.parent = decorationHolder.transform;
        name = "Decoration" + loadDecoration.Name + loadDecoration.DecorationId;
        sprite.spriteName = decorationLocal.SpriteName;

        // A flipped decoration is mirrored by a 180 degree turn about y.
        if(loadDecoration.IsFlip) {
            sprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else {
            sprite.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }
     
        // The saved Depth is not applied here; the sprite takes GameController.GetMaximumDepth()
        // instead.
        sprite.depth = GameController.GetMaximumDepth();
        sprite.MakePixelPerfect();
        transform.localPosition = new Vector3(loadDecoration.PositionX, loadDecoration.PositionY, 0f);
        transform.localScale = Vector3.one;
        
        if(decorationLocal.IsAnimated)
        {
            AddAnimation(decorationLocal.SpriteName);
        }

        AddButtonComponent();
    }

    /// <summary>
    /// Switches the sprite to the AnimatedDecorations atlas and adds a UISpriteAnimation at 9
    /// frames per second over sprites prefixed with the given name. If the loaded object has no
    /// UIAtlas, it logs an error and keeps the current atlas.
    /// </summary>
    void AddAnimation(string prefixName)
    {   
        GameObject instObj = Resources.Load("Atlases/AnimatedDecorations") as GameObject;
        UIAtlas atlas = instObj.GetComponent<UIAtlas>();
        if(atlas != null)
        {
            sprite.atlas = atlas;
        }
        else
        {
            Debug.LogError("Animated Decoration Atlas is not loaded, check the resources folder");
        }
        UISpriteAnimation anim = gameObject.AddComponent<UISpriteAnimation>();
        anim.framesPerSecond = 9;
        anim.namePrefix = prefixName;
    }

    /// <summary>
    /// Adds an NGUI button tinted white normally and on hover, and grey when pressed or disabled.
    /// Each call adds another button component.
    /// </summary>
    void AddButtonComponent()
    {
        UIButton button = gameObject.AddComponent<UIButton>();
        button.defaultColor = Color.white;
        button.hover = Color.white;
        button.disabledColor = Color.gray;
        button.pressed = Color.gray;
    }

    /// <summary>
    /// Refreshes the saved fields from the live transform and sprite before sending, so after a
    /// drag the new position, flip and current depth are stored.
    /// </summary>
    void SaveDecorationData()
    {
        Debug.LogError("Save Decoration is called for " + decoration.Name +"--"+ decoration.IsInventoryItem);
        // Convert.ToInt32 rounds halves to even: 10.5 becomes 10 and 11.5 becomes 12.
        decoration.PositionX = Convert.ToInt32(transform.localPosition.x);
        decoration.PositionY = Convert.ToInt32(transform.localPosition.y);
        decoration.IsFlip = GFUtil.ConvertRotationValueToBool(sprite);
        decoration.Depth = sprite.depth;

        ServerGameManager.getInstance().SaveDecoration(decoration, false);
    }

    void OnClick()
    {
        AudioBox.PlayAudio("tap");
        // When visiting a friend, the decoration's name is shown on screen whether or not the
        // click counts.
        if (GameController.GetGameDataController().IsOnFriend)
        {
            GameController.DisplayOnScreenMessage(decoration.Name, gameObject.transform.position.x , gameObject.transform.position.y);
        }

        // The scale pulse only plays when the drag controller marks this as a click rather than a
        // drag.
        if(!objectDragController.isOnClickFired)
        {
            return;
        }
        // The two tweens overlap: the first grows to 1.05 over 0.3 s, and the second, starting at
        // 0.2 s, shrinks back to 1 over 0.3 s, ending about 0.5 s after the tap.
        LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, 0), 0.3f).setEase(LeanTweenType.easeOutBack);

        LeanTween.scale(gameObject, new Vector3(1, 1, 0), 0.3f).setEase(LeanTweenType.easeOutBack).setDelay(0.2f);
    }
}
