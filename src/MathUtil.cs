using System.Globalization;

/// <summary>
/// Text formatters for times and amounts shown in labels.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// A countdown as hours:minutes:seconds, e.g. 3725 gives "01:02:05"; hours go past 24 rather
	/// than into days. Negative times show as "00:00:00".
	/// </summary>
	public static string getFormattedTimeErrandBoy(long seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, (seconds % 3600) / 60, seconds % 60);
	}

	/// <summary>
	/// Whole minutes as days, hours and minutes, each followed by a space so the caller can append
	/// the seconds: 1505 gives "1d 1h 5m ", 65 gives "1h 5m ", 0 gives "".
	/// Callable as MathUtil.ShowProperTimeFormat(m) or m.ShowProperTimeFormat().
	/// </summary>
	public static string ShowProperTimeFormat(this int minutes)
	{
		string result = string.Empty;
		if (minutes >= 1440)
		{
			result += minutes / 1440 + "d ";
		}
		if (minutes >= 60)
		{
			result += (minutes % 1440) / 60 + "h ";
		}
		if (minutes > 0)
		{
			result += minutes % 60 + "m ";
		}
		return result;
	}

	/// <summary>
	/// A machine's making time. ButtonBuyMachineItem passes hours * 60 + minutes, so despite the
	/// caller's variable name the value is in minutes: 180 gives "3h 0m", 45 gives "45m".
	/// </summary>
	public static string ShowProperTimeFormatForMachines(int minutes)
	{
		string result = ShowProperTimeFormat(minutes).Trim();
		return result.Length > 0 ? result : "0m";
	}

	/// <summary>
	/// A whole number with thousands separators, e.g. "1500000" gives "1,500,000"; text that is not
	/// a whole number is returned as it is.
	/// </summary>
	public static string GetDisplayableAmount(string amount)
	{
		long value;
		if (long.TryParse(amount, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
		{
			return value.ToString("#,0", CultureInfo.InvariantCulture);
		}
		return amount;
	}
}
