/*
 * Shows a short-lived tooltip with a recipe's name, ingredients, stash count and build time.
 * Callers set the hidden item and ingredient strings, then call Display. Display places the panel
 * at a target, clears it and starts a frame countdown. Update fills the widgets once at the start
 * of the countdown and hides them when it ends.
 */
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/IngedientsScreen")]
public class IngredientsScreen : MonoBehaviour{
    public bool display;
    public bool isThreeIngredientItem;

    public UISprite spriteBackground;
    public UILabel itemtomakename;

    public UILabel ingredientsLabelA;
    public UILabel ingredientsLabelB;
    public UILabel ingredientsLabelC;

    public UISprite ingredientsLabelASprite;
    public UISprite ingredientsLabelBSprite;
    public UISprite ingredientsLabelCSprite;

    public UILabel itemInventoryAmount;
    public UILabel timerLabel;
    public GameObject itemTimerObj;
    public GameObject itemInventoryObj;

    [HideInInspector]
    public string itemName = string.Empty;
    [HideInInspector]
    public string ingredientA = string.Empty;
    [HideInInspector]
    public string ingredientB = string.Empty;
    [HideInInspector]
    public string ingredientC = string.Empty;

    [HideInInspector]
    public string ingredientCSprite = string.Empty;
    [HideInInspector]
    public string ingredientBSprite = string.Empty;
    [HideInInspector]
    public string ingredientASprite = string.Empty;

    /// <summary>
    /// When false, only the name and ingredient texts are shown; icons, stash count and timer stay
    /// hidden.
    /// </summary>
    public bool isLevelMatch = true;
    //-optimization
    public int timer;
    /// <summary>
    /// Set once the widgets are filled, so the stash lookup and label writes happen once per
    /// Display rather than every frame.
    /// </summary>
    bool optimizationDisplayOnce;

    private string timeNeedToCompelte = string.Empty;

    private string CheckIfItemNameChanged(string itemName)
    {
        return GFUtil.GetPresentableName(itemName);
    }

    /// <summary>
    /// After Display sets timer to 100, frames 1 to 100 show the panel, filling it on frame 1. From
    /// frame 101, HideItems runs on every frame until the next Display.
    /// </summary>
    void Update(){
        if (timer > 0){
            timer--;
            if (!optimizationDisplayOnce){
                optimizationDisplayOnce = true;
				spriteBackground.alpha = 1f;
				itemtomakename.text = CheckIfItemNameChanged(itemName);
                ingredientsLabelA.text = ingredientA;
                ingredientsLabelB.text = ingredientB;
                if (isLevelMatch){
                    ingredientsLabelASprite.gameObject.SetActive(true);
                    ingredientsLabelASprite.spriteName = ingredientASprite;
                    ingredientsLabelBSprite.gameObject.SetActive(true);
                    ingredientsLabelBSprite.spriteName = ingredientBSprite;
                    // The third ingredient appears only for three-ingredient items, and HideItems
                    // blanks its text on every hide.
                    if (isThreeIngredientItem){
                        ingredientsLabelC.gameObject.SetActive(true);
                        ingredientsLabelC.text = ingredientC;
                        ingredientsLabelCSprite.gameObject.SetActive(true);
                        ingredientsLabelCSprite.spriteName = ingredientCSprite;
                    }

                    itemInventoryObj.SetActive(true);
                    itemTimerObj.SetActive(true);
                    // Looks up the stash with the lowercased item name, so the case of itemName
                    // does not matter.
                    int savedItemCount = StashManager.getInstance().getItemCount(itemName.ToLower());
                    itemInventoryAmount.text = savedItemCount + string.Empty;
                    timerLabel.enabled = true;
                    timerLabel.text = timeNeedToCompelte;
                }
            }
        }
        else{
            HideItems();
        }
    }

    /// <summary>
    /// With isMorethenThreeItem, the panel sits 1.5 units left of the target with the background
    /// unrotated. Otherwise it sits on the target with the background turned 180 degrees about Y.
    /// In both cases the count and timer labels stay unrotated.
    /// </summary>
    public void Display(GameObject target, bool IsLevelMatch = true, bool isMorethenThreeItem = false, string totalTime = ""){
        if (isMorethenThreeItem){
            spriteBackground.transform.rotation = Quaternion.Euler(Vector3.zero);
            transform.position = new Vector2(target.transform.position.x - 1.5f, target.transform.position.y);
            itemInventoryAmount.transform.rotation = Quaternion.Euler(Vector3.zero);
            timerLabel.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        else{
			spriteBackground.transform.rotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
            transform.position = target.transform.position;
            itemInventoryAmount.transform.rotation = Quaternion.Euler(Vector3.zero);
            timerLabel.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

        isLevelMatch = IsLevelMatch;
        timeNeedToCompelte = totalTime;
        // Hiding first resets optimizationDisplayOnce, so the next Update refills the panel with
        // the new values even if it was already showing.
        HideItems();
        timer = 100;
    }
    void HideItems()
    {
        optimizationDisplayOnce = false;
        spriteBackground.alpha = 0f;
        itemtomakename.text = string.Empty;
        ingredientsLabelA.text = string.Empty;
        ingredientsLabelB.text = string.Empty;
        ingredientsLabelC.text = string.Empty;
        itemInventoryAmount.text = string.Empty;
        ingredientsLabelASprite.gameObject.SetActive(false);
        ingredientsLabelBSprite.gameObject.SetActive(false);
        ingredientsLabelCSprite.gameObject.SetActive(false);
        itemInventoryObj.SetActive(false);
        itemTimerObj.SetActive(false);
        timerLabel.enabled = false;
    }
}
