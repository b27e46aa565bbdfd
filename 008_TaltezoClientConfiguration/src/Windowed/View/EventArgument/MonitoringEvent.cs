/*
 * Declares the handler delegate for configuration property change events, together with the enums
 * used by view event arguments. These cover data source kinds, MRC list filters, MRU geometry
 * validation results, property kinds and MRU geometry fields.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
    public delegate void ConfigurationPropertiesChangedEventHandler(object sender, ConfigurationPropertiesChangedEventArgs e);

    public enum DataSourceType
    {
        /// <summary>
        /// Only NmeaFilter is given a value, 0; each later member counts up by one from it.
        /// </summary>
        NmeaFilter = 0,
        XdrFilter,
        MiscFilter,
        TelegramOption,
        Datum,
        DgnssSource,
        DgnssType,
        RadioLink,
        RadiusTelegramType,
        DataFormat,
        Sensor,
        ProprietarySensor
    }

    public enum MrcListFilterOption
    {
        None,
        Jb3,
        Jb4
    }

    public enum MruGeometryValidationType
    {
        Error,
        Warning,
        Ok
    }

    public enum PropertyType
    {
        SensorIn,
        TelegramOut,
        AnalogOut,
        GyroIn
    }

    public enum MruGeometryPropertyType
    {
        LocationX,
        LocationY,
        LocationZ,
        AngleRoll,
        AnglePitch,
        AngleYaw
    }
}
