/*
 * Shows whether the player holds enough bolts, nails, planks and tapes for a machine upgrade, and
 * carries the upgrade out. RefreshValues reads the required counts from
 * GameController.UpgradeScreenGlobals and the held counts from StashManager. It writes each pair
 * into a label, colours each label by whether that resource is short, and places the upgrade
 * button. DoUpgrade relies on the canAffortUpgrade flag and the controller reference that
 * RefreshValues stores, so RefreshValues must run first; Start calls it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Alex Rowan/UpgradeScreenController")]
public class UpgradeScreenController : MonoBehaviour {

    /// <summary>
    /// Taken from the upgrade-screen globals on each refresh. DoUpgrade reaches the target machine
    /// through it, so it is unset until RefreshValues has run.
    /// </summary>
    protected MachineScreenController machineScreenController;

    public UILabel boltsLabel;
    public UILabel nailsLabel;
    public UILabel planksLabel;
    public UILabel tapesLabel;

    /// <summary>
    /// Need values come from the globals and Have values from the stash. Both are overwritten on
    /// every refresh, so values set in the Inspector do not last.
    /// </summary>
    public int boltsNeed;
    public int boltsHave;
    public int nailsNeed;
    public int nailsHave;
    public int planksNeed;
    public int planksHave;
    public int tapesNeed;
    public int tapesHave;

    public GameObject upgradeButton;
    /// <summary>
    /// Only RefreshValues sets this flag, and DoUpgrade does nothing while it is false.
    /// </summary>
    public bool canAffortUpgrade;

    public virtual void Start() {
        RefreshValues();
    }

    public virtual void RefreshValues() {
        machineScreenController = GameController.UpgradeScreenGlobals.machineScreenController;
        boltsNeed = GameController.UpgradeScreenGlobals.bolts;
        boltsHave = StashManager.getInstance().getItemCount("bolt");
        nailsNeed = GameController.UpgradeScreenGlobals.nails;
        nailsHave = StashManager.getInstance().getItemCount("nail");
        planksNeed = GameController.UpgradeScreenGlobals.planks;
        planksHave = StashManager.getInstance().getItemCount("plank");
        tapesNeed = GameController.UpgradeScreenGlobals.tapes;
        tapesHave = StashManager.getInstance().getItemCount("tape");

        // Example: holding 3 bolts when 5 are needed shows "3/5" in red. Holding 5 shows "5/5" in
        // black, because an equal count is enough.
        boltsLabel.text = boltsHave + "/" + boltsNeed;
        nailsLabel.text = nailsHave + "/" + nailsNeed;
        planksLabel.text = planksHave + "/" + planksNeed;
        tapesLabel.text = tapesHave + "/" + tapesNeed;

        if (boltsHave < boltsNeed) {//RED
            boltsLabel.color = Color.red;
        } else { //BLACK
            boltsLabel.color = Color.black;
        }
        if (nailsHave < nailsNeed) {
            nailsLabel.color = Color.red;
        } else {
            nailsLabel.color = Color.black;
        }
        if (planksHave < planksNeed) {
            planksLabel.color = Color.red;
        } else {    
            planksLabel.color = Color.black;
        }
        if (tapesHave < tapesNeed) {
            tapesLabel.color = Color.red;
        } else {
            tapesLabel.color = Color.black;
        }

        // The upgrade is affordable only when all four held counts reach their needs. Otherwise
        // the button is moved to a world position instead of its local placement.
        if (boltsHave >= boltsNeed && nailsHave >= nailsNeed && planksHave >= planksNeed && tapesHave >= tapesNeed) {
            canAffortUpgrade = true;
            upgradeButton.transform.localPosition = new Vector3(0,-96.86768f,-50);
        } else {
            canAffortUpgrade = false;
            upgradeButton.transform.position = new Vector3(100,0,0);
        }

    }

    public virtual void DoUpgrade() {
        if (canAffortUpgrade) {
            // Costs are removed as negative amounts, using the need values from the last refresh
            // rather than a fresh stash count.
            GameController.AddData("bolt", -boltsNeed);
            GameController.AddData("plank", -planksNeed);
            GameController.AddData("tape", -tapesNeed);
            GameController.AddData("nail", -nailsNeed);
            Hashtable hash = new Hashtable();
            hash.Add("x",  0.01f);
            hash.Add("y", 0.01f);
            hash.Add("z", 0.01f);
            hash.Add("time", 0.2f);
            hash.Add("delay", 0f);
            hash.Add("easetype", "easeOutSine");

            // The rank is raised on both the sprite data and the machine model before
            // UpdateMachineRank is called.
            machineScreenController.targetMachineController.spriteData.currentRank++;
            machineScreenController.targetMachineController.GetMachineModel().MachineRank++;
            machineScreenController.targetMachineController.UpdateMachineRank();
            GameController.Machine.open = false;
            // Both panels shrink over 0.2 seconds. The two UI roots are destroyed after that same
            // delay so the tween can finish first.
            LeanTween.scale(GameObject.Find("panel_Upgrade"), new Vector3(0.01f,0.01f,0.01f),0.2f).setEase(LeanTweenType.easeOutSine);
            LeanTween.scale(GameObject.Find("panel_machine"), new Vector3(0.01f,0.01f,0.01f),0.2f).setEase(LeanTweenType.easeOutSine);
            Destroy(GameObject.Find("UI - Machine"),0.2f);
            Destroy(GameObject.Find("UI - UpgradeScreen"),0.2f);
        }
    }
}
