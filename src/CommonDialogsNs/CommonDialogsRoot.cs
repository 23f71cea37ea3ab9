/*
 * Creates and shows the dialog windows requested through CommonDialogs. Initialize fills a table
 * that maps each dialog controller type to its prefab assigned in the inspector. OnNotification
 * looks up the requested type and gets its single shared instance through GetOrCreate, which
 * creates it on first use. For Open it passes the parameters to that dialog's UpdateItems and
 * shows it; for Close it calls the instance's OnClose. Instances are parented under this object
 * and reused for every later request of the same type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace CommonDialogsNs
{
    [System.Serializable]
    public class StandardDialogAnimationData
    {
        public void StartAnimatation(GameObject go)
        {
        }
    }

    public class CommonDialogsRoot : CommonDialogsListener
    {
        // animation of showing of all dialog boxes comes here
        public StandardDialogAnimationData ShowAnimation;
        //animation of hiding of all dialog boxes comes here
        public StandardDialogAnimationData HideAnimation;
		
		public Vector3 minimalScale = 0.1f * Vector3.one;
		public Vector3 maximalScale = Vector3.one;
		
		public readonly string defaultEditorPresetId = "default";        
        
        //list of prefabs for all dialogs comes here in inspector
        // !!! it is important to add new dialog to this list after creation

        public GameObject UpgradeDialogPrefab;
        public GameObject UpgradeStashDialogPrefab;
        public GameObject MachineMissingItemsDialogPrefab;
        public GameObject ScreenBlocker;

        // just simple structure to fill and work with dialogs
        private class OneDialog
        {
            /// <summary>
            /// When the prefab is missing, an empty placeholder object is created in the scene.
            /// When the prefab lacks the requested controller type, a CommonDialogController is
            /// added to it. Both cases log an error and construction continues.
            /// </summary>
            public OneDialog(Type controllerType, GameObject prefab)
            {
                if (prefab == null)
                {
                    Debug.LogError("-----   Error in initializing of dialog list in CommonDialogsRoot ------ prefab for " + controllerType.ToString() + " is null, Dummy prefab created ");
                    prefab = new GameObject("Dummy for " + controllerType);
                }

                if (prefab.gameObject.GetComponent(controllerType) == null) { Debug.LogError("-----   Error in initializing of dialog list in CommonDialogsRoot ------ prefab '" + prefab.name + "'  does not contains the "); NGUITools.AddMissingComponent<CommonDialogController>(prefab); }

                this.Prefab = prefab;
                this.ControllerType = controllerType;
            }

            public GameObject Prefab;
            /// <summary>
            /// Set by GetOrCreate the first time the dialog is opened or closed, and stays null
            /// until then.
            /// </summary>
            public CommonDialogController Instance;
            public System.Type ControllerType;
        }

        /// <summary>
        /// Keyed by controller type; OnNotification logs and ignores any type without an entry
        /// here.
        /// </summary>
        private Dictionary<Type, OneDialog> DialogsList = new Dictionary<Type, OneDialog>();

        public override void Initialize()
        {
            // Dictionary.Add throws on a repeated key, so each dialog type can be listed only
            // once; a new dialog needs both a prefab field and a line here.
            DialogsList.Add(typeof(UpgradeDialog), new OneDialog(typeof(UpgradeDialog), UpgradeDialogPrefab));
            DialogsList.Add(typeof(UpgradeStashDialog), new OneDialog(typeof(UpgradeStashDialog), UpgradeStashDialogPrefab));
            DialogsList.Add(typeof(MachineMissingItemsDialog), new OneDialog(typeof(MachineMissingItemsDialog), MachineMissingItemsDialogPrefab));
        }



        public override void OnNotification(CommonDialogs.CommandId id, Type dialogManagerType, object parameters)
        {

            OneDialog oneDialog = null;
            // Unknown types and missing prefabs return before anything is instantiated.
            if (!this.DialogsList.TryGetValue(dialogManagerType, out oneDialog))
            {
                Debug.LogError("Attempt to take a deal with unknown dialog:" + dialogManagerType.ToString() + " was not registered on initialization");
                return;
            }

            if (oneDialog.Prefab == null)
            {
                Debug.LogError("Error, the prefab field for " + dialogManagerType.ToString() + " was not filled");
                return;
            }

            CommonDialogController controller = null;
            switch (id)
            {
                case CommonDialogs.CommandId.Open:
                    controller = this.GetOrCreate(oneDialog);
                    
                   // Dispatch uses the type's simple name, so each case string must match the
                   // class name exactly; a type without a case is shown without receiving its
                   // parameters.
                   switch (oneDialog.ControllerType.Name)
                    {
                        case "UpgradeDialog":
                             
                            UpgradeDialog m = controller.gameObject.GetComponent(oneDialog.ControllerType) as UpgradeDialog;
                            m.UpdateItems(parameters);
                            break;
                        case "UpgradeStashDialog":
                                UpgradeStashDialog m1 = controller.gameObject.GetComponent(oneDialog.ControllerType) as UpgradeStashDialog;
                                m1.UpdateItems(parameters);
                                break;
                        case "MachineMissingItemsDialog":
                                // Of the listed dialogs, only the missing-items dialog plays a
                                // sound, and it plays before its items are filled in.
                                AudioBox.PlayAudio("NotEnoughPopup");
                                MachineMissingItemsDialog m2 = controller.gameObject.GetComponent(oneDialog.ControllerType) as MachineMissingItemsDialog;
                                m2.UpdateItems(parameters);
                                break;  
                      
                      
                    }
                    // Items are filled before OnShow activates the object, so the dialog appears
                    // with its content already set.
                    controller.OnShow();
                    this.ShowAnimation.StartAnimatation(controller.gameObject);

                    break;
                case CommonDialogs.CommandId.Close:
                    // Close also goes through GetOrCreate, so a dialog that was never opened is
                    // instantiated before OnClose runs.
                    controller = this.GetOrCreate(oneDialog);
                    controller.OnClose();

                    break;


                default:
                     break;
            }

            // Logged after each handled command, but not after the early returns above.
            Debug.Log("CommonDialogsRoot: came" + id.ToString());
        }

        /// <summary>
        /// Returns the cached instance when there is one. Otherwise it instantiates the prefab,
        /// requires a component of the exact controller type, and caches it. A failure is logged
        /// and returns null without caching, so the next call tries again.
        /// </summary>
        private CommonDialogController GetOrCreate(OneDialog dialog)
        {
            if (dialog.Instance != null) return dialog.Instance;

            var go = GameObject.Instantiate(dialog.Prefab) as GameObject;
            
            if (go == null)
            {
                Debug.LogError("Something wrong on instantiate the dialog " + dialog.ControllerType.ToString());
                return null;
            }

            CommonDialogController controller = go.GetComponent(dialog.ControllerType) as CommonDialogController;
            
            if (controller == null)
            {
                Debug.LogError("GO  " + go.name + " is not the " + dialog.ControllerType.ToString());
                return null;
            }

            // The copy starts inactive at the root's origin with unit scale, and becomes visible
            // only through OnShow.
            go.SetActive(false);
            controller.cachedTransform.parent = this.transform;
            controller.cachedTransform.localPosition = Vector3.zero;
            controller.cachedTransform.localScale = Vector3.one;

            dialog.Instance = controller;

            return dialog.Instance;
        }

        public void BlockScreen()
        {
        }
    }
}
