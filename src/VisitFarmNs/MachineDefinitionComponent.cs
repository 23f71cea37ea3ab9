using UnityEngine;
using VisitFarmSceneNs;

namespace VisitFarmNs
{
    /// <summary>
    /// Links a machine's visual representation
    /// to its logic-template type
    /// </summary>
    public class MachineDefinitionComponent: ThingDefinitionComponent
    {
        /// <summary>
        /// Set in the Inspector. It selects which MachineTemplate type this visual belongs to.
        /// </summary>
        public MachineTemplate.TemplateTypeId TemplateTypeId;
    }
}
