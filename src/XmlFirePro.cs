/*
 * Keeps labelled XML text assets in parallel static lists and walks into the selected one through
 * a shared node list. SetAsset selects by case-insensitive label and resets the depth.
 * GetInNodeList first parses and collects elements by name, then descends on later calls.
 * TraceNodeList logs one entry of the current list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using _SysNs;

[AddComponentMenu ("")]
public class XmlFirePro : MonoBehaviour {

	public static List<TextAsset>	textAssetList	= new List<TextAsset>();
	public static List<string>		textAssetLabelList = new List<string>();
	public static int				currentlistIndex;
	public static XmlNodeList		currentXmlNodeList;
	public static int				nodeDepth;

	public static void Log (string logText) {
	
		Debug.Log ("<b><color=#800000ff>XmlFire Pro:</color></b> "+logText+"\n");
	}

	public static void AddTextAsset (string resourcePath, string label) {

		textAssetList.Add (Resources.Load (resourcePath) as TextAsset);
		textAssetLabelList.Add (label);
		Log ("Added Text Asset: '<i>"+label+" </i>'. Path: '<i>"+resourcePath+".xml </i>'. Pos: '<i>"+(textAssetLabelList.Count-1)+" </i>'.");
	}

	public static void SetAsset (string label) {
		// An unmatched label leaves index 0 selected and nodeDepth unchanged.
		currentlistIndex	= 0;
		string lowerLabel = label == null ? null : label.ToLower();
		for (int i=0; i<textAssetList.Count; i++) {
			if ( textAssetLabelList[i].ToLower() == lowerLabel ) {
				currentlistIndex = i;
				nodeDepth 		 = 0;
				Log("Set Text asset to '<i>"+label+" </i>' ID: '<i>"+i+" </i>'.");
				break;
			}
		}
	}

	public static void GetInNodeList (string nodeName) {
		if (nodeDepth	== 0) {
			XmlDocument xmlDoc	=	new XmlDocument ();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml (textAssetList[currentlistIndex].text);
			currentXmlNodeList = xmlDoc.GetElementsByTagName (nodeName);
		} else {
			// Each pass overwrites the list, so the result is the children of the last node, and
			// nodeName is not used at this depth.
			foreach (XmlNode xmlNode in currentXmlNodeList) {
				currentXmlNodeList	=	xmlNode.ChildNodes;
			}
		}
		nodeDepth++;
		Log("Current Node Depth: <i>'"+nodeDepth+" </i>' Node Name: '<i>"+nodeName+" </i>'."); 
	} 

	/// <summary>
	/// The index is 0-based, and an out-of-range index logs nothing.
	/// </summary>
	public static void TraceNodeList (int index) {
		int i=0;
		foreach (XmlNode xmlNode in currentXmlNodeList) {
			if (i == index) {
				Log("Tracing (index "+i+") "+"<i>"+xmlNode.InnerText+"</i>");
			}
			i++;
		}
	}
}
