using UnityEngine;

namespace VisitFarmNs
{
    /// <summary>
    /// Whereas MachineDefinitionComponent defines linking to logic-template
    /// this component defines linking to visual representation
    /// </summary>
    public class ThingBarnDefinition: ThingDefinitionComponent
    {
        public UIAtlas atlas;

        void Start () {
        }
        
        void Update () {
        }

        /// <summary>
        /// Overrides only the getter. Assigning Key still goes through the base setter, which
        /// writes TypeId.
        /// </summary>
        public override string Key
        {
            get
            {
                return TypeId;
            }
        }
    }
}
