/*
 * Picks which sample quantity GetAverage, GetStandardDeviation and LastSample report.
 */
namespace Taltezo.ClientConfiguration.Windowed.Model
{
    public enum BaselineMeasurement
    {
        GNSSHeading,
        GyroHeading,
        BaselineLength,
        HeightDifference
    }
}
