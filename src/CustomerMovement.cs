/*
 * Moves one customer between spawn, counter stop point and exit by playing named Animation clips,
 * then reports completion to CustomerController. The controller's state machine calls
 * WalkCustomerViaItween and LeaveCustomerViaItween every frame. Each picks a facing from which
 * side of its target the customer is on, starts the clip once under a running flag, and signals
 * the end once both direction flags are false. The walk ends through a fixed 5-second Invoke; the
 * leave ends when CustomerLeaveDone clears its flags.
 */
using UnityEngine;

public class CustomerMovement : MonoBehaviour
{

    [HideInInspector]
    public GameController.GlobalCustomerData.Customer customer;

    [HideInInspector]
    public GameObject positionStop;
    [HideInInspector]
    public GameObject positionTo;


    public CustomerController customerController;


    bool isItweenWalkRunning;
    bool verticalWalking;

    bool isItweenLeavingRunning;
    bool verticalLeaving;

    public float walkingSpeed = 0.01f;
    public float margin = 0.1f;

    string anim = "CustomerAComing";
    bool horizontalWalking = true;
    bool horizontalLeaving = true;

    /// <summary>
    /// The customer slot read here fixes the stop point and walk clip for the life of this
    /// component, so it has to be assigned before Start.
    /// </summary>
    void Start()
    {
        BabySitter.SetTargetParent(gameObject);
        
        if(customer == GameController.GlobalCustomerData.Customer.CustomerA)
        {
            positionStop = BabySitter.FindChild("Position StopA");
            anim = "CustomerAComing";
        }
        else{
            positionStop = BabySitter.FindChild("Position StopB");
            anim = "CustomerBComing";
        }
        positionTo = BabySitter.FindChild("Position To");   
    }

    /// <summary>
    /// Runs 5 seconds after the walk clip starts. Clearing horizontalWalking lets the next
    /// per-frame call report arrival.
    /// </summary>
    void CustomerWalkDone()
    {
        isItweenWalkRunning = false;
        horizontalWalking = false;
    }

    /// <summary>
    /// Removes any leftover iTween, which also clears both running flags, before playing the walk
    /// clip.
    /// </summary>
    public void AddItweenForWalk()
    {
        CheckAndDeleteAlreadyAddedItween();
        GetComponent<Animation>().Play(anim);
        Invoke("CustomerWalkDone", 5f);
    }

    /// <summary>
    /// Use this method to walk customer to the front counter
    /// </summary>
    public void WalkCustomerViaItween()
    {
        // margin makes a dead zone. With margin 0.1 and the stop at x = 2, a customer at x = 1.85
        // gets scale x -1 and starts walking, while one at x = 2.05 starts nothing.
        if (gameObject.transform.position.x < positionStop.transform.position.x - margin)
        {
            if (!isItweenWalkRunning)
            {
                gameObject.transform.localScale = new Vector3(-1, 1,1);
                AddItweenForWalk();
                isItweenWalkRunning = true;
                horizontalWalking = true;
            }
        }
        else if (gameObject.transform.position.x > positionStop.transform.position.x + margin)
        {
            if (!isItweenWalkRunning)
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                AddItweenForWalk();
                horizontalWalking = true;
                isItweenWalkRunning = true;
            }
        }

        // horizontalWalking starts true and only CustomerWalkDone clears it, and verticalWalking
        // stays false in this code. This block therefore runs once the 5-second Invoke has fired;
        // it notifies the controller and sets the slot to waiting.
        if (!horizontalWalking && !verticalWalking) {
            WalkAnimatonDone();
            if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
                GameController.GlobalCustomerData.customerStateA = GameController.GlobalCustomerData.CustomerState.waiting;
            }
            else {
                GameController.GlobalCustomerData.customerStateB = GameController.GlobalCustomerData.CustomerState.waiting;
            }
        }
    }

   /// <summary>
   /// Clears the leave flags. With both false, the next per-frame LeaveCustomerViaItween call
   /// reports the leave as done.
   /// </summary>
   void CustomerLeaveDone()
    {
        isItweenLeavingRunning = false;
        horizontalLeaving = false;
    }

    /// <summary>
    /// Destroys the component immediately and resets both running flags, so the next walk or leave
    /// can start its clip again.
    /// </summary>
    void CheckAndDeleteAlreadyAddedItween()
    {
        iTween itween = GetComponent<iTween>();
        if (itween != null)
        {
            isItweenWalkRunning = false;
            isItweenLeavingRunning = false;
            DestroyImmediate(itween);
        }
    }

    void AddItweenForLeave()
    {
        if (customer == GameController.GlobalCustomerData.Customer.CustomerA) {
            GetComponent<Animation>().Play("CustomerALeaving");
        }
        else {
            GetComponent<Animation>().Play("CustomerBLeaving");
        }
    }


    /// <summary>
    /// Uses the same dead-zone test as the walk, against positionTo. The leave clip is chosen by
    /// customer slot, and only the facing depends on direction.
    /// </summary>
    public void LeaveCustomerViaItween()
    {
        if (gameObject.transform.position.x < positionTo.transform.position.x - margin)
        {
            if (!isItweenLeavingRunning)
            {
                gameObject.transform.localScale = new Vector3(-1, 1, 1);
                AddItweenForLeave();
                isItweenLeavingRunning = true;
                horizontalLeaving = true;
            }
        }
        else if (gameObject.transform.position.x > positionTo.transform.position.x + margin)
        {
            if (!isItweenLeavingRunning)
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                AddItweenForLeave();
                isItweenLeavingRunning = true;
                horizontalLeaving = true;
            }
        }

        // horizontalLeaving starts true, so this fires only after CustomerLeaveDone has run. From
        // then on it fires on every call until the controller changes state.
        if (!horizontalLeaving && !verticalLeaving) {
            LeaveAnimationDone();
        }
    }


    /// <summary>
    /// Clears both sprite-set flags on GameController, whichever customer arrived.
    /// </summary>
    void WalkAnimatonDone() {
        GameController.isCusASpriteSet = false;
        GameController.isCusBSpriteSet = false;
        customerController.WalkAnimationDone();   
    }

    void LeaveAnimationDone() {
        GameController.isCusASpriteSet = false;
        GameController.isCusBSpriteSet = false;
        customerController.LeaveAnimationDone();        
    }

}
