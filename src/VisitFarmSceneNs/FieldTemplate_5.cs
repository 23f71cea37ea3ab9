/*
 * Field template whose key is Field5, so a prefab cache keyed by template type stores it there.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class FieldTemplate_5: FieldTemplate
    {
        #region implemented abstract members of FieldTemplate

        public override TemplateTypeId Key
        {
            get
            {
                return TemplateTypeId.Field5;
            }
        }

        #endregion
    }
}
