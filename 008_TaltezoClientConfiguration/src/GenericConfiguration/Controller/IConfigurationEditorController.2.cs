/*
 * Contract for a controller linking the generic configuration editor view and model: it loads,
 * saves and clears the configuration, imports or exports it as XML, and reports edits.
 */
using System;
using Taltezo.ClientConfiguration.GenericConfiguration.View;
using Taltezo.ClientConfiguration.GenericConfiguration.Model;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Controller
{
	public interface IConfigurationEditorController
	{
		IConfigurationEditorView ConfigurationEditorView { get; set; }
		IConfigurationEditorModel ConfigurationEditorModel { set; }

		void Load();
		void Save();
		event EventHandler ConfigurationModified;
		void Clear();
		bool SaveToXml(string fileName);
		void LoadFromXml(string fileName);
	}
}
