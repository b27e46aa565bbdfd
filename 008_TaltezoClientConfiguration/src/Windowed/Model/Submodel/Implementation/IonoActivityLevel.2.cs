/*
 * Three ionospheric activity levels; Normal is the zero default.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    public enum IonoActivityLevel
    {
        Normal,
        Medium,
        High
    }
}
