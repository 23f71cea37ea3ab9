/*
 * Field template whose key is Field4, so a prefab cache keyed by template type stores it there.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class FieldTemplate_4: FieldTemplate
    {
        #region implemented abstract members of FieldTemplate

        public override TemplateTypeId Key
        {
            get
            {
                return TemplateTypeId.Field4;
            }
        }

        #endregion
    }
}
