using System.Collections;
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;

namespace Taltezo.Services.Ais.Filtering
{
  //Filter interface to be used by AIS receivers which need two-way transmit filter capability.
  public interface IAISFilter
  {
    //Returns false if the passed sentence(s) should not be transmitted.
    //Must be able to handle a sentence array being passed (MMSI packet fragmentation is unavoidable)
    bool TransmitSentences(NmeaSentence[] sentences, AisMessage message, IPAddress source);
    
    //This property may be used to "chain" filters into filtering chains.
    //In the receiver, a filter will not filter sentences unless a greater order filter already whised to filter it.
    int Group
    {
      // Ordering between filters depends on this value, so two filters given the same group have
      // no defined order between them.
      get;
      set;
    }

    /// <summary>
    /// The settings are an untyped IDictionary; keys and value types are whatever the implementing
    /// filter expects.
    /// </summary>
    void SetConfiguration(IDictionary settings);
    IDictionary Configuration
    {
      get;
    }
    /// <summary>
    /// When false, callers have no editor to offer, and EditorControl is not meant to be shown.
    /// </summary>
    bool Configurable { get; }
    FilterControl EditorControl { get; }
  }
}
