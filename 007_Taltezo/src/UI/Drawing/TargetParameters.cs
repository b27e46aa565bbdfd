/*
 * Holds the display options for one drawn target: flags such as selected, lost, marked, outline,
 * COG vector, path prediction and track plotting, plus the COG vector length. Every property is a
 * plain get and set with no validation or change notification, and all of them start as false or
 * zero.
 */
using Taltezo.Services.i18n;

namespace Taltezo.UI.Drawing {
	/// <summary>
	/// Summary description for TargetParameters.
	/// </summary>
	public class TargetParameters {
		#region Datamembers
		private bool activated;
		private bool cogvector;
		private bool prediction;
		private int coglength;
		private bool selected;
		private bool lost;
		private bool outline;
		private bool track;
		private bool trackpos;
		private bool marked;
		#endregion		


		#region Public properties
		public bool TrackPlotPositions	{
			get	{ return trackpos; }
			set { trackpos = value;}
		}

		public bool TrackPlot {
			get { return track; }
			set { track = value; }
		}

		public bool Outline {
			get { return outline; }
			set { outline = value; }
		}


		public bool Lost {
			get { return lost; }
			set { lost = value; }
		}


		public bool Selected {
			get { return selected; }
			set { selected = value; }
		}


		public bool Activated {
			get { return activated; }
			set { activated = value;}
		}


		public bool CogVector {
			get { return cogvector; }
			set { cogvector = value; }
		}


		public bool PathPrediction {
			get { return prediction; }
			set { prediction = value; }
		}


		/// <summary>
		/// Any int is accepted, including zero or a negative value.
		/// </summary>
		public int CogVectorLength {
			get { return coglength; }
			set { coglength = value; }
		}

		public bool Marked {
			get { return marked; }
			set { marked = value; }
		}
        #endregion


    /// <summary>
    /// Unlike the other properties, this is an auto-property with no named field; it also starts as
    /// false.
    /// </summary>
    public bool Opaque
    {
      get;
      set;
    }

	}
}
