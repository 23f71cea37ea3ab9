/*
 * On click, closes the linked panel and flips the show flag of the Console found on MainContollers
 * at Start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class ConsoleToggleNgui : MonoBehaviour
{
    private Console console;
    public CloseAndScaleButton closeAndScale;

    void Start()
    {
        console = GameObject.Find("MainContollers").GetComponent<Console>();
    }

    void OnClick()
    {
        closeAndScale.Close();
        console.show = !console.show;     
    }    
}
