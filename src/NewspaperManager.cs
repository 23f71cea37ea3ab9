using System.Collections.Generic;

/// <summary>
/// Lazy singleton holding the newspaper's sale ads of friends, as RSSManager holds the player's
/// own listings.
/// </summary>
public class NewspaperManager
{
	private static NewspaperManager sharedInstance;

	private List<RSSItemModel> newsItemsList = new List<RSSItemModel>();

	/// <summary>
	/// Set while the newspaper is open; the ads fetched for it are dropped when it closes.
	/// </summary>
	public bool shouldUpdateNewspaper;

	private NewspaperManager() {}

	public static NewspaperManager getInstance()
	{
		if (sharedInstance == null)
		{
			sharedInstance = new NewspaperManager();
		}
		return sharedInstance;
	}

	public List<RSSItemModel> NewsItemsList
	{
		get { return newsItemsList; }
		set { newsItemsList = value; }
	}

	/// <summary>
	/// Called when the newspaper closes: the ads are stale by the next opening, which fetches them
	/// again.
	/// </summary>
	public void UpdateNewspaperData()
	{
		if (shouldUpdateNewspaper)
		{
			newsItemsList = new List<RSSItemModel>();
			shouldUpdateNewspaper = false;
		}
	}
}
