/*
 * Event data holding one configuration properties string, fixed at construction and read-only
 * afterwards.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.View.EventArgument
{
	public class ConfigurationPropertiesChangedEventArgs : EventArgs
	{
		private string _configurationProperties = "";

		public ConfigurationPropertiesChangedEventArgs( string configurationProperties )
		{
			// A null argument replaces the empty default and is returned as null.
			_configurationProperties = configurationProperties;
		}

		public string ConfigurationProperties
		{
			get
			{
				return _configurationProperties;
			}
		}
	}
}
