/*
 * Machine template reporting Basic as its key, so reading it avoids the base getter's logged error
 * and Undefined result.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class BasicMachineTemplate : MachineTemplate
    {
        #region implemented abstract members of MachineTemplate

        public override MachineTemplate.TemplateTypeId Key
        {
            get
            {
                return MachineTemplate.TemplateTypeId.Basic;
            }
        }

        #endregion
    }
}
