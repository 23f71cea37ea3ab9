// Stand-in for Prime31's Etcetera plug-in for Android (local notifications, review page, share,
// e-mail): records the calls; notification ids count up from 1.
using System.Collections.Generic;

public static class EtceteraAndroid
{
	public static readonly List<string> Calls = new List<string>();
	static int lastNotificationId;

	public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
	{
		lastNotificationId++;
		Calls.Add("scheduleNotification " + lastNotificationId + " " + secondsFromNow + " " + title);
		return lastNotificationId;
	}

	public static void cancelNotification(int notificationId)
	{
		Calls.Add("cancelNotification " + notificationId);
	}

	public static void cancelAllNotifications()
	{
		Calls.Add("cancelAllNotifications");
	}

	/// <summary>
	/// The Amazon flag is ignored, unlike Prime31's; only the call is recorded.
	/// </summary>
	public static void openReviewPageInPlayStore(bool openInAmazonStore)
	{
		Calls.Add("openReviewPageInPlayStore");
	}

	public static void shareWithNativeShareIntent(string text, string subject, string chooserText, string imagePath)
	{
		Calls.Add("shareWithNativeShareIntent " + subject);
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
	{
		Calls.Add("showEmailComposer " + subject);
	}
}
