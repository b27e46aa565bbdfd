/*
 * ConfigurationNodeTag is an immutable label that combines a context name and a tag type. It
 * compares by value, so tags built separately match each other in lookups or comparisons.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    public class ConfigurationNodeTag
    {
        #region constructors
        public ConfigurationNodeTag(string contextName, ConfigurationNodeTagType type)
        {
            ContextName = contextName;
            Type = type;
        }
        #endregion

        #region public properties
        public string ContextName { get; private set; }
        public ConfigurationNodeTagType Type { get; private set; }
        #endregion

        #region Overrides from object
        public override bool Equals(object obj)
        {
            // Two tags are equal when the names match ordinally, so case matters, and the types
            // match. Any other object falls back to reference equality.
            ConfigurationNodeTag rhs = obj as ConfigurationNodeTag;
            if (rhs != null)
            {
                return string.Equals(ContextName, rhs.ContextName, StringComparison.Ordinal) && Type == rhs.Type;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Combines the hashes of the two fields that Equals compares, so equal tags always
            // produce equal hashes.
            return ContextName.GetHashCode() ^ Type.GetHashCode();
        }

        public override string ToString()
        {
            return ContextName;
        }
        #endregion
    }
}
