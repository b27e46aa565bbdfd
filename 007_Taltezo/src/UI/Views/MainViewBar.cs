using System;
using System.Windows.Forms;

namespace Taltezo.UI.Views
{
	/// <summary>
	/// A bar shown above or below the main view, taking its height from the main view. An
	/// auto-sized bar gets the standard bar height; otherwise Height is a fraction of the main
	/// panel's height. Only bars that are both Visible and Active take space.
	/// </summary>
	public class MainViewBar
	{
		private MainViewBarLocation location;
		private bool visible = true;
		private bool active = true;

		internal event EventHandler LocationChanged;
		internal event EventHandler VisibleChanged;
		internal event EventHandler ActiveChanged;

		public MainViewBar(Control control, MainViewBarLocation location)
		{
			Control = control;
			this.location = location;
			AutoSize = true;
		}

		public Control Control { get; private set; }

		public bool AutoSize { get; set; }

		public double Height { get; set; }

		public MainViewBarLocation Location
		{
			get { return location; }
			set
			{
				if (location != value)
				{
					location = value;
					Raise(LocationChanged);
				}
			}
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				if (visible != value)
				{
					visible = value;
					Control.Visible = visible && active;
					Raise(VisibleChanged);
				}
			}
		}

		public bool Active
		{
			get { return active; }
			set
			{
				if (active != value)
				{
					active = value;
					Control.Visible = visible && active;
					Raise(ActiveChanged);
				}
			}
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
