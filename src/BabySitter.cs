/*
 * Static helpers that search, count or deactivate the direct children of a GameObject, matching
 * names ignoring case. An empty child name matches every child. Overloads without a GameObject
 * argument use the static target, which SetTarget or SetTargetParent must set first.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public static class BabySitter
{
	public static GameObject target;
	
	public static void SetTarget( GameObject newTarget ) {
		target = newTarget;
	}
	
	/// <summary>
	/// Targets the parent of newTarget, so newTarget must not be a root object.
	/// </summary>
	public static void SetTargetParent( GameObject newTarget ) {
		target = newTarget.transform.parent.gameObject ;
	}

    public static GameObject FindChild( )  {
		return FindChild( target, "" );
	}
	
    public static GameObject FindChild( GameObject newTarget )  {
		return FindChild( newTarget, "" );
	}
	
    public static GameObject FindChild( string childname ) {
		return FindChild( target, childname );
	}
	
    /// <summary>
    /// Walks only direct children, in transform order, and returns the first match; with an empty
    /// name that is simply the first child. It logs and returns null when the target has no
    /// children or no match.
    /// </summary>
    public static GameObject FindChild( GameObject newTarget, string childname ) {
		foreach (Transform child in newTarget.transform) {
			if( childname.Length > 0 ) {
				if(child.gameObject.name.ToLower() == childname.ToLower()){
					_SysNs._Sys.Info( "<b>BabySitter</b>:\n  1 Result for '<i>" + childname + "</i> ' in '<i>" + newTarget.name + "</i> '.\n" );
					return child.gameObject;
				}
			} else {
					_SysNs._Sys.Info( "<b>BabySitter</b>:\n  1 Result for '<i>" + childname + "</i> ' in '<i>" + newTarget.name + "</i> '.\n" );
					return child.gameObject;
			}
		}
		_SysNs._Sys.Info( "<b>BabySitter</b>:\n  0 Results for '<i>" + childname + "</i> ' in '<i>" + newTarget.name + "</i> '.\n" );
		return null;
	}

    public static ArrayList FindChildren( )  {
		return FindChildren( target, "" );
	}
	
    public static ArrayList FindChildren( GameObject newTarget )  {
		return FindChildren( newTarget, "" );
	}
	
    public static ArrayList FindChildren( string childname ) {
		return FindChildren( target, childname );
	}
		
    /// <summary>
    /// Collects Transform components, not GameObjects, for every match. For example, children
    /// "Tree", "tree" and "Rock" with childname "TREE" give a list of two Transforms.
    /// </summary>
    public static ArrayList FindChildren( GameObject newTarget, string childname )
    {
		ArrayList list = new ArrayList();
		foreach (Transform child in newTarget.transform) {
			if( childname.Length > 0 ) {
				if(child.gameObject.name.ToLower() == childname.ToLower()){
					list.Add(child);	
				}
			} else {
				list.Add(child);
			}
		}		
        Debug.Log("<b>BabySitter</b>:\n  " + list.Count + " Results for '<i>" + childname + "</i> ' in '<i>" + newTarget.name + "</i> '.\n");
		return list;
	}
	
    public static int CountChildren( )  {
		return CountChildren( target, "" );
	}
	
    public static int CountChildren( GameObject newTarget )  {
		return CountChildren( newTarget, "" );
	}

    public static int CountChildren( string childname ) {
		return CountChildren( target, childname );
	}
	
    /// <summary>
    /// Matches the same way as FindChildren but only counts, so an empty name returns the number of
    /// direct children.
    /// </summary>
    public static int CountChildren( GameObject newTarget, string childname ) {
		
		int counter = 0;
		foreach (Transform child in newTarget.transform) {
			if( childname.Length > 0 ) {
				if(child.gameObject.name.ToLower() == childname.ToLower()){
					counter++;
				}
			} else {
				counter++;
			}
			
		}		
		return counter;
	}
	
    public static void DeActivateChildren( GameObject newTarget )  {
		DeActivateChildren( newTarget, "" );
	}
	
    /// <summary>
    /// Deactivates every matching direct child. Grandchildren are left alone, and nothing is
    /// reactivated.
    /// </summary>
    public static void DeActivateChildren( GameObject newTarget, string childname ) {
		foreach (Transform child in newTarget.transform) {
			if( childname.Length > 0 ) {
				if(child.gameObject.name.ToLower() == childname.ToLower()){
					child.gameObject.SetActive( false );
				}
			} else {
					child.gameObject.SetActive( false );
			}
		}		
	}
}
