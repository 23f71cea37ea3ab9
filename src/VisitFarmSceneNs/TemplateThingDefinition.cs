/*
 * Exposes the string TemplateId as its read-only cache key, so prefab caches can index these
 * components by template id.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class TemplateThingDefinition : MonoBehaviour , VisitFarmNs.IHasKeyField<string> {

        public string TemplateId;
        #region implemented abstract members of IHasKeyField

        public virtual string Key
        {
            get
            {
                return TemplateId;
            }
        }

        #endregion
    }
}
