/*
 * Listens for global gameplay notifications through its base class, calling the base Start and
 * OnDestroy. OnGameplayEvent takes no action. OnExtGameplayEvent checks whether the parameter type
 * is machine event data.
 */
using UnityEngine;

public class SavingOnGameplayEventsController : _SysNs.GlobalGameplayNotificationListener {

    public SavingOnGameplayEventsController() {}

    protected override void Start() {
        base.Start();
    }

    public override void OnGameplayEvent(GlobalNotifier.GameplayNotificationId id) {
    }

    public override void OnExtGameplayEvent (GlobalNotifier.GameplayNotificationId id, System.Type paramType, object param)  {

		if (paramType == typeof (MachineController.MachineEventData )){

			MachineController.MachineEventData eventData = param as MachineController.MachineEventData ;
		}
    }

    protected override void OnDestroy() {
        base.OnDestroy();
    }

}
