using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Taltezo.UI.Views
{
	/// <summary>
	/// The bars of the main view. Adding a bar puts its control into the main panel; every change
	/// of a bar or of the collection is reported, so that the main panel can be laid out again.
	/// </summary>
	public class MainViewBarCollection : IEnumerable<MainViewBar>, IDisposable
	{
		private readonly Panel panel;
		private readonly List<MainViewBar> bars = new List<MainViewBar>();

		public event EventHandler<MainViewBarCollectionEventArgs> BarVisibilityChanged;
		public event EventHandler<MainViewBarCollectionEventArgs> BarActiveChanged;
		public event EventHandler<MainViewBarCollectionEventArgs> BarLocationChanged;
		public event EventHandler<MainViewBarCollectionEventArgs> BarAdded;
		public event EventHandler<MainViewBarCollectionEventArgs> BarRemoved;
		public event EventHandler AllBarsRemoved;

		public MainViewBarCollection(Panel panel)
		{
			this.panel = panel;
		}

		public int Count
		{
			get { return bars.Count; }
		}

		public void Add(MainViewBar bar)
		{
			bars.Add(bar);
			bar.VisibleChanged += OnBarVisibleChanged;
			bar.ActiveChanged += OnBarActiveChanged;
			bar.LocationChanged += OnBarLocationChanged;
			bar.Control.Visible = bar.Visible && bar.Active;
			panel.Controls.Add(bar.Control);
			Raise(BarAdded, bar);
		}

		public bool Remove(MainViewBar bar)
		{
			if (!bars.Remove(bar))
			{
				return false;
			}
			Detach(bar);
			Raise(BarRemoved, bar);
			return true;
		}

		public void Clear()
		{
			foreach (MainViewBar bar in bars)
			{
				Detach(bar);
			}
			bars.Clear();
			if (AllBarsRemoved != null)
			{
				AllBarsRemoved(this, EventArgs.Empty);
			}
		}

		private void Detach(MainViewBar bar)
		{
			bar.VisibleChanged -= OnBarVisibleChanged;
			bar.ActiveChanged -= OnBarActiveChanged;
			bar.LocationChanged -= OnBarLocationChanged;
			panel.Controls.Remove(bar.Control);
		}

		private void OnBarVisibleChanged(object sender, EventArgs e)
		{
			Raise(BarVisibilityChanged, (MainViewBar)sender);
		}

		private void OnBarActiveChanged(object sender, EventArgs e)
		{
			Raise(BarActiveChanged, (MainViewBar)sender);
		}

		private void OnBarLocationChanged(object sender, EventArgs e)
		{
			Raise(BarLocationChanged, (MainViewBar)sender);
		}

		private void Raise(EventHandler<MainViewBarCollectionEventArgs> handler, MainViewBar bar)
		{
			if (handler != null)
			{
				handler(this, new MainViewBarCollectionEventArgs(bar));
			}
		}

		public IEnumerator<MainViewBar> GetEnumerator()
		{
			return bars.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public void Dispose()
		{
			foreach (MainViewBar bar in bars)
			{
				Detach(bar);
			}
			bars.Clear();
		}
	}
}
