/*
 * Two seconds after Start, sizes a background sprite to the tallest of three item rows, counting
 * only active children.
 */
using UnityEngine;

public class RefreshInventroyView : MonoBehaviour 
{

	public Transform row1;
	public Transform row2;
	public Transform row3;

	public UISprite sprite;
	private const int SINGLE_ROW_HEIGHT = 55;

	void Start()
	{
		Invoke("AdjustSpriteAccordingToRows", 2f);
	}

	private void AdjustSpriteAccordingToRows()
	{
		int row1Count = FindActiveChildCount(row1);
		int row2Count = FindActiveChildCount(row2);
		int row3Count = FindActiveChildCount(row3);

		int maximumActiveChildCount = GetMaximum(row1Count, row2Count, row3Count);

		// Example: 3, 5 and 2 active items give 5 * 55 = 275; if all rows are empty, the height is
		// 0.
		sprite.height = maximumActiveChildCount * SINGLE_ROW_HEIGHT;
	}

	private int FindActiveChildCount(Transform row)
	{
		int activeChildCount = 0;

		for (int index = 0; index < row.childCount; index++)
		{
			Transform child = row.GetChild(index);
			// activeSelf counts a child as active even when one of its parents is inactive.
			if (child != null && child.gameObject.activeSelf)
				activeChildCount++;
		}

		return activeChildCount;
	}

	private int GetMaximum(int row1, int row2, int row3)
	{
		return (row1 > row2) ? ((row1 > row3) ? row1 : row3) : ((row2 > row3) ? row2 : row3);
	}
		
}
