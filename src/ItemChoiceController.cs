/*
 * Shows its children only for the current machine. The GameObject name, minus its first twelve
 * characters and lowercased, must equal that machine's main sprite name.
 */
using UnityEngine;


[AddComponentMenu("Briberia Ixsazo/ItemChoiceController")]
public class ItemChoiceController : MonoBehaviour {
	public string machineName = "AutoGen from name";

	void Start () {
		machineName = name.Substring(12).ToLower();
		if (GameController.Machine.Current.targetMachineController.spriteData.mainSpriteName != machineName)
			BabySitter.DeActivateChildren(gameObject);
	}
}
