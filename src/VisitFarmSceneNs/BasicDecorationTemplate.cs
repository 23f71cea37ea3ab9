/*
 * Decoration template whose key is always Basic, matching its TemplateId constant, in place of the
 * base class's Undefined key, so caches index it as Basic.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class BasicDecorationTemplate: DecorationTemplate
    {
        public const TemplateTypeId TemplateId = TemplateTypeId.Basic;
        #region implemented abstract members of DecorationTemplate

        public override TemplateTypeId Key
        {
            get
            {
                return TemplateTypeId.Basic;
            }
        }

        #endregion

        
        public BasicDecorationTemplate()
        {
        }
    }
}
