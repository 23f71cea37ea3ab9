/*
 * Runs a drag-to-spin prize wheel that allows one spin per server day. OnMouseDown stores today's
 * date and starts the hold, and Update turns the wheel to follow the pointer. After release, the
 * wheel coasts at a random, decaying speed until it nearly stops, and CheckPrize then raycasts
 * through WheelItemDetection. A partition hit nudges the wheel with iTween before selecting again.
 * An item hit shows and grants the reward and activates the reward animation, whose listener calls
 * EnableNextSpin. Star progress is saved under StarsCount, and the same date key drives
 * SpinForDiamonds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WheelController : MonoBehaviour   
{
    const string PARTITION_NAME = "Partition";
    const string ITEM_NAME = "Item";
    const string RETRY = "Retry";
    const string STAR = "Star";
    
    [SerializeField]  
    WheelItemDetection wheelItemDetection;
    [SerializeField]  
    SpinForDiamonds spinForDiamonds;
    [SerializeField]  
    WheelView wheelView;
    [SerializeField]  
    GameObject wheelAnimation;
    [SerializeField]
    UISprite selectedItemSprite;
    [SerializeField]
    UILabel selectedItemQuantity;               
    [SerializeField]
    StarsController starsController;
    [SerializeField]
    SphereCollider wheelCollider;
                	
    UICamera lookCamera;
    public bool didSpin = false;
    public AudioClip wonStarSound;
    public AudioClip wonSuperBunduru;
    int starsCount = 0;
    bool prizeIsChecked = false;
    int earnedMoneyTotal = 0;
    float wheelSpeed;
    Vector2 lastMousePos;
    /// <summary>
    /// -999 means no angle has been recorded yet; because both start negative and equal,
    /// GetRotationSide returns 0 until the wheel is dragged.
    /// </summary>
    int secondLastValue = -999;
    int lastValue = -999;
    bool isSecLast = false;
    /// <summary>
    /// Base star reward, so the three stars pay 900, 1800 and 2700.
    /// </summary>
    int STAR_COINS = 900;
    bool isHoldWheel = false;
    Vector3 speed;
    float wheelSpeed1;
    Vector2 lastMouse;
    public float friction = 5f;
    int minValue;
    int rotationSide = 0;
    /// <summary>
    /// Makes the release direction and speed be chosen only once per release.
    /// </summary>
    bool Justcheckonce = false;
    static Dictionary<string, int> pf;

    void Start()
    {
        CheckForFreeSpin();
        wheelView.EnableRaycastColliders(false);
        // Update needs lookCamera to project the wheel centre onto the screen while the wheel is
        // held.
        GameObject camObject = GameObject.FindWithTag("DialogCamera");
        if(camObject != null)
        {
             lookCamera = camObject.GetComponent<UICamera>();
        }
        // The field is static, so only the most recently started controller receives the animation
        // listener's callback.
        WheelAnimationListener.onAnimationFinish = EnableNextSpin;

        int i = Random.Range(27, 33);
        int rand1 = Random.Range(27, 33);
        speed = new Vector3(i, rand1, 0);

        starsController.SetStarRewards(STAR_COINS);
        LoadStars();
    }
    void LoadStars()
    {
        starsCount = PlayerPrefs.GetInt("StarsCount", 0);
        
       
        starsController.UpdateStarsImages(starsCount);
    }
    void Update()
    {
       

        if (isHoldWheel)
        {

            Vector3 v3Pos = lookCamera.GetComponent<Camera>().WorldToScreenPoint(transform.position);
            v3Pos = Input.mousePosition - v3Pos;
            // The pointer's angle around the wheel centre, in degrees (57.29578 is 180/π) from
            // -180 to 180, becomes the wheel's z rotation.
            float angle = (Mathf.Atan2(v3Pos.y, v3Pos.x)) * 57.29578f;

            transform.eulerAngles = new Vector3(0, 0, angle);
            SetValues((int)angle);
            // wheelSpeed is not written in this class and stays 0, so any frame of holding sets
            // didSpin.
            if (wheelSpeed > -1000)
            {
                didSpin = true;
            }
        }
        else if (!isHoldWheel)
        {

            // OnMouseUp and EnableNextSpin clear this flag, so direction and speed are taken from
            // the drag that just ended; the speed starts between -300 and -499.
            if (!Justcheckonce)
            {
                Justcheckonce = true;
                rotationSide = GetRotationSide();
                wheelSpeed1 = -1 * GetRandomSpeed();

            }
            if (didSpin)
            {

                // Each frame adds a friction of 1 to 4 and subtracts 0.1 to 0.5, moving the speed
                // 0.5 to 3.9 toward zero, so slowing from -400 takes roughly 100 to 800 frames.
                // The wheel turns speed / 0.5 × dt degrees per frame, about 13 at -400 and 60 fps.
                // The sign of rotationSide keeps the drag's direction.
                if (wheelSpeed1 < -10)
                {
                    wheelSpeed1 = wheelSpeed1 - (UnityEngine.Random.Range(0.1f, 0.5f));
                    friction = UnityEngine.Random.Range(1, 5);
                    wheelSpeed1 = wheelSpeed1 + friction;
                    if (rotationSide < 0) {
                        transform.eulerAngles -= new Vector3 (0, 0, wheelSpeed1 / 0.5f * Time.smoothDeltaTime);
                    } else {
                        transform.eulerAngles += new Vector3 (0, 0, wheelSpeed1 / 0.5f * Time.smoothDeltaTime);
                    }
					
				}	
				else if (wheelSpeed1 > 10)
				{
                    wheelSpeed1 = wheelSpeed1 + (UnityEngine.Random.Range(0.1f, 0.5f));
                    friction = UnityEngine.Random.Range(1, 5);
                    wheelSpeed1 = wheelSpeed1 - friction;
					if (rotationSide < 0) {
                        transform.eulerAngles -= new Vector3 (0, 0, wheelSpeed1 / 0.5f * Time.smoothDeltaTime);
                    } else {
                        transform.eulerAngles += new Vector3 (0, 0, wheelSpeed1 / 0.5f * Time.smoothDeltaTime);
                    }
				}
                else if (!prizeIsChecked)
                {
                    CheckPrize();

                }
            }
        }
    }

    void CheckPrize()
    {
        // Set first so that later frames do not check again while the nudge runs.
        prizeIsChecked = true;
        if(wheelItemDetection!=null)
        {
            GameObject selectedItem = wheelItemDetection.GetSelectedItem();
            // GetSelectedItem returns null when the ray hits nothing, so a hit is required here.
            if (selectedItem.name.Contains(PARTITION_NAME))
            {
                ReverseWheel();
            }
            else
            {            
                SelectItem();
            }
        }else
        {
            Debug.LogError("Missing Reference : WheelItemDetection.cs");
        }   
    }

    void SelectItem()
    {
        if (wheelItemDetection != null)
        {
            GameObject selectedItem = wheelItemDetection.GetSelectedItem();

            // A name containing Item grants a reward; a partition that is still hit after the
            // nudge only logs an error.
            if (selectedItem.name.Contains(ITEM_NAME))
            {
                ShowRewardedItem(selectedItem);
                Debug.Log("itemName is " + selectedItem.name);
            }
            else if (selectedItem.name.Contains(PARTITION_NAME))
            {
                SelectNearestItem();
            }
        } 
    }

    void ShowRewardedItem(GameObject obj)
    {
        WheelItemView itemView = obj.GetComponentInChildren<WheelItemView>();
        selectedItemSprite.spriteName = itemView.wheelItemModel.image;

        // Crop quantities show ×10, the same factor AssignReward grants; a zero or negative
        // quantity shows no label.
        if(itemView.wheelItemModel.quantity > 0)
        {
            if(itemView.wheelItemModel.itemType.Equals(GFConstants.ItemType.Crop.ToString()))
            {
                selectedItemQuantity.text = "+" + (itemView.wheelItemModel.quantity *10).ToString();
            }
            else
            {
                selectedItemQuantity.text = "+" +(itemView.wheelItemModel.quantity).ToString();
            }
                
        }
        else
        {
            selectedItemQuantity.text = string.Empty;
        }
       
        // Clicking the activated animation leads back to EnableNextSpin through
        // WheelAnimationListener.
        wheelAnimation.SetActive(true);

        AssignReward(itemView.wheelItemModel);
        
    }

    void SelectNearestItem()
    {
        Debug.LogError("Should not happenedddddddddddd is ");
    }

    int GetRandomSpeed()
    {
        // The integer Range excludes its maximum, so this returns 300 to 499.
        int rand = UnityEngine.Random.Range(300, 500);
        return rand;
    }

    void ReverseWheel()
    {
       

        int sideRotation = GetRotationSide();
        Hashtable parameters = new Hashtable();
        // iTween's RotateBy takes fractions of a turn, so 0.04 is 14.4 degrees, in the same
        // direction the wheel coasted.
        if (sideRotation < 0)
        {
            parameters.Add("amount", new Vector3(0, 0, 0.04f));
        }
        else
        {
            parameters.Add("amount", new Vector3(0, 0, -0.04f));
        }
        parameters.Add("time", 1);
        parameters.Add("easetype", iTween.EaseType.easeOutSine);
        // The completion method is found by name on this object, so renaming ReverseWheelDone
        // breaks the nudge's follow-up.
        parameters.Add("oncomplete", "ReverseWheelDone");
        parameters.Add("oncompletetarget", gameObject);

        iTween.RotateBy(gameObject, parameters);
    }

    void ReverseWheelDone()
    {
        SelectItem();
        Debug.Log("i aclled");
    }

    void EnableNextSpin()
    {
        // Restores what OnMouseDown and the coasting used up: the wheel collider takes presses
        // again, item colliders turn off, and the spin and prize flags clear. It also hides the
        // reward animation and updates the diamond icon for the stored date.
        Justcheckonce = false;
        wheelCollider.enabled = true;
        wheelView.EnableRaycastColliders(false);    
        didSpin = false;
        prizeIsChecked = false;

        int i = Random.Range(25, 35);
        int rand1 = Random.Range(25, 35);
        speed = new Vector3(i, rand1, 0);

        wheelAnimation.SetActive(false);
        CheckForFreeSpin();
    }

    void SetValues(int current)
    {
        // Keeps the newest integer angle in lastValue and an earlier one in secondLastValue;
        // feeding 10, 20, 30 from the start leaves 20 and 30.
        if (!isSecLast && lastValue != current)
        {
            secondLastValue = current;
            isSecLast = true;
        }
        else if (isSecLast && current != secondLastValue)
        {
            lastValue = current;
            isSecLast = false;
        }
        if (lastValue != current)
        {
            secondLastValue = lastValue;
            lastValue = current;
        }
    }

    int GetRotationSide()
    {

        int dif = 0;

        // Both branches give secondLastValue minus lastValue: 20 then 30 gives -10, and -20 then
        // -30 gives 10. Angles of different signs, or a zero, give 0.
        if (secondLastValue > 0 && lastValue > 0)
        {

            dif = secondLastValue - lastValue;
        }
        else if (secondLastValue < 0 && lastValue < 0)
        {

            dif = (-1 * secondLastValue) - ((-1 * lastValue));
            dif = dif * -1;
        }
        return dif;
    }

    void AssignReward(WheelItemModel wheelItemModel)
    {
        // Crop grants quantity ×10, Product and Special grant the quantity, and Decoration grants
        // an inventory decoration. Retry allows another spin today and Star adds the next star;
        // any other type grants nothing.
        switch (wheelItemModel.itemType)
        {
            case "Crop":
                GameController.AddData(wheelItemModel.name, wheelItemModel.quantity*10);
                break;
            case "Product":
                GameController.AddData(wheelItemModel.name, wheelItemModel.quantity);
                break;
            case "Special":
                GameController.AddData(wheelItemModel.name, wheelItemModel.quantity);
                break;
            case "Decoration":
                AssingDecoration(wheelItemModel.name);
                break;
            case RETRY :
                DoRetry();
                break;
            case STAR :
                AddStar();
                break;	              
        }
        CheckWheelCounterForSpecialPrizes();
    }

    void AssingDecoration(string decoName)
    {
       Decoration dec = new Decoration();
       dec.Name = decoName;
       dec.IsInventoryItem = true;	
       // The id is the model's client id, unique for each prize and across sessions.
       dec.DecorationId = dec.cid;
       ServerGameManager.getInstance().SaveDecoration(dec,false);	
    }

    void CheckIfStar(string itemType)
    {
        if (!itemType.Equals(STAR))
        {
            starsCount = 0;
            RevertStarImages();
        }          
    }

    void RevertStarImages()
    {
        starsController.RevertAllStars();
    }

    void DoRetry()
    {
        // Clearing the date makes OnMouseDown and CheckForFreeSpin treat today's spin as unused.
        PlayerPrefs.SetString("date", string.Empty);
    }

    void AddStar()
    {
        starsCount++;

        // Stars cycle 1 to 3, so after a stored 3 the next star is 1 again; each star also grants
        // a retry.
        if(starsCount > 3)
        {
            starsCount = 1;
        }

        starsController.RewardStarPrize(starsCount);
        PlayerPrefs.SetInt("StarsCount", starsCount);
		DoRetry ();
    }

    void CheckForFreeSpin()
    {
        // A stored date other than today means the free spin is still available, so the diamond
        // button is disabled.
        if (PlayerPrefs.GetString("date") != GFUtil.GetServerTime().ToString("MM/dd/yyyy"))
        {
            spinForDiamonds.EnableSpinDiamondsIcon(false);
        }
        else
        {
            spinForDiamonds.EnableSpinDiamondsIcon(true);
        }
    }

    public void OnMouseDown()
    {

        if (PlayerPrefs.GetString("date") != GFUtil.GetServerTime().ToString("MM/dd/yyyy"))
        {
            if (!didSpin)
            {
                isHoldWheel = true;
                lastMousePos.x = Input.mousePosition.x;
            }
            // The date is stored on press, so the day's spin is used as soon as the wheel is
            // touched. Disabling the wheel collider blocks further presses until EnableNextSpin.
            PlayerPrefs.SetString("date", GFUtil.GetServerTime().ToString("MM/dd/yyyy"));
            wheelView.EnableRaycastColliders(true);
            wheelCollider.enabled = false;
        }
        else
        {
            Debug.Log("Only once per day");
            spinForDiamonds.EnableSpinDiamondsIcon(true);
        }
    }

    public void OnMouseUp()
    {
        // Ends the drag; clearing Justcheckonce makes the next Update choose direction and speed.
        isHoldWheel = false;
        Justcheckonce = false;
    }

    void CheckWheelCounterForSpecialPrizes()
    {

    }
}
