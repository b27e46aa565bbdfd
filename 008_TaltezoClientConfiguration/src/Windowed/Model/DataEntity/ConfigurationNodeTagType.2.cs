/*
 * Tag kinds for configuration nodes; Derived is the zero default.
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
