/*
 * Three levels numbered 0 to 2, with Normal as the default value.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public enum IonoActivityLevel
    {
        Normal = 0,
        Medium = 1,
        High = 2
    }
}
