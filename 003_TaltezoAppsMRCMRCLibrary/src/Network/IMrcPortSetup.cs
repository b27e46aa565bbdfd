/*
 * Declares four settable port setup values: protocol, interval, token and variables.
 */
namespace Taltezo.Apps.MRC.MRCLibrary.Network
{
    public interface IMrcPortSetup
    {
        string Protocol { get; set; }
        int Interval { get; set; }
        string Token { get; set; }
        string Variables { get; set; }
    }
}
