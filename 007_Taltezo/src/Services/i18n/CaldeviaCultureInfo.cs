using System;
using System.Globalization;

namespace Taltezo.Services.i18n
{
    /// <summary>
    /// This class is put in general utilities in order to have the possibility to
    /// access the units from anywhere in the code
    /// </summary>
    public class CaldeviaCultureInfo : CultureInfo
    {
        public event EventHandler UnitSystemChanged;

        //Local variables
        UnitsDefinition _units;

        //Constructor
        public CaldeviaCultureInfo()
            : base(CultureInfo.InvariantCulture.LCID)
        {
            // The culture owns its units object and relays its change event as UnitSystemChanged.
            _units = new UnitsDefinition();
            _units.UnitsDefinitionChanged += new EventHandler(OnUnitsDefinitionChanged);
        }
        
        /// <summary>
        /// Gets the units
        /// </summary>
        public UnitsDefinition Units
        {
            get { return _units; }   
        }

        /// <summary>
        /// Gets or sets the number format for this class
        /// It makes sure that group separator is a space
        /// </summary>
        public override NumberFormatInfo NumberFormat
        {
            get 
            {
                // Forces a space as group separator on every read, so the culture always groups
                // digits as 1 000 000.
                base.NumberFormat.NumberGroupSeparator = " ";                
                return base.NumberFormat; 
            }
            set
            {
                // A null value throws here before the base setter is reached.
                value.NumberGroupSeparator = " ";
                base.NumberFormat = value;
            }
        }

        /// <summary>
        /// When a different unit system is selected this function will catch the event that
        /// triggers the change and initiate an update of the culture info content. Other classes
        /// and pages needs to subscribe to this classes event and define what should be done
        /// when the unit has changed
        /// </summary>
        /// <param name="sender">UnitsDefinition class</param>
        /// <param name="e">Empty event args</param>
        protected virtual void OnUnitsDefinitionChanged(object sender, EventArgs e)
        {
            if (UnitSystemChanged != null)
            {
                // The sender passed on is the UnitsDefinition, not this culture, so handlers can
                // cast it to read the new units.
                UnitSystemChanged(sender, e); // Recall that you need to pass a UnitsDefinition
            }
        }
    }
}
