/*
 * Turns a long press on a placed object into drag mode. OnPress records when the press began and
 * Update watches it. After 0.7 seconds held without dragging, AddDragListener attaches a
 * DragListener, disables grid touches and lets the screen move under the dragged sprite. Drag mode
 * ends either on release, where an invalid spot puts the object back, or on a later click that
 * hits none of the object, "FlipIcon" or "StoreIcon". Both paths remove the listener and turn
 * touches back on, while a short press without dragging only sets isOnClickFired.
 */
using UnityEngine;

public class ObjectDragController : MonoBehaviour
{

    private DragListener dragListener;
    private bool isPressed = false;
    private bool isFromDragging = false;
    public bool isMachine = false;
    private double time = 0;
    public delegate void OnDraggingCompleteObject();
    /// <summary>
    /// Set on a short release for other components to read, and cleared at each new press.
    /// </summary>
    [HideInInspector] public bool isOnClickFired = false;
    public OnDraggingCompleteObject onDraggingCompleteObject;

    public DragListener GetDragListener()
    {
        return dragListener;
    }

    void DisableDragIfClickOutside()
    {
        // Checks every collider under the pointer, not just the nearest, so a hit on the object
        // counts even when something else lies in front of it.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit[] rchs = Physics.RaycastAll(ray);
        bool isFound = false;
        foreach (RaycastHit rch in rchs)
        {

            if (rch.collider.name.Equals(this.name) || rch.collider.name.Equals("FlipIcon") || rch.collider.name.Equals("StoreIcon"))
            {
                isFound = true;
                break;
            }
        }
        if (!isFound)
        {
            RemoveLongPressListener();
        }
    }

    void Update()
    {
        if (isPressed)
        {
            double currentTime = Time.time;
            double diffTime = currentTime - time;
            // For example, a press at 10.0 seen by an Update at 10.75 gives 0.75 > 0.7. With no
            // drag so far, drag mode starts once, because isPressed is cleared.
            if (diffTime > 0.7f && !isFromDragging)
            {
                isPressed = false;
                AddDragListener();
            }
        }

        if (dragListener && dragListener.canDrag && Input.GetMouseButtonDown(0))
        {
            DisableDragIfClickOutside();
        }
    }

    void AddDragListener()
    {
        // Dragging is not possible while visiting a friend.
        if (GameController.GetGameDataController().IsOnFriend)
            return;
        isPressed = false;
        if (dragListener == null)
        {
            GameController.GridMovement.DisableTouches();
            dragListener = gameObject.AddComponent<DragListener>();

            // When the drag completes, SaveData forwards to onDraggingCompleteObject, which must
            // be assigned, and removes the ScreenMovement added below.
            dragListener.onDraggingComplete = new DragListener.OnDraggingComplete(SaveData);
            if (isMachine)
            {
                dragListener.isFromMachine = true;
            }
            GameObject dragableSpriteObj = GameObject.Find("Sprite Dragable");
            if (dragableSpriteObj != null)
                dragableSpriteObj.AddComponent<ScreenMovement>();
        }
    }

    void SaveData()
    {
        onDraggingCompleteObject();
        GameObject dragableSpriteObj = GameObject.Find("Sprite Dragable");
        if (dragableSpriteObj != null)
            Destroy(dragableSpriteObj.GetComponent<ScreenMovement>());
    }

    void RemoveLongPressListener()
    {
        GameController.GridMovement.EnableTouches();
        Destroy(gameObject.GetComponent<DragListener>());
        // Clearing the field lets AddDragListener create a fresh listener on the next long press.
        dragListener = null;

    }

    void OnPress(bool val)
    {
        if (val)
        {
            isOnClickFired = false;
            isPressed = true;
            time = Time.time;
            isFromDragging = false;
        }
        else
        {
            // A release before the long-press time, and without any drag, counts as a click and
            // ends here.
            if (isPressed)
            {
                isPressed = false;
                if (!isFromDragging)
                {
                    isOnClickFired = true;
                    return;
                }
            }

            if (dragListener != null && dragListener.isFromDragging)
            {
                // An invalid drop shows "Cannot Place Here" and restores the position the object
                // had when it was selected.
                if (!dragListener.isValidPosition)
                {
                    GameController.DisplayOnScreenMessage(Localization.Get("Cannot Place Here"), transform.position.x, transform.position.y);
                    transform.localPosition = dragListener.positionAtSelection;
                }
                RemoveLongPressListener();
            }
            if (isPressed)
            {
                isPressed = false;
                double currentTime = Time.time;
                double diffTime = currentTime - time;
                if (diffTime > 0.7f && !isFromDragging)
                {
                    Debug.Log("takelongpressaction");
                    AddDragListener();
                }
                else
                {
                    isOnClickFired = true;
                   
                }
                diffTime = 0;
                time = 0;
            }

        }
    }

    /// <summary>
    /// Any drag during a press keeps it from turning into a long press or a click.
    /// </summary>
    void OnDrag()
    {
        isFromDragging = true;
    }
}
