// Stand-in for the SkyPlot control library (not served): the sector and vehicle types that 009's
// satellite view passes in its event arguments (no member of them is called).
namespace SkyPlot
{
    /// <summary>A shadowed sector of the sky plot.</summary>
    public class Sector
    {
    }

    /// <summary>A satellite shown on the sky plot.</summary>
    public class SkyVehicle
    {
    }
}
