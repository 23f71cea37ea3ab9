/*
 * Shows a context menu over a tree, with buttons that depend on its harvest stage, and hides the
 * buttons when the object named "Camera GameField" moves. ShowHarvestMenu resets the buttons,
 * records that object's local position, places the menu and tweens it upward; Update compares
 * against the record each frame. Dragging the harvest button switches TreePlacing into
 * harvest-drag mode once per showing. The help and remove buttons act on the tree stored for
 * stages Forth and Sixth.
 */
using MiniJSON;
using System.Collections;
using UnityEngine;

public class TreeHarvestMenuHandler : MonoBehaviour
{
    #region Member Variables
    GameObject draggablePanel = null;
    private bool performanceCheckWhileDragging = false;

    private Vector3 draggablePanelPositionOnHarvestMenuOpen;
    private bool isHarvestMenuShown = false;

    [SerializeField] private GameObject harvMenu;
    private TreeController treeController;
    [SerializeField] private GameObject helpObject;
    [SerializeField] private GameObject harvestObject;
    [SerializeField] private GameObject removeObject;
    #endregion

    #region Overrided Methods
    void Start()
    {
        // Found by name; if no object has this name, Update skips the camera check.
        draggablePanel = GameObject.Find("Camera GameField"); 
    }
    private void SetIsMenuShown(bool val)
    {
        isHarvestMenuShown = val;
    }

    private void SetDraggablePanelPositionOnHarvestMenuOpen()
    {
        draggablePanelPositionOnHarvestMenuOpen = draggablePanel.transform.localPosition;
    }
    void Update()
    {
        // Any change of the camera's local position since the menu opened, such as panning the
        // field, hides the buttons.
        if (isHarvestMenuShown && draggablePanel && draggablePanel.transform.localPosition != draggablePanelPositionOnHarvestMenuOpen)
        {
            HideHarvestMenu();
        }
    }
    #endregion

    #region Private Methods
    private void ShowMenuAnimation()
    {
        // Resetting here lets OnDrag run its setup again for the new showing.
        performanceCheckWhileDragging = false;
        Hashtable scale = new Hashtable();
        Vector3 vec = new Vector3(harvMenu.transform.localPosition.x, harvMenu.transform.localPosition.y + 145f, harvMenu.transform.localPosition.z);

        scale.Add("position", vec);
        scale.Add("islocal", true);
        scale.Add("time", 0.35f);
        scale.Add("easetype", iTween.EaseType.easeOutBack);
        // Moves the menu 145 local units up over 0.35 s with an overshooting ease, starting from
        // the position just assigned in ShowHarvestMenu.
        LeanTween.moveLocal(harvMenu, vec, 0.35f).setEase(LeanTweenType.easeOutBack);
    }

    private void HideHarvestMenu()
    {
        if (harvMenu != null)
        {
			// Only the sprite and collider are turned off, so the harvest object stays active and
			// DisplayHarvestMenu can turn them back on.
			harvestObject.GetComponent<UISprite> ().enabled = false;
			harvestObject.GetComponent<BoxCollider> ().enabled = false;
        }
        removeObject.SetActive(false);
        helpObject.SetActive(false);
    }

    private void DisplayHarvestMenu()
    {
        if (harvMenu != null)
        {
            harvestObject.GetComponent<UISprite>().enabled = true;
            harvestObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
    #endregion

    #region Public Methods
    public void ShowHarvestMenu(Vector3 pos, GFConstants.TreeHarvestStages treeStages, TreeController treeControler)
    {
        // Starts from a clean state so buttons from a previous stage do not stay visible.
        HideHarvestMenu();
        helpObject.SetActive(false);
        removeObject.SetActive(false);
        if (harvMenu != null)
        {
            SetIsMenuShown(true);
            SetDraggablePanelPositionOnHarvestMenuOpen();
            harvMenu.transform.position = pos;
            ShowMenuAnimation();
            switch (treeStages)
            {
                case GFConstants.TreeHarvestStages.First:
                    DisplayHarvestMenu();
                    break;
                case GFConstants.TreeHarvestStages.Second:
                    DisplayHarvestMenu();
                    break;
                case GFConstants.TreeHarvestStages.Third:
                    DisplayHarvestMenu();
                    break;
                // Only Forth and Sixth store the tree controller, and only they show help or
                // remove, so the click handlers below act on the tree whose menu showed those
                // buttons.
                case GFConstants.TreeHarvestStages.Forth:
                    treeController = treeControler;
                    // Help is offered only while the tree has not already been put on help.
                    if (!treeControler.IsPutOnHelp())
                    {
                        helpObject.SetActive(true);
                    }
                    removeObject.SetActive(true);
                    break;
                case GFConstants.TreeHarvestStages.Fifth:
                    DisplayHarvestMenu();
                    break;
                case GFConstants.TreeHarvestStages.Sixth:
                    treeController = treeControler;
                    removeObject.SetActive(true);
                    break;
            }

        }
    }
    #endregion

    #region Event Handler Methods
    private void OnPress(bool val)
    {
        if (val)
        {
            // Grid touches are blocked while the button is held, so the press is not also handled
            // as grid input.
            GameController.GridMovement.DisableTouches();
        }
        else
        {
            GameController.SetDraggableTreeHarvestSprite(false);
            GameController.GridMovement.EnableTouches();
        }
    }

    private void OnDrag()
    {
        // Runs the drag setup only on the first drag event; later events skip it until the menu is
        // shown again.
        if (!performanceCheckWhileDragging)
        {
            performanceCheckWhileDragging = true;
            TreePlacing.Current.isHarvesting = true;
            TreePlacing.Current.dragging = true;
            GameController.SetDraggableTreeHarvestSprite(true);
            HideHarvestMenu();
        }
    }

    public void HelpButtonOnClick()
    {
        treeController.PutTreeOnHelp();
        HideHarvestMenu();
        // Cleared after use; the next Forth or Sixth stage menu stores a new tree.
        treeController = null;
    }

    public void RemoveButtonOnClick()
    {
        treeController.RemoveTree();
        HideHarvestMenu();
        treeController = null;
    }
    #endregion
}
