using UnityEngine;
using VisitFarmSceneNs;

namespace VisitFarmNs
{
    /// <summary>
    /// Links a decoration's visual representation
    /// to its logic-template type
    /// </summary>
    public class DecorationDefinitionComponent: ThingDefinitionComponent
    {
        /// <summary>
        /// Set in the Inspector. It selects which DecorationTemplate type this visual belongs to.
        /// </summary>
        public DecorationTemplate.TemplateTypeId TemplateTypeId;
    }
}
