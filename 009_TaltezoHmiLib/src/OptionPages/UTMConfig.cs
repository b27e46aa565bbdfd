/*
 * Options page that hosts a single UTM options editor. The designer setup fills it with defaults
 * (auto zone, false easting and northing), which the constructor then replaces with the shared
 * Position.UTMOptions. The Options property reads and writes straight through to the editor.
 */
using System.Drawing;
using System.Windows.Forms;
using Taltezo.Services;
using Taltezo.UI.Controls;
using Taltezo.UI.Controls.PositionEditor;
using Taltezo.Services.GeoLib;

#pragma warning disable 1591
namespace Taltezo.HmiLib.OptionPages
{
    public class UTMConfig : CaldeviaOptionPage
    {
        private System.ComponentModel.IContainer components;
        private UTMOptionsEditor utmOptionsEditor1;

		public UTMConfig()
		{
			InitializeComponent();
			// Runs after InitializeComponent so that the shared options replace the designer
			// defaults.
			this.utmOptionsEditor1.Options = Taltezo.Services.Conversion.Position.UTMOptions;
			this.utmOptionsEditor1.ShowZoneOptions = true;
		}

        public UTMOptions Options
        {
            get 
            {
                return utmOptionsEditor1.Options;
            }
            set 
            {
                utmOptionsEditor1.Options = value; 
            }
        }

        public override string PageTitle
        {
            get { return "UTM options"; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            UTMOptions utmOptions1 = new UTMOptions();
            this.utmOptionsEditor1 = new UTMOptionsEditor();
            this.SuspendLayout();
            // 
            // utmOptionsEditor1
            // 
            this.utmOptionsEditor1.BackColor = Color.FromArgb(239, 239, 239);
            this.utmOptionsEditor1.Location = new Point(14, 13);
            this.utmOptionsEditor1.ManualZone = 0;
            this.utmOptionsEditor1.Name = "utmOptionsEditor1";
            utmOptions1.FalseEasting = true;
            utmOptions1.FalseNorthing = true;
            utmOptions1.LockedCM = double.NaN;
            utmOptions1.ManualZone = 0;
            utmOptions1.ZoneMode = UtmZoneMode.Auto;
            utmOptions1.ZoneOffset = 0d;
            utmOptions1.ZoneSuffix = UTMZoneSuffix.Belt;
            this.utmOptionsEditor1.Options = utmOptions1;
            this.utmOptionsEditor1.ReadOnly = false;
            this.utmOptionsEditor1.ShowZoneOptions = true;
            this.utmOptionsEditor1.Size = new Size(258, 138);
            this.utmOptionsEditor1.TabIndex = 0;
            // 
            // UTMConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.utmOptionsEditor1);
            this.Name = "UTMConfig";
            this.Size = new Size(282, 193);
            this.ResumeLayout(false);
        }
    }
}
#pragma warning restore 1591
