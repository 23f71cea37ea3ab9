/*
 * Rebuilds the shared level-to-experience dictionary from the ExpForLevel XML resource. It clears
 * the dictionary, then reads every child element whose name contains "lvl" and takes its exp and
 * offerSum values.
 */
using UnityEngine;
using System;
using System.Xml;

public static class ExpDefinationData {
	private const string ITEMNODE = "expForLevel";
	private const string FILENAME = "ExpForLevel";
	private const string LEVEL = "lvl";
	private const string EXP = "exp";
	private const string OFFER_SUM = "offerSum";

	public static void ReLoad(){
		int levelCounter = 1;
		int totalExp = 0;
		LevelForExpManager.expForModelDic.Clear();
		XmlDocument xDoc = new XmlDocument ();
		TextAsset expFile = Resources.Load (FILENAME) as TextAsset;
		xDoc.LoadXml (expFile.text);
		XmlNodeList xNodeList = xDoc.GetElementsByTagName (ITEMNODE);

		foreach (XmlNode xnodes in xNodeList) {
			
			XmlNodeList xNds = xnodes.ChildNodes;
			
			foreach (XmlNode xnds in xNds) {
				if(xnds.Name.Contains(LEVEL)){
					ExpModel expModelObj = new ExpModel ();
					foreach (XmlNode xnode in xnds) {
						
						if (xnode.Name.Equals(EXP)) {
							expModelObj.exp = int.Parse (xnode.InnerText);
						}
						else if(xnode.Name.Equals(OFFER_SUM)){
							expModelObj.offerSum = int.Parse (xnode.InnerText);
						}
					}
					// Levels are numbered by document order, starting at 1, and not from any value
					// in the XML. The counter only grows within one call, so Add never meets a
					// duplicate key.
					expModelObj.level = levelCounter++;
					LevelForExpManager.expForModelDic.Add(expModelObj.level,expModelObj);
				}
			}
		}
		Debug.Log ("Total levels  read are : " + LevelForExpManager.expForModelDic.Count);
	}
}
