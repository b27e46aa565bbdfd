using Taltezo.HmiLib.Network;



namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
  public class ParsedInterface
  {
    public PortSetup PortSetup { get; set; }
    /// <summary>
    /// Undefined inbound port - don't use.
    /// </summary>
    public bool IsUndefined { get; set; }  // Undefined inbound port - don't use
  }
}
