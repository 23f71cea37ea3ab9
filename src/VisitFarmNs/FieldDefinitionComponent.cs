/*
 * Field definition that can find the UI sprite of the first field-cover marker beneath it,
 * inactive children included.
 */
using UnityEngine;
using VisitFarmSceneNs;

namespace VisitFarmNs
{
    /// <summary>
    /// Links a field's visual representation
    /// to its logic-template type
    /// </summary>
    public class FieldDefinitionComponent: ThingDefinitionComponent
    {
        public FieldTemplate.TemplateTypeId TemplateTypeId;
        public UISprite GetFieldCoverSprite()
        {
            FieldCoverDefinition fieldCoverDef = null;
            FieldCoverDefinition[] array = GetComponentsInChildren<FieldCoverDefinition>(true);
            if (array != null && array.Length > 0)
            {
                fieldCoverDef = array [0];
            }
            // Logs an error and returns null when no cover marker exists; a marker without a
            // UISprite also yields null.
            if (fieldCoverDef == null)
            {
                Debug.LogError("Absent fieldCover at " + gameObject.name);
                return null;
            }
            return fieldCoverDef.GetComponent<UISprite>();
        }

        public Vector3 position;
        public bool IsAlwaysUnlocked;
    }
}
