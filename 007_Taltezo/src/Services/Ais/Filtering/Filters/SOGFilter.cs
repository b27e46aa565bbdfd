/*
 * Passes messages from vessels whose last reported speed over ground lies within an optional
 * minimum and maximum. Each position report updates a table keyed by MMSI: the vessel is added
 * when its speed is in range and removed otherwise. Any message then passes when its MMSI is in
 * the table, including a message that carries no speed.
 */
using System.Collections;
using System.Net;
using Taltezo.Services.Nmea;
using Taltezo.UI.Controls.AisFilters;
using Taltezo.Services.Conversion;
using Taltezo.Services.i18n;



namespace Taltezo.Services.Ais.Filtering.Filters {
	/* Configuration: minsog, maxsog (knots) */

	public class SOGFilter : GroupedFilter {

		private Hashtable ok_vessels;
		/// <summary>
		/// A value of -1 disables the bound. Bounds are stored in metres per second, while the
		/// configuration holds them in knots.
		/// </summary>
		private double minsog = -1;
		private double maxsog = -1;


		public SOGFilter() {
			ok_vessels = new Hashtable();
		}


		public override bool TransmitSentences(NmeaSentence[] sentences, AisMessage msg, IPAddress source) {
			if (msg==null) return false;

			if (msg is VdlMsg1 || msg is VdlMsg2 || msg is VdlMsg3) {
				if (SogOK(((VdlMsg1) msg).SOG))
					ok_vessels[msg.MMSI]="ok";
				else
					ok_vessels.Remove(msg.MMSI);
			}
			else if (msg is VdlMsg18) {
				if (SogOK(((VdlMsg18) msg).SOG))
					ok_vessels[msg.MMSI]="ok";
				else
					ok_vessels.Remove(msg.MMSI);
			}
			else if (msg is VdlMsg19) {
				if (SogOK(((VdlMsg19) msg).SOG))
					ok_vessels[msg.MMSI]="ok";
				else
					ok_vessels.Remove(msg.MMSI);
			}
			else if (msg is VdlMsg9) {
				if (SogOK(((VdlMsg9) msg).SOG))
					ok_vessels[msg.MMSI]="ok";
				else
					ok_vessels.Remove(msg.MMSI);
			}


			if (ok_vessels[msg.MMSI]!=null)
				return true;

			return false;
		}


		private bool SogOK(double sog) {
			// Both bounds are inclusive, so with minsog 2 and maxsog 5 the speeds 2 and 5 pass and
			// 5.1 is rejected.
			if (minsog<0 || sog>=minsog) {
				if (maxsog<0 || sog<=maxsog)
					return true;
			}
			return false;
		}


		public override FilterControl EditorControl {
			get {
				return new SOGControl();
			}
		}


		public override bool Configurable {
			get { return true; }
		}


		public override IDictionary Configuration {
			get {
				Hashtable s = new Hashtable();

				s["minsog"] = ENFormat.DoubleToString(Units.Mps2Knots(minsog), "0.0");

				s["maxsog"] = ENFormat.DoubleToString(Units.Mps2Knots(maxsog), "0.0");
                
				return s;
			}
		}


		public override void SetConfiguration(IDictionary settings) {
			minsog = GetDoubleSetting(settings, "minsog", -1);
			// Only positive values are converted, so a missing setting stays at -1 (disabled) and
			// a value of 0 stays 0.
			if(minsog>0){minsog=Units.Knots2mps(minsog);}

			maxsog = GetDoubleSetting(settings, "maxsog", -1);
			if(maxsog>0){maxsog=Units.Knots2mps(maxsog);}
		}
	}
}
