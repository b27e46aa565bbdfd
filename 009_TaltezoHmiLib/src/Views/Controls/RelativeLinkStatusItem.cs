/*
 * Holds the state of one radio link in a status view and shows it in a tooltip. The tooltip gets
 * six labelled items keyed by string. The SerialNo, SlotNo, Frequency and VcuStatus setters look
 * up their item by the same key and push the new value into it. Serial, slot and frequency are
 * formatted as N/A unless InfoAvailable is set, and changing InfoAvailable rewrites those three
 * values. Target counts are kept only as fields, and the used count is not allowed above the
 * received count.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Taltezo.Services;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;
using Taltezo.Services.GeoLib;

using Taltezo.UI.Forms;
using Taltezo.UI.Drawing;

using Taltezo.HmiLib.Models;
using Taltezo.HmiLib.Models.DataEntities;
using Taltezo.HmiLib.VesselShape.View;
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.HmiLib.Views.StatusView;

namespace Taltezo.HmiLib.Views.Controls
{
    public class RelativeLinkStatusItem : LinkStatusItemBase
    {
        private int _targetsReceived;
        private int _targetsUsed;
        private UInt16 _serialNo;
        private UInt16 _slotNo;
        private UInt32 _frequency;
        private bool _infoAvailable;
        private LinkStatus _vcuStatus;

        public RelativeLinkStatusItem( int identifier ) : base( identifier, false )
        {
            // Target counts start at −1 and the other values at zero, with info unavailable and
            // VCU status unknown.
            _targetsReceived = -1;
            _targetsUsed = -1;
            _serialNo = 0;
            _slotNo = 0;
            _frequency = 0;
            _infoAvailable = false;
            _vcuStatus = LinkStatus.Unknown;
        }

        protected override void InitializeToolTip( Taltezo.UI.Forms.CaldeviaToolTip toolTip )
        {
            // The identifier strings given here are the keys the setters below pass to
            // GetToolTipItemByIdentifier, so the two must match exactly.
            toolTip.Size = new Size( 190, 100 );

            // LinkName
            CaldeviaToolTipLabelItem hdr1 = new CaldeviaToolTipLabelItem( "LinkName", new CaldeviaToolTipLabelItem.FormatValue( ValueFormatting.FormatLabel ), "Link:", LinkName );

            // SerialNo
            CaldeviaToolTipLabelItem hdr2 = new CaldeviaToolTipLabelItem( "SerialNo", new CaldeviaToolTipLabelItem.FormatValue( FormatSerialNo ), "Serial no:", SerialNo );

            // SlotNo
            CaldeviaToolTipLabelItem hdr3 = new CaldeviaToolTipLabelItem( "SlotNo", new CaldeviaToolTipLabelItem.FormatValue( FormatSlotNo ), "Slot no:", SlotNo );

            // Frequency
            CaldeviaToolTipLabelItem hdr4 = new CaldeviaToolTipLabelItem( "Frequency", new CaldeviaToolTipLabelItem.FormatValue( FormatFrequency ), "Frequency:", Frequency );

            // VCU Status
            CaldeviaToolTipLabelItem hdr5 = new CaldeviaToolTipLabelItem( "VcuStatus", new CaldeviaToolTipLabelItem.FormatValue( ValueFormatting.FormatStatus ), "VCU status:", VcuStatus );

            // LinkStatus
            CaldeviaToolTipLabelItem hdr6 = new CaldeviaToolTipLabelItem( "LinkStatus", new CaldeviaToolTipLabelItem.FormatValue( ValueFormatting.FormatStatus ), "Link status:", LinkStatus );

            // add tool tip items
            toolTip.AddToolTipItem( hdr1 );
            toolTip.AddToolTipItem( hdr2 );
            toolTip.AddToolTipItem( hdr3 );
            toolTip.AddToolTipItem( hdr4 );
            toolTip.AddToolTipItem( hdr5 );
            toolTip.AddToolTipItem( hdr6 );
        }

        public int TargetsReceived
        {
            get
            {
                return _targetsReceived;
            }
            set
            {
                _targetsReceived = value;
            }
        }

        /// <summary>
        /// A value above TargetsReceived is dropped silently, so TargetsReceived has to be updated
        /// first. With 5 received, setting 7 keeps the previous count, while 5 or less is stored.
        /// </summary>
        public int TargetsUsed
        {
            get
            {
                return _targetsUsed;
            }
            set
            {
                // _targetsUsed must be <= _targetsReceived
                if( value <= TargetsReceived )
                {
                    _targetsUsed = value;
                }
            }
        }

        public UInt16 SerialNo
        {
            get
            {
                return _serialNo;
            }
            set
            {
                _serialNo = value;
                // The value is stored and then copied to the tooltip item keyed SerialNo; SlotNo,
                // Frequency and VcuStatus follow the same pattern.
                CaldeviaToolTipLabelItem littemSerial = GetToolTipItemByIdentifier( "SerialNo" );
                littemSerial.Value = value;
            }
        }

        public UInt16 SlotNo
        {
            get
            {
                return _slotNo;
            }
            set
            {
                _slotNo = value;
                CaldeviaToolTipLabelItem littemSlot = GetToolTipItemByIdentifier( "SlotNo" );
                littemSlot.Value = value;
            }
        }

        public UInt32 Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                _frequency = value;
                CaldeviaToolTipLabelItem litemFrq = GetToolTipItemByIdentifier( "Frequency" );
                litemFrq.Value = value;
            }
        }


        public bool InfoAvailable
        {
            get
            {
                return _infoAvailable;
            }
            set
            {
                if( value != _infoAvailable )
                {
                    // The flag is stored before the values are rewritten because the format
                    // routines read it.
                    _infoAvailable = value;
                    // reassigns the values 
                    UInt16 snr = SerialNo;
                    // Each value is set to 0 and then back, so its tooltip item is assigned twice
                    // and ends with the unchanged value.
                    SerialNo = 0;
                    SerialNo = snr;
                    UInt16 slot = SlotNo;
                    SlotNo = 0;
                    SlotNo = slot;
                    UInt32 freq = Frequency;
                    Frequency = 0;
                    Frequency = freq;

                }
            }
        }

        public LinkStatus VcuStatus
        {
            get
            {
                return _vcuStatus;
            }
            set
            {
                _vcuStatus = value;
                CaldeviaToolTipLabelItem littemVcuStatus = GetToolTipItemByIdentifier( "VcuStatus" );
                littemVcuStatus.Value = value;
            }
        }

        //
        // Value formatting tool tip routines
        private string FormatFrequency( object value )
        {
            // Unboxing needs the boxed value to be exactly UInt32, which the Frequency setter
            // supplies. The conversion class is named in full because the Frequency property hides
            // it.
            UInt32 frequency = (UInt32)value;
            // The frequency helper supplies both the number and its unit, joined by a space in the
            // framework culture.
            if( InfoAvailable )
                return String.Format( ENFormat.FrameworkCulture, "{0} {1}"
                        , Taltezo.Services.Conversion.Frequency.FormatFrequency( frequency )
                        , Taltezo.Services.Conversion.Frequency.Unit( frequency ) );
            else
                return "N/A";
        }

        private string FormatSerialNo( object value )
        {
            // Shows N/A while information is unavailable, and otherwise shows the number in the
            // framework culture; FormatSlotNo works the same way.
            UInt16 snr = (UInt16)value;
            if( !InfoAvailable )
                return "N/A";
            return String.Format( ENFormat.FrameworkCulture, "{0}", snr );
        }

        private string FormatSlotNo( object value )
        {
            UInt16 slot = (UInt16)value;
            if( !InfoAvailable )
                return "N/A";
            return String.Format( ENFormat.FrameworkCulture, "{0}", slot );
        }



    }

}
