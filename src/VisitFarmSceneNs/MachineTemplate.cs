/*
 * Base machine template whose Key must be overridden; the base getter logs an error and returns
 * Undefined.
 */
using UnityEngine;
using VisitFarmNs;

namespace VisitFarmSceneNs
{
    /// <summary>
    /// Base machine template, identified by its type key
    /// </summary>
    public class MachineTemplate: MonoBehaviour, IHasKeyField<MachineTemplate.TemplateTypeId>
    {
        #region enums

        public enum TemplateTypeId
        {
            Undefined,
            Basic,
            Barn
        }

        #endregion

        public string StringId;

        public virtual TemplateTypeId Key
        {
            get
            {
                // Reached only when a subclass does not override Key, and PrefabsCache would then
                // store that prefab under Undefined.
                Debug.LogError("Base class called!");
                return TemplateTypeId.Undefined;
            }
        }
    }
}
