/*
 * Base field template keyed by TemplateTypeId. Unlike the machine and decoration bases, its Key
 * returns Default rather than Undefined, and the numbered subclasses override it.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class FieldTemplate: MonoBehaviour, VisitFarmNs.IHasKeyField<FieldTemplate.TemplateTypeId>
    {
        #region enums

        public enum TemplateTypeId
        {
            Undefined,
            Default,
            Field3,
            Field4,
            Field5,
        }

        #endregion

        #region implemented abstract members of IHasKeyField

        public virtual TemplateTypeId Key
        {
            get
            {
                return FieldTemplate.TemplateTypeId.Default;
            }
        }

        #endregion
    }
}
