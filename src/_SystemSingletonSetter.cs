/*
 * Copies inspector settings into the static _Sys and VersionManager state on the first Awake only,
 * and adds the on-screen log window when developer GUI is on.
 */
using UnityEngine;
using _SysNs;

public class _SystemSingletonSetter : MonoBehaviour
{
    
    // Vars accessible from inspector
    public GUISkin DebugGUISkin;
    public bool IsDeveloperGUI;
	
	public bool IsLIVEBuild = false;


    public string VersionMarker = "Undefined";


    private void Awake()
    {
        // Later instances skip the copy, so the first instance's settings stay in effect.
        if (_Sys.IsSystemSingletoneInitialized == false)
        {
            SaveToStatic();
        }

        // Checks the static flag, so the window follows the settings already stored rather than
        // this instance's field.
        if (_Sys.IsDeveloperGUI)
        {
            NGUITools.AddMissingComponent<_LOG_Window>(this.gameObject);
        }
	 
        
        if (Application.isEditor == true)
            Debug.Log("======  Achtung! Attempt to run at desktop the code which has build settings for mobile! ==========\n === Crashes guaranteed ====");

    }

    public void SaveToStatic()
    {
        VersionManager.SetVersionMarker(VersionMarker);

        _Sys.DebugGUISkin = DebugGUISkin;
        _Sys.IsDeveloperGUI = IsDeveloperGUI;
		
        if (IsDeveloperGUI)
        {
            GameController.debugMode = true;
        }

        _Sys.SetSystemSingletoneInitialized();
    }



}
