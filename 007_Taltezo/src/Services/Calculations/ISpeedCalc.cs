using Taltezo.Services.Configuration;
using Taltezo.Services.GeoLib;

namespace Taltezo.Services.Calculations
{
  /// <summary>
  /// Derives course and speed from the velocity vectors passed to Update, with a cache that Reset
  /// clears.
  /// </summary>
  public interface ISpeedCalc
  {
    //This function will set the useCOG value to true or false (always true for LODS)
    //If this is true, the heading and the course-over-ground will always be equal
    bool UseCOG { get; set; }

    //Getters for heading and SoG values
    double TimeTag { get; }
    /// <summary>
    /// When UseCOG is true, HDG equals COG.
    /// </summary>
    double COG { get; }
    double HDG { get; }
    double SOG { get; }


    /// <summary>
    /// Read-only values from the most recent update.
    /// </summary>
    double SL { get;}
    double ST { get;}
    double East { get;}
    double North { get;}
    double Heading { get; }

    //Return ETE to the destination  in seconds. Also set parameter onCourse, returns double.MaxValue if speed below threshold
    double ETE(Geog origin, Geog destination, out bool onCourse);

    //Getter/setter for GeoCalculator object to use in calculating course/speed
    IGeoCalc GeoCalc { set; }

    /// <summary>
    /// Goes back to zero after Reset.
    /// </summary>
    int HistoryLength { get; } //Returns int value of communicated messages since last call of reset();

    //Update the class with a new ships state
    void Update(Cart speed, double hdg);
    /// <summary>
    /// Use this overload when the message carries a valid time tag, so that ageing is based on that
    /// tag.
    /// </summary>
    void Update(Cart speed, double hdg, double tt);  //Extended update method, second one containing valid timetag  (should be tt-parameter in NBS-message)

    //Clears the cashed values in the object
    void Reset();

    //Read and apply configuration data relevant to speed calc functions.
    void ApplyConfiguration(IConfigDb cfgdb);
    /// <summary>
    /// ApplyConfiguration reads settings from the store; this method, from its name, writes them
    /// back.
    /// </summary>
    void UpdateConfiguration(IConfigDb cfgdb);

    /// <summary>
    /// Below this speed COG is not calculated, because course from a near-zero vector is
    /// unreliable.
    /// </summary>
    double SOGLowLimitCOG { get; set; }
    /// <summary>
    /// Below this speed ETE returns double.MaxValue.
    /// </summary>
    double SOGLowLimitETE { get; set; }
    /// <summary>
    /// Radius around the destination within which ETE is worked out.
    /// </summary>
    double ETEZone { get; set; }
  }
}
