/*
 * Rebuilds ErrandBoyManager.searchedItemDic from the ErrandBoySearchItems XML text asset in
 * Resources. Each item element becomes an ErrandBoySearchItemModel keyed by its type child. Every
 * child whose name contains offer adds one SearchOffer, read from its min and max children.
 */
using UnityEngine;
using System.Xml;

public static class ErrandBoyDefinationData 
{
	private const string ITEMNODE="item";
	private const string FILENAME="ErrandBoySearchItems";
	private const string TYPE="type";
	private const string OFFER="offer";
	private const string MIN="min";
	private const string MAX="max";

	public static void ReLoad(){
		// Cleared first so a reload replaces entries instead of adding to them.
		ErrandBoyManager.searchedItemDic.Clear();
		ReadItems(ITEMNODE);
		Debug.Log("Total Errand boy searched items read are : "+ErrandBoyManager.searchedItemDic.Count);
		}
	
		private static void ReadItems( string itemNode){
			XmlDocument xmlDocument = new XmlDocument ();
			TextAsset textAsset = (TextAsset)Resources.Load (FILENAME);
			xmlDocument.LoadXml(textAsset.text);
			XmlNodeList elementsList = xmlDocument.GetElementsByTagName(itemNode);
			foreach (XmlNode itemInfo in elementsList){
				XmlNodeList childNodes = itemInfo.ChildNodes;
				ErrandBoySearchItemModel model=new ErrandBoySearchItemModel();
				model.searchOffersList=new System.Collections.Generic.List<SearchOffer>();
				foreach(XmlNode child in childNodes){
					if(child.Name.Equals(TYPE)){
						model.type=child.InnerText;
						}else if(child.Name.Contains(OFFER)){
							SearchOffer offer=new SearchOffer();
							XmlNodeList offerNodes=child.ChildNodes;
							foreach(XmlNode offerNode in offerNodes){
								if(offerNode.Name.Equals(MIN)){
									// int.Parse throws on non-numeric text; a missing min or max
									// leaves that field 0.
									offer.minValue=int.Parse(offerNode.InnerText);
									}else if(offerNode.Name.Equals(MAX)){
										offer.maxValue=int.Parse(offerNode.InnerText);
										}
										}
										model.searchOffersList.Add(offer);
										}
										}
										// Keyed by type, which PopulateSearchModel looks up with
										// the chosen item's type.
										ErrandBoyManager.searchedItemDic.Add(model.type,model);
										}
		}

	}
