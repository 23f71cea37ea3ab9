/*
 * Shows a yes/no dialog: RefeshView sets its texts, a target object and a method name. Yes invokes
 * that method by reflection and then closes; No only closes.
 */
using UnityEngine;
using System;
using System.Reflection;
public  class ConfirmationDialog : MonoBehaviour {
	public UILabel header;
	public UILabel message;
	string methodName;
	UnityEngine.Object className;
	public CloseAndScaleButton closeAndScaleButton;
	public void RefeshView(string headerText,string messageText,UnityEngine.Object classname,string methodname)
	{
		header.text =  headerText;
		message.text = messageText; 
		className = classname;
		methodName = methodname;
	}
	public void OnYesButtonClicked()
	{
		OnYes ();
		closeAndScaleButton.Close ();
	}
	public void OnNoButtonClicked()
	{
		closeAndScaleButton.Close ();
	}
	void OnYes()
	{
		Type classType;
		classType = className.GetType ();
		MethodInfo methodInfo;
		// GetMethod finds only a public method with this name and no parameters are passed; if no
		// such method exists it returns null and Invoke throws.
		methodInfo = classType.GetMethod (methodName);
		methodInfo.Invoke (className, null);
	}
}
