using System;
using Taltezo.Services.SatLib;
using SkyPlot;
using System.Drawing;
using Taltezo.UI.Drawing;
using Taltezo.UI.Controls.Common;

namespace Taltezo.HmiLib.Views.SatelliteView
{
    /// <summary>
    /// EventArgs carrying a shadow sector.
    /// </summary>
    public class ShadowSectorEventArgs : EventArgs
    {
        private Sector sector;

        /// <summary>
        /// Creates the event arguments for the given sector.
        /// </summary>
        /// <param name="sector">The shadow sector.</param>
        public ShadowSectorEventArgs(Sector sector)
        {
            this.sector = sector;
        }

        /// <summary>
        /// Gets the shadow sector.
        /// </summary>
        public Sector Sector
        {
            get { return sector; }
        }
    }

    /// <summary>
    /// EventArgs for a change in a satellite's status.
    /// </summary>
    public class SatelliteStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The satellite whose status changed.
        /// </summary>
        public SkyVehicle Vehicle;
        /// <summary>
        /// Creates the event arguments for the given satellite.
        /// </summary>
        /// <param name="vehicle">The satellite.</param>
        public SatelliteStatusChangedEventArgs(SkyVehicle vehicle)
        {
            this.Vehicle = vehicle;
        }
    }

    /// <summary>
    /// EventArgs for a change in a satellite system's status.
    /// </summary>
    public class SatelliteSystemStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The satellite system whose status changed.
        /// </summary>
        public SatelliteSystem System;
        /// <summary>
        /// Creates the event arguments for the given satellite system.
        /// </summary>
        /// <param name="system">The satellite system.</param>
        public SatelliteSystemStatusChangedEventArgs(SatelliteSystem system)
        {
            this.System = system;
        }
    }

    /// <summary>
    /// Contains all the necessary code to do colour selecting
    /// </summary>
    public static class SatelliteColour
    {
        /// <summary>
        /// Gets the shine adjustment value for the active ColourMode.
        /// </summary>
        public static int ShineAdjustValue
        {
            get
            {
                // The two dark modes (dusk, night) use 60, and every other mode uses 200.
                if (CaldeviaColours.ColourMode == ColourMode.Dusk || CaldeviaColours.ColourMode == ColourMode.Night)
                    return 60;
                else
                    return 200; // initial default value from the scheme color table
            }
        }

        /// <summary>
        /// Entries are indexed by casting SatelliteStatus, so this order must match that enum
        /// exactly. Inserting or moving a member shifts every colour after it. Masked is Silver at
        /// alpha 175.
        /// </summary>
        private static readonly Color[] colourTable = new Color[]{
            Color.DarkCyan,                     // GPS
            Color.DarkBlue,                     // Glonass
            Color.Purple,                       // Galileo
            Color.Turquoise,                    // SBAS

            Color.DarkGray,                     // NOT Tracked
            Color.Red,                          // Rejected
            Color.DarkGray,                     // NOT used
            Color.FromArgb(130,80,0),            // Correction satellite
            Color.FromArgb(175, Color.Silver)};                      // Masked

        private static System.Drawing.Color ColourModeConvert(System.Drawing.Color col)
        {
            Color returnCol = col;
            // The mode is read on every call, so colours change as soon as the mode changes, and a
            // caller holding an earlier result keeps the old colour. Modes not listed return col
            // unchanged.
            switch (CaldeviaColours.ColourMode)
            {
                case ColourMode.DayWhite:
                    returnCol = col;
                    break;
                case ColourMode.DayBlack:
                    returnCol = Common.AdjustColor(col, 50);
                    break;
                case ColourMode.DayBright:
                    returnCol = col;
                    break;
                case ColourMode.Dusk:
                    // make the colour strong-lighter-brighter
                    returnCol = Common.AdjustColor(col, -100);
                    break;
                case ColourMode.Night:
                    // make the colour strong-lighter-brighter
                    returnCol = Common.AdjustColor(col, -150);
                    break;
            }
            return returnCol;
        }



        #region specific enum types
        /// <summary>
        /// Member order is the index into colourTable and must stay in step with it.
        /// </summary>
        private enum SatelliteStatus
        {
            GPS,
            Glonass,
            Galileo,
            SBAS,
            NotTracked,
            Rejected,
            NotUsed,
            Corrsat,
            Masked
        }
        #endregion

        /// <summary>
        /// Gets the color associated with the specified satellite system.
        /// </summary>
        /// <param name="sys">The satellite system.</param>
        /// <returns>The colour for the satellite system.</returns>
        public static System.Drawing.Color GetColour(SatelliteSystem sys)
        {

            // The colour follows the active ColourMode through the properties below.
            switch (sys)
            {
                case SatelliteSystem.CorrSat: return Corrsat;
                case SatelliteSystem.Galileo: return Galileo;
                case SatelliteSystem.GPS: return GPS;
                case SatelliteSystem.Glonass: return Glonass;
                case SatelliteSystem.SBAS: return SBAS;
            }

            // Any system without a case, including future enum members, throws ArgumentException,
            // so each new system needs a case here.
            throw new ArgumentException(String.Format("{0} does not have a related colour definition", sys));
        }

        /// <summary>
        /// Gets the satellite GPS colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color GPS { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.GPS]); } }

        /// <summary>
        /// Gets the satellite Glonass colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Glonass { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.Glonass]); } }

        /// <summary>
        /// Gets the satellite Galileo colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Galileo { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.Galileo]); } }

        /// <summary>
        /// Gets the satellite SBAS colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color SBAS { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.SBAS]); } }

        /// <summary>
        /// Gets the satellite Correction colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Corrsat { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.Corrsat]); } }

        /// <summary>
        /// Gets the satellite Masked colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Masked { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.Masked]); } }

        /// <summary>
        /// Gets the satellite NotTracked colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color NotTracked
        {
            get
            {
                // At night, not-tracked satellites take the Masked colour passed through
                // CaldeviaColours.GetColour instead of their own table entry.
                if (CaldeviaColours.ColourMode == ColourMode.Night)
                {
                    return CaldeviaColours.GetColour(Masked);
                }
                return ColourModeConvert(colourTable[(int)SatelliteStatus.NotTracked]);
            }
        }

        /// <summary>
        /// Gets the satellite Rejected colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Rejected { get { return ColourModeConvert(colourTable[(int)SatelliteStatus.Rejected]); } }
        
        
        /// <summary>
        /// Gets the satellite NotUsed colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color NotUsed
        {
            get
            {
                // At night, not-used satellites share the Masked-based colour with not-tracked
                // ones.
                if (CaldeviaColours.ColourMode == ColourMode.Night)
                {
                    return CaldeviaColours.GetColour(Masked);
                }
                return ColourModeConvert(colourTable[(int)SatelliteStatus.NotUsed]);
            }
        }

        /// <summary>
        /// Gets the General Text colour for the active ColourMode;
        /// </summary>
        public static System.Drawing.Color Text { get { return CaldeviaColours.InfoColour; } }

    }
}
