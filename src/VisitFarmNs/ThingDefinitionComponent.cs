/*
 * Component carrying a type id and sprite identifiers; the type id doubles as its cache key
 * through IHasKeyField.
 */
using UnityEngine;

namespace VisitFarmNs
{
    public class ThingDefinitionComponent : MonoBehaviour, IHasKeyField<string>
    {
        public string TypeId;
        public string defaultSpriteId;
        public string _spriteSetId;

        public virtual string SpriteSetId
        {
            get
            {
                return _spriteSetId;
            }
            set
            {
                _spriteSetId = value;
            }
        }
        #region publick methods

        public void Clear()
        {
            TypeId = defaultSpriteId = _spriteSetId = string.Empty;
        }

        #endregion

        #region implemented abstract members of IHasKeyField

        /// <summary>
        /// Virtual so subclasses can override it; both accessors go straight to TypeId, so Clear
        /// also empties the key.
        /// </summary>
        public virtual string Key
        {
            get
            {
                return TypeId;
            }
            set
            {
                TypeId = value;
            }
        }

        #endregion
    }
}
