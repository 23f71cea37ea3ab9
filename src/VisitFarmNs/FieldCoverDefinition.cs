/*
 * Marker component with empty hooks; FieldDefinitionComponent looks for it among its children.
 */
using UnityEngine;
using VisitFarmNs;

namespace VisitFarmNs
{
    public class FieldCoverDefinition : MonoBehaviour {
        
        void Start () {
        }
        
        void Update () {
        }
    }
}
