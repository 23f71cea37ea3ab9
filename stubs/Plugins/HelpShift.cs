// Stand-in for the HelpShift support plug-in's example script: the support screens are recorded only.
using System.Collections.Generic;

public class HelpshiftExampleScript
{
	public static HelpshiftExampleScript helpShiftScript = new HelpshiftExampleScript();
	public readonly List<string> Calls = new List<string>();

	public void onShowConversationClick()
	{
		Calls.Add("onShowConversationClick");
	}

	public void onShowFAQsClick()
	{
		Calls.Add("onShowFAQsClick");
	}
}
