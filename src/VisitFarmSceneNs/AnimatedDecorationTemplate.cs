/*
 * Decoration template whose key is always Animated, matching its TemplateId constant, so caches
 * keyed by template type store it under Animated.
 */
using UnityEngine;

namespace VisitFarmSceneNs
{
    public class AnimatedDecorationTemplate: DecorationTemplate
    {
        public const TemplateTypeId TemplateId = TemplateTypeId.Animated;
        #region implemented abstract members of DecorationTemplate

        public override TemplateTypeId Key
        {
            get
            {
                return TemplateTypeId.Animated;
            }
        }

        #endregion


        public AnimatedDecorationTemplate()
        {
        }
    }
}
