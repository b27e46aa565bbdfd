/*
 * Common contract for configuration sub-views: show and hide, a data change event, a write-only
 * product, location and visibility for each control by name, and setup from named panel
 * specifications.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Taltezo.ClientConfiguration.Windowed.Model.DataEntity;
using Taltezo.Services.Utils;

namespace Taltezo.ClientConfiguration.Windowed.View
{
    public interface ISubView
    {
        event EventHandler DataChanged;
        void ShowView();
        void HideView();
        TaltezoProduct Product { set; }
        void SetControlProperties(string controlName, Point location, bool visible);
        void InitializeView(IDictionary<string, ConfigurationPanelSpecification> panels);
    }
}
