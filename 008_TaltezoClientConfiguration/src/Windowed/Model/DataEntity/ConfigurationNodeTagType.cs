/*
 * Three-way tag for configuration nodes; Derived is 0, so default(ConfigurationNodeTagType) is
 * Derived, not Unknown.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.DataEntity
{
    public enum ConfigurationNodeTagType
    {
        Derived,
        Autonomous,
        Unknown
    }
}
