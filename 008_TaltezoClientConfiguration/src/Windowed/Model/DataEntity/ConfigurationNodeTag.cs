/*
 * Immutable key that pairs a context name with a tag type. Two tags are equal when both the name
 * (ordinal, case-sensitive) and the type match, and a tag's string form is its context name alone.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    public class ConfigurationNodeTag
    {
        #region Constructors

        public ConfigurationNodeTag(string contextName, ConfigurationNodeTagType type)
        {
            ContextName = contextName;
            Type = type;
        }

        #endregion

        #region Public properties

        public string ContextName
        {
            get;
            private set;
        }

        public ConfigurationNodeTagType Type
        {
            get;
            private set;
        }

        #endregion

        #region Public methods

        public override bool Equals(object obj)
        {
            ConfigurationNodeTag that = obj as ConfigurationNodeTag;
            if (that != null)
            {
                return string.Equals(ContextName, that.ContextName, StringComparison.Ordinal) && Type == that.Type;
            }
            else
            {
                // Any object that is not a tag, including null, falls back to object reference
                // equality and so compares unequal.
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so equal tags hash alike.
            return ContextName.GetHashCode() ^ Type.GetHashCode();
        }

        public override string ToString()
        {
            return ContextName;
        }

        #endregion
    }
}
