/*
 * On awake, loads the startup definition data in a fixed order: machine inputs, unlocks, offers,
 * experience, fields, machines, errand boy data, then item types.
 */
using UnityEngine;

public class LoadXMLsAtGameStartOnce : MonoBehaviour {
	void Awake(){
		MachineInputDefinationData.ReLoad();
		UnlockItemDefinationData.ReLoad();
		OffersManager.PopulateOffers();
		LevelForExpManager.PopulateExperience();
		FieldsManger.PopulateFields();
		MachineManagerXML.PopulateMachines();
		ErrandBoyDefinationData.ReLoad();
        LevelUpManager.getInstance().PopulateItemTypeHashtable();
    }
}
