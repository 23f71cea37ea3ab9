/*
 * Component with empty Start and Update hooks; it does no work.
 */
using UnityEngine;
using _SysNs;
using RemotingServicesNs;
using VisitFarmNs;

public class FarmDataTestLoader : MonoBehaviour 
{
	void Start () {
	}
	void Update () {
	}
}
