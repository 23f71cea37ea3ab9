/*
 * Base decoration template keyed by its TemplateTypeId enum. The base getter returns Undefined,
 * and the Basic and Animated subclasses override Key to return their own values.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class DecorationTemplate: MonoBehaviour, VisitFarmNs.IHasKeyField<DecorationTemplate.TemplateTypeId>
    {
        #region enums

        public enum TemplateTypeId
        {
            Undefined,
            Basic,
            Animated
        }

        #endregion

        #region implemented abstract members of IHasKeyField

        public virtual TemplateTypeId Key
        {
            get
            {
                return DecorationTemplate.TemplateTypeId.Undefined;
            }
        }

        #endregion
    }

}
