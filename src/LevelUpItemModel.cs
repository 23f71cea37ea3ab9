/*
 * Plain data for one level-up reward entry: its name, sprite name, quantity and type string.
 */
using UnityEngine;

public class LevelUpItemModel
{
	public string name;
	public string image;
	public int quantity;
	public string type;
}
