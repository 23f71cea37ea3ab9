/*
 * Data holders for a searched item: its price, its type, and offers that each span a minimum and
 * maximum value.
 */
using System;
using System.Collections.Generic;

public class ErrandBoySearchItemModel
{
	public List<SearchOffer> searchOffersList;

	public int price;
	public String type;
}


public class SearchOffer
{
	public int minValue;
	public int maxValue;
}
