/*
 * Declares the handler delegate for configuration property change events, plus enums naming
 * property kinds and data source kinds.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument {
    public delegate void ConfigurationPropertiesChangedEventHandler(object sender, ConfigurationPropertiesChangedEventArgs e);

    public enum PropertyType
    {
        SensorIn,
        TelegramOut,
        AnalogOut,
        GyroIn
    }
    public enum DataSourceType
    {
        NmeaFilter,
        XdrFilter,
        MiscFilter,
        TelegramOption,
        Datum,
        Dgnss,
        RadioLink
    }
}
