/*
 * Drives one lockable field on the farm. DisplayField builds the field's model from the server
 * copy or, failing that, a locally stored flag. SetUnlocking then shows either the clickable lock
 * sprite or the field's contents. A click while not visiting a friend compares the player's level
 * with the field's and either shows a message or registers this controller on the clear screen and
 * opens the confirm flow. ChangeThingState later completes the purchase in a coroutine that
 * charges coins, marks the model unlocked, refreshes the view and saves. Update keeps the
 * exclamation mark in step with whether the field can be bought now.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Sample Tools/FieldUnlockingController")]
public class FieldUnlockingController : MonoBehaviour
{
    public GameObject fieldContainerTarget;

    private UISprite sprite;
    private BoxCollider boxCollider;

    /// <summary>
    /// Null until DisplayField runs; OnClick and Update read it without a check, so DisplayField
    /// must be called first.
    /// </summary>
    private UnlockField fieldModel;

    /// <summary>
    /// Grass patches use the grass-patch helpers instead of loading tiles and show a different
    /// locked message.
    /// </summary>
    public bool isGrass;
    public bool isGrassField;
    public UISprite explanationMark;

    public UnlockField FieldModel
    {
        get { return fieldModel; }
    }

    private void Awake()
    {
        sprite = GetComponent<UISprite>();
        boxCollider = GetComponent<BoxCollider>();
    }

    public void OnClick()
    {

        if (GameController.GetGameDataController().IsOnFriend){
                                                return;
            
        }

        // Reapplies the view for the current Unlocked value before deciding, so the lock sprite
        // and collider match the model.
        SetUnlocking();

        // Only a value of 0 counts as locked; any other value makes the click do nothing further.
        if (fieldModel.Unlocked == 0)
        {

            if (GameStateManager.Instance().User.Level < fieldModel.UnlockingLevel)
            {
                if (!isGrass) // normal unlock flow
                {
                    GameController.DisplayOnScreenMessage(Localization.Get("FieldUnlocksAtLevel") + " " + fieldModel.UnlockingLevel + ".", transform.position.x, transform.position.y);
                }
                else
                {
                    // The grass message uses the level of the Clear_Grass2 entry and a fixed
                    // screen position, not this field's level and position.
                    string message = "New Land will \n unlock at level " + FieldsManger.GetLevel("Clear_Grass2");
                    GameController.DisplayOnScreenMessage(message, -11f, -8.5f);
                }
            }
            else
            {

                // The confirm flow reaches this controller through this reference, and
                // ChangeStateRoutine reads the price through it as well.
                GameController.ClearScreen.fieldUnlockingController = this;
                GameController.ClearScreen.isField = true;

                if (isGrass || isGrassField)
                {
                    GameController.ClearScreen.isGrassPatch = true;
                    // Touch input is disabled before either confirm UI opens.
                    GameController.GridMovement.DisableTouchesCount();

                    GFUtil.ShowFieldUnlockingPrefab(fieldContainerTarget.name);
                }
                else
                {
                    GameController.ClearScreen.isGrassPatch = false;
                    GameController.GridMovement.DisableTouchesCount();
                    Application.LoadLevelAdditive("ClearConfirm");
                }
            }
        }
    }

    public void Update()
    {
        if (GameController.GetGameDataController() != null && GameController.GetGameDataController().IsOnFriend)
        {
            explanationMark.enabled = false;
            return;
        }

        explanationMark.enabled = true;

        // The mark is visible (alpha 1) only for a locked field whose level the player already
        // reaches, e.g. player level 10 against UnlockingLevel 8; at level 7 it is hidden, as it
        // is once Unlocked is 1.
        if (fieldModel.Unlocked == 0)
        {
            if (GameStateManager.Instance().User.Level < fieldModel.UnlockingLevel)
            {
                explanationMark.alpha = 0;
            }
            else
            {
                explanationMark.alpha = 1;
            }
        }
        else if (fieldModel.Unlocked == 1)
        {
            explanationMark.alpha = 0;
        }
    }

    private void SetUnlocking()
    {
        // Locked hides the field's contents and enables the sprite and collider so the lock can be
        // clicked; unlocked reverses this and loads the contents.
        if (fieldModel.Unlocked == 0)
        {
            if (isGrass)
            {
                GFUtil.ShowGrassPatch(true);
            }

            fieldContainerTarget.SetActive(false);
            sprite.enabled = true;
            boxCollider.enabled = true;

        }
        else if (fieldModel.Unlocked == 1)
        {
            fieldContainerTarget.SetActive(true);
            sprite.enabled = false;
            boxCollider.enabled = false;

            if (!isGrass)
            {
                LoadTile();
            }
            else
            {
                LoadGrassPatch();
            }

        }
    }

    private void LoadGrassPatch()
    {
        GFUtil.ShowGrassPatch(false);
    }

    private void LoadTile()
    {
        TileController[] tilesInField = fieldContainerTarget.GetComponentsInChildren<TileController>();
        if (tilesInField != null && tilesInField.Length > 0)
        {
            foreach (TileController tileController in tilesInField)
            {
                tileController.LoadTile();
            }
        }
    }

    /// <summary>
    /// Waits a frame, then charges coins if asked, sets Unlocked to 1, refreshes the view and
    /// saves; the achievement and the notification follow on later frames.
    /// </summary>
    private IEnumerator ChangeStateRoutine(bool isUnlocked, bool shouldDeductAmount)
    {
        yield return null;
        if (shouldDeductAmount)
        {
            // The price is read from the controller stored on the clear screen by OnClick, not
            // from this instance's model.
            GameStateManager.Instance().User.setCoins(GameController.ClearScreen.fieldUnlockingController.fieldModel.UnlockingPrice, arithMatic.subtract);
        }
        fieldModel.Unlocked = 1;

        SetUnlocking();
        SaveField();

        yield return null;
        AchievementsManager.getInstance().performAchievementAction(achievementId.landOwner, 1);
        yield return null;
        GlobalNotifier.Notify(GlobalNotifier.GameplayNotificationId.FieldUnlocked);
    }

    /// <summary>
    /// Passing false for ShouldDeductAmount unlocks the field without charging coins.
    /// </summary>
    public void ChangeThingState(bool isUnlocked, bool ShouldDeductAmount = true)
    {
        StartCoroutine(ChangeStateRoutine(isUnlocked, ShouldDeductAmount));
    }

    public void DisplayField()
    {
        // The key is derived from the container object's name, so each field's container needs a
        // unique name.
        string fieldKey = "GanjaFarm_FieldUnlocked_" + fieldContainerTarget.name;
        fieldModel = new UnlockField();
        fieldModel = ServerGameManager.getInstance().getRelevantField(fieldKey);

        
        // With no server record, falls back to the stored int; PlayerPrefs returns 0 (locked) when
        // the key was never saved.
        if (fieldModel == null)
        {
            fieldModel = new UnlockField();
            fieldModel.FieldId = fieldKey;
            fieldModel.Unlocked = PlayerPrefs.GetInt("GanjaFarm_FieldUnlocked_" + fieldContainerTarget.name);
        }
        // Price and level always come from the field table by name and override any values in the
        // server record.
        fieldModel.UnlockingPrice = FieldsManger.GetPrice(fieldContainerTarget.name);
        fieldModel.UnlockingLevel = FieldsManger.GetLevel(fieldContainerTarget.name);

        SetUnlocking();
    }

    private void SaveField()
    {
        Debug.LogError("save field is called");
        // Saves through the server manager and also queues the model's map as a field delta.
        ServerGameManager.getInstance().SaveField(fieldModel);
        DeltaManager.sharedDeltaManager().UpdateObject(fieldModel.getMap(), objectType.fields);
    }
}
