/*
 * Machine template whose key getter returns Barn, overriding the base getter that logs an error
 * and returns Undefined.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class BarnTemplate : MachineTemplate
    {
        #region implemented abstract members of MachineTemplate

        public override MachineTemplate.TemplateTypeId Key
        {
            get
            {
                return MachineTemplate.TemplateTypeId.Barn;
            }
        }

        #endregion


        public BarnTemplate()
        {
        }
    }
}
