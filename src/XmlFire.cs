/*
 * Parses XML from a Resources text asset into one shared static XmlDocument and reads values from
 * elements that sit directly under a repeated "nest" tag. SetTextAsset loads and parses at once,
 * and SetXmlNestTag picks the tag that every lookup and count searches for. Lookups therefore
 * depend on both steps having run first. A row number is a 1-based count of matching elements
 * across all nest tags in document order, not the index of a nest tag. doDebug switches the
 * diagnostic logging on.
 */
using UnityEngine;
using System.Xml;
using _SysNs;

[AddComponentMenu ("")]
public class XmlFire {
	[System.NonSerialized]
	public static TextAsset 	textAsset;
	[System.NonSerialized]
	public static XmlDocument 	xmlDoc;
	[System.NonSerialized]
	public static string 		xmlNestTag;
	[System.NonSerialized]
	public static bool 			doDebug = false;
	public static string url = null;

	public static void SetDebug(bool newDoDebug) {
			doDebug = newDoDebug;
	}

	public static void SetUrl (string newUrl) {
		url = newUrl;
		if(doDebug) { _Sys.Info("<b>Ixvara Toolbox: XmlFire:</b>\n  New base url set\n"); }
		LoadFromUrl ();
	}

	/// <summary>
	/// The path is relative to a Resources folder and has no extension. If it resolves to nothing,
	/// LoadFromAsset logs an error and any earlier xmlDoc stays loaded.
	/// </summary>
	public static void SetTextAsset (string path) {
		textAsset = Resources.Load (path) as TextAsset;
		if (doDebug) { _Sys.Info ("<b>Ixvara Toolbox: XmlFire:</b>\n New text asset set to '<i>" + path + "'</i>."); }
		LoadFromAsset ();
	}

	public static void SetXmlNestTag (string newXmlNestTag) {
		xmlNestTag = newXmlNestTag;
		if (doDebug) { _Sys.Info ("<b>Ixvara Toolbox: XmlFire:</b>\n New nest tag set to '<i>" + newXmlNestTag + "</i>'."); }
	}

	public static void LoadFromUrl () {
		if (doDebug) { Debug.Log("<b>Ixvara Toolbox: XmlFire:</b>\n: Xml data loaded from url\n"); }
	}

	public static void LoadFromAsset () {
		if (textAsset == null) {
			Debug.LogError ("<b>Ixvara Toolbox: XmlFire:</b>\n No / Not existing Text Asset set! Can't load Xml.");
		} else {	
			xmlDoc = new XmlDocument();
			// With no resolver, the parser does not fetch external resources such as DTDs that the
			// text refers to.
			xmlDoc.XmlResolver = null;
			// LoadXml throws XmlException on malformed text, and in that case the success log is
			// skipped.
			xmlDoc.LoadXml (textAsset.text);
			if (doDebug) { _Sys.Info ("<b>Ixvara Toolbox: XmlFire:</b>\n Xml data loaded succesfull from asset."); }
		}
	}

	public static string GetNestElement (string elementName) {
		return GetNestElement (1, elementName);
	}

	/// <summary>
	/// Matches are counted over the direct children of every nest tag, in order. For example, with
	/// two nest tags that each hold one &lt;name&gt;, row 1 gives the first name, row 2 the second,
	/// and row 3 logs and returns null. A row of 0 or less never matches.
	/// </summary>
	public static string GetNestElement (int nestRow, string elementName) {
		int 			currentRow	=	1;
		XmlNodeList 	xmlDocumentChildren = xmlDoc.GetElementsByTagName (xmlNestTag);

		foreach(XmlNode XmlDocumentChildrenNodes in xmlDocumentChildren) {
			XmlNodeList XmlDocumentChildrenNodesChildNodes = XmlDocumentChildrenNodes.ChildNodes;
			
			foreach(XmlNode XmlDocumentChildrenNodesChildNodesElements in XmlDocumentChildrenNodesChildNodes) {
				
				if (XmlDocumentChildrenNodesChildNodesElements.Name ==elementName) {
					if (currentRow == nestRow) {
						return XmlDocumentChildrenNodesChildNodesElements.InnerText;
					} else {
						currentRow++;
					}
				}
			}
		}
		if(doDebug) { Debug.Log("<b>Ixvara Toolbox: XmlFire:</b>\n GetNestElement, nestRow= " + nestRow + " elementName ='" + elementName + "' Out of bounds."); }
		return null;
	}

	public static int GetNestElementToInt (string elementName) {
		return GetNestElementToInt (1, elementName);
	}

	/// <summary>
	/// This follows the same walk as GetNestElement. int.Parse throws FormatException on
	/// non-numeric text. When nothing is found it returns 0, which cannot be told apart from a
	/// stored 0.
	/// </summary>
	public static int GetNestElementToInt (int nestRow, string elementName) {
		int 			currentRow	=	1;
		XmlNodeList 	xmlDocumentChildren = xmlDoc.GetElementsByTagName (xmlNestTag);

		foreach(XmlNode XmlDocumentChildrenNodes in xmlDocumentChildren) {
			XmlNodeList XmlDocumentChildrenNodesChildNodes = XmlDocumentChildrenNodes.ChildNodes;
			
			foreach(XmlNode XmlDocumentChildrenNodesChildNodesElements in XmlDocumentChildrenNodesChildNodes) {
				
				if (XmlDocumentChildrenNodesChildNodesElements.Name ==elementName) {
					if (currentRow == nestRow) {
						return int.Parse (XmlDocumentChildrenNodesChildNodesElements.InnerText);
					} else {
						currentRow++;
					}
				}
			}
		}
		if(doDebug) { Debug.Log("<b>Ixvara Toolbox: XmlFire:</b>\n  GetNestElementToInt nestRow = "+nestRow+" elementName="+elementName+" Nest Element Out of bounds."); }
		return 0;
	}

	public static int CountXmlNestTags () {
		// A null or empty tag logs an error and returns 0, so no document search is made.
		if (xmlNestTag == null || xmlNestTag == string.Empty) {
			Debug.LogError ("XmlFire: No Nest tag set! Can't count.\n");	
		} else {
			XmlNodeList xmlNestTagList = xmlDoc.GetElementsByTagName (xmlNestTag);
			return xmlNestTagList.Count;
		}
		return 0;
	}

	/// <summary>
	/// nestRow picks a nest tag by 1-based position, and a row out of range returns 0. The count
	/// covers all child nodes, including text and comment nodes, so it can exceed the number of
	/// child elements.
	/// </summary>
	public static int CountElementsInNestTag (int nestRow) {
		int				currentRow	=	1;

		if (xmlNestTag == null || xmlNestTag == string.Empty) {
			Debug.LogError ("XmlFire: No Nest tag set! Can't count.\n");	
		} else {
			XmlNodeList xmlNestTagList = xmlDoc.GetElementsByTagName (xmlNestTag);
			
			foreach (XmlNode xmlNestTagListNodes in xmlNestTagList) {
				XmlNodeList xmlNestTagListNodesChildNodes = xmlNestTagListNodes.ChildNodes;
				
				if (currentRow == nestRow) {
					return xmlNestTagListNodesChildNodes.Count;
				} else {
					currentRow++;
				}
			}
		}
		return 0;
	}

}
