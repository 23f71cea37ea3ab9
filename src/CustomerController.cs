/*
 * Drives the two customer sprites, A and B, through a state machine whose state lives in
 * GameController.GlobalCustomerData (customerStateA/B). Each frame Update acts on this customer's
 * state: walking runs CustomerMovement until it sets waiting; waiting adds the idle sway and
 * ballon and may bring in the second customer; leaving counts frames and then plays the leave,
 * whose end calls LeaveAnimationDone. The shared customersActiveCount, isOnce and lastCustomerName
 * decide which controller reschedules itself through the StartWalking coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Briberia Ixsazo/CustomerMotionController")]
public class CustomerController : MonoBehaviour
{

    /// <summary>
    /// Selects which of the two shared state slots and offer flags this controller reads and
    /// writes.
    /// </summary>
    public GameController.GlobalCustomerData.Customer customer;
    /// <summary>
    /// This is the other controller, which ShowSecondCustomer activates and starts when this one is
    /// waiting and fewer than two customers are active.
    /// </summary>
    public CustomerController secondCustomer;
    CustomerAnimation customerAnimation;
    CustomerMovement customerMovement;
    public CustomrBallon customerBallon;
    [HideInInspector]
    public GameObject positionFrom;
    [HideInInspector]
    public UISprite sprite;
    bool isIdleAnimationAdded;
    [HideInInspector]
    public int waitBeforeLeaveTimer;
    bool isShowingCustomerBallon;

    //Time to customer turn(to be shown)
    float customerMinDelay = 5;
    /// <summary>
    /// Every scheduled arrival draws its delay with Random.Range between these bounds, so a
    /// customer reappears 5 to 35 seconds after being scheduled.
    /// </summary>
    float customerMaxDelay = 35;
    public float nextCustomerDelay = 5;
    public int animatioCurrentFrame = 1;
    [HideInInspector]
    public int waitingAnimationTimer = 9999;
    
    /// <summary>
    /// This is measured in frames, not seconds. With the default of 50, the leave starts on the
    /// 51st leaving frame, because the check is strictly greater.
    /// </summary>
    public int waitBeforeLeaveFramesDuration = 50;

    /// <summary>
    /// Resolves the spawn point and components, hides the sprite, and gives the animation and
    /// movement components the same customer slot as this controller.
    /// </summary>
    void Start()
    {
        BabySitter.SetTargetParent(gameObject);

        positionFrom = BabySitter.FindChild("Position From");
        sprite = gameObject.GetComponent<UISprite>();
        sprite.alpha = 0;

        customerMovement = gameObject.GetComponent<CustomerMovement>();
        customerAnimation = gameObject.GetComponent<CustomerAnimation>();
        customerAnimation.customer = customer;
        customerMovement.customer = customer;

        // Only the first controller to start while isCustomerAtGameStart is set handles the
        // game-start customer. Clearing the flag stops the other controller from doing the same.
        if(!GameController.GlobalCustomerData.isCustomerAtGameStart)
        { return; }

        GameController.GlobalCustomerData.isCustomerAtGameStart = false;
        waitBeforeLeaveTimer = 0;
        // The coroutine is invoked directly, not through StartCoroutine, so none of it runs here.
        // The state is set to leaving, and the leave schedules the next arrival.
        StartWalking(1f);
        GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.leaving;
    }

    void Update()
    {
        // The state handlers are re-entered every frame, so each relies on its own running flags
        // to start an animation only once.
        UpdateStateMachine(Time.fixedDeltaTime);
    }

    /// <summary>
    /// Marks the slot nonactive and hides the sprite at once, then refreshes offers for this
    /// customer. After the delay it shows the sprite at the spawn point, turns on the offer flag,
    /// picks the sprite from the current character index and sets walking so Update starts the
    /// walk.
    /// </summary>
    IEnumerator StartWalking(float waitForSeconds)
    {
        if(customer == GameController.GlobalCustomerData.Customer.CustomerA)
        { GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.nonactive; }
        else
        { GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.nonactive; }

        GameController.ReadForUsbaleOffersNew(customer);
        
        sprite.alpha = 0;

        yield return new WaitForSeconds(waitForSeconds);
        sprite.alpha = 1;

        // The current z is added onto the spawn point's position rather than replacing it.
        transform.position = positionFrom.transform.position + new Vector3(0, 0, transform.position.z);

        if(customer == GameController.GlobalCustomerData.Customer.CustomerA)
        {
            GameController.GlobalCustomerData.offerActiveA = true;
            // The sprite name is built from the spriteImages entry: an entry E gives
            // "customer_E_mini_1".
            sprite.spriteName = "customer_"
                + GameController.GlobalCustomerData.spriteImages[GameController.GlobalCustomerData.currentCharA] + "_mini_1";
            GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.walking;
        }
        else {
            GameController.GlobalCustomerData.offerActiveB = true;
            sprite.spriteName = "customer_"
                + GameController.GlobalCustomerData.spriteImages[GameController.GlobalCustomerData.currentCharB] + "_mini_1";
            GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.walking;
        }
    }

    public void OnClick() {
        // During the tutorial the popup opens only through the tutorial controller, which receives
        // OpenCustomerPopup as its callback. If no tutorial controller is found, nothing opens.
        if (TutorialController.isTutorialActive)
        {
            TutorialController tutorialController = TutorialController.GetTutorialController();
            if (tutorialController != null)
            {
                tutorialController.onCustomerPopup = OpenCustomerPopup;
                tutorialController.ShowCustomerPopup();
            }
        }
        else
        {
            OpenCustomerPopup();
        }
    }

    public void OpenCustomerPopup()
    {
        // Records this customer as the selected one before asking GameController to open the
        // current customer offer.
        GameController.GlobalCustomerData.selectedCustomer = customer;
        GameController.OpenCurrentCustomerOffer();
    }

    /// <summary>
    /// Called every frame in the leaving state. Once past waitBeforeLeaveFramesDuration it asks
    /// CustomerMovement to leave on every later frame, and the movement's running flag keeps the
    /// leave clip from restarting.
    /// </summary>
    void LeaveCustomer(float deltaTime) {
        waitBeforeLeaveTimer++;
        if (waitBeforeLeaveTimer > waitBeforeLeaveFramesDuration) {
            customerMovement.LeaveCustomerViaItween();
            customerAnimation.PlayWalkingAnimation(true);
        }
    }

    /// <summary>
    /// CustomerMovement calls this when the walk finishes, to stop the walk animation.
    /// </summary>
    public void WalkAnimationDone() {
        customerAnimation.PlayWalkingAnimation(false);
    }

    /// <summary>
    /// Parks this customer's slot, so the state machine does nothing for it until StartWalking runs
    /// again.
    /// </summary>
    void NonActive() {
        if (customer == GameController.GlobalCustomerData.Customer.CustomerA)
        { GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.nonactive; }
        else
        { GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.nonactive; }
    }

    /// <summary>
    /// Decides from the shared count who comes back after a leave. With two active, the count drops
    /// to one and this customer parks. A count of -1 resets to 1 with no restart. With one active
    /// and isOnce clear, this customer records its name, sets isOnce and schedules its return.
    /// Otherwise, only the customer matching lastCustomerName reschedules, so the lone remaining
    /// customer keeps cycling.
    /// </summary>
    public void LeaveAnimationDone() {
        sprite.alpha = 1;
        if (GameController.GlobalCustomerData.customersActiveCount > 1) {
            
            GameController.GlobalCustomerData.isOnce = false;
            GameController.GlobalCustomerData.customersActiveCount--;
            NonActive();
        }
        else if (GameController.GlobalCustomerData.customersActiveCount == -1) {
            GameController.GlobalCustomerData.customersActiveCount = 1;
        }
        else if (GameController.GlobalCustomerData.customersActiveCount == 1 && !GameController.GlobalCustomerData.isOnce)
        {
            GameController.GlobalCustomerData.isOnce = true;
            GameController.GlobalCustomerData.lastCustomerName = name;
            GameController.GlobalCustomerData.customersActiveCount = 1;
            customerAnimation.PlayWalkingAnimation(false);
            // StartCoroutine runs StartWalking up to its first yield straight away. The slot
            // therefore turns nonactive within this call, and the leaving handler stops calling
            // back.
            StartCoroutine(StartWalking(UnityEngine.Random.Range(customerMinDelay, customerMaxDelay)));
        }
        else if (GameController.GlobalCustomerData.lastCustomerName.Equals(name))
        {
            customerAnimation.PlayWalkingAnimation(false);
            StartCoroutine(StartWalking(UnityEngine.Random.Range(customerMinDelay, customerMaxDelay)));
        }
    }

    void UpdateStateMachine(float deltaTime)
    {
        // The A and B branches are identical apart from the state slot read and the iTween name
        // passed to the idle helpers.
        if (customer == GameController.GlobalCustomerData.Customer.CustomerA)
        {
            switch (GameController.GlobalCustomerData.customerStateA)
            {
                case GameController.GlobalCustomerData.CustomerState.walking:
                    RemoveIdleAnimation("CustomerA");
                    customerAnimation.PlayWalkingAnimation(true);
                    // Entered every frame while walking. CustomerMovement starts the walk only
                    // once and switches the slot to waiting when it is done.
                    customerMovement.WalkCustomerViaItween();
                    break;
                case GameController.GlobalCustomerData.CustomerState.leaving:
                    RemoveIdleAnimation("CustomerA");
                    LeaveCustomer(deltaTime);
                    break;
                case GameController.GlobalCustomerData.CustomerState.waiting:
                    AddIdleAnimation("CustomerA");
                    // Resetting the counter while waiting means a later leave waits the full frame
                    // count again.
                    waitBeforeLeaveTimer = 0;
                    // Caps arrivals at two: a waiting customer with one active raises the count to
                    // 2 and starts the other controller after a random delay. The tutorial
                    // suppresses this.
                    if (GameController.GlobalCustomerData.customersActiveCount < 2 && !TutorialController.isTutorialActive)
                    {
                        GameController.GlobalCustomerData.customersActiveCount++;
                        ShowSecondCustomer();
                    }
                    break;
                case GameController.GlobalCustomerData.CustomerState.nonactive:
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (GameController.GlobalCustomerData.customerStateB)
            {
                case GameController.GlobalCustomerData.CustomerState.walking:
                    RemoveIdleAnimation("CustomerB");
                    customerAnimation.PlayWalkingAnimation(true);
                    customerMovement.WalkCustomerViaItween();
                    break;
                case GameController.GlobalCustomerData.CustomerState.leaving:
                    RemoveIdleAnimation("CustomerB");
                    LeaveCustomer(deltaTime);
                    break;
                case GameController.GlobalCustomerData.CustomerState.waiting:
                    AddIdleAnimation("CustomerB");
                    waitBeforeLeaveTimer = 0;
                    if (GameController.GlobalCustomerData.customersActiveCount < 2 && !TutorialController.isTutorialActive)
                    {
                        GameController.GlobalCustomerData.customersActiveCount++;
                        ShowSecondCustomer();
                    }
                    break;
                case GameController.GlobalCustomerData.CustomerState.nonactive:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Clears isOnce so the next lone-customer leave can claim lastCustomerName. It then activates
    /// the other object and runs that object's StartWalking as a coroutine on this component.
    /// </summary>
    void ShowSecondCustomer()
    {
        GameController.GlobalCustomerData.isOnce = false;
        secondCustomer.gameObject.SetActive(true);
        StartCoroutine(secondCustomer.StartWalking(UnityEngine.Random.Range(customerMinDelay, customerMaxDelay)));
    }

    /// <summary>
    /// Runs every waiting frame. The ballon call has its own guard, and isIdleAnimationAdded makes
    /// the looping 4 degree ping-pong tilt (2 seconds each way) start only once.
    /// </summary>
    void AddIdleAnimation(string nameItween)
    {
        if(!TutorialController.isTutorialActive)
        {
            ShowCustomerBuyingItemBallon();
        }

        if (!isIdleAnimationAdded)
        {
            isIdleAnimationAdded = true;
            iTween.RotateTo(gameObject, iTween.Hash("z", 4f, "time", 2f, "name", nameItween, "easetype", "linear", "looptype", iTween.LoopType.pingPong));
            
        }
    }

    /// <summary>
    /// Hides the ballon. If the sway is on, it also zeroes the rotation and removes the iTween
    /// component immediately, so the rotation tween stops at once.
    /// </summary>
    void RemoveIdleAnimation(string nameItween)
    {
        CustomerBallonHide();
        if (isIdleAnimationAdded)
        {
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            isIdleAnimationAdded = false;
            DestroyImmediate(GetComponent<iTween>());
        }
    }

    /// <summary>
    /// The flag allows only one pending ballon coroutine. The ballon object is activated at once
    /// but shown after 5 to 9 whole seconds, because Random.Range with ints excludes the upper
    /// bound.
    /// </summary>
    void ShowCustomerBuyingItemBallon()
    {
        if(!isShowingCustomerBallon)
        {
            isShowingCustomerBallon = true;
            customerBallon.gameObject.SetActive(true);
            StartCoroutine(ShowBallonAfterInterval(Random.Range(5,10)));
        }
    }

    IEnumerator ShowBallonAfterInterval(float waitForSeconds)
    {
        yield return new WaitForSeconds(waitForSeconds);
        // Registers CustomerBallonHide as the ballon's hide callback before showing it, so hiding
        // also clears this controller's flag.
        customerBallon.onBallonHide = CustomerBallonHide;
        customerBallon.ShowCustomerBallon(customer);
    }

    /// <summary>
    /// Stops the ballon's coroutines, hides it, and clears the flag so a later waiting state can
    /// schedule a new ballon.
    /// </summary>
    public void CustomerBallonHide()
    {
        customerBallon.StopAllCoroutines();
        customerBallon.ballonSprite.alpha = 0;
        customerBallon.gameObject.SetActive(false);
        isShowingCustomerBallon = false;
    }
}
