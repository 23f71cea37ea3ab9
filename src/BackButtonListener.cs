/*
 * Handles the Escape key for stacked close-and-scale UI panels. Buttons register and unregister
 * themselves through Add and Remove, and Escape closes the most recently added one. With none
 * open, it shows the game quit popup. Start also publishes the static Instance, so Add before
 * Start would hit a null list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackButtonListener : MonoBehaviour
{
    public static BackButtonListener Instance;
    private List<CloseAndScaleButton> closeAndScaleButtonList;

    private void Start()
    {
        Instance = this;
        closeAndScaleButtonList = new List<CloseAndScaleButton>();
        Singleton<SCGameStateHandler>.Instance.postGameState(true);
    }

    public void Add(CloseAndScaleButton casb)
    {
        closeAndScaleButtonList.Add(casb);
    }

    public void Remove(CloseAndScaleButton casb)
    {
        closeAndScaleButtonList.Remove(casb);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GameController.IsBackButtonEnable)
        {
            // The list works as a stack: the last entry added is the topmost panel, so only that
            // one closes per key press.
            int count = closeAndScaleButtonList.Count;
            if (count > 0)
            {
                closeAndScaleButtonList[count - 1].Close();
            }
            else
            {
                GFUtil.ShowGameQuitPopup();
            }
        }
    }

    public void RemoveAllUI()
    {
        foreach (CloseAndScaleButton casb in closeAndScaleButtonList)
        {
            casb.Close();
        }
    }
}
