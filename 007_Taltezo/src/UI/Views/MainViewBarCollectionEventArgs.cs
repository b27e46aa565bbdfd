using System;

namespace Taltezo.UI.Views
{
	/// <summary>
	/// The bar a change of the main view bar collection is about.
	/// </summary>
	public class MainViewBarCollectionEventArgs : EventArgs
	{
		public MainViewBarCollectionEventArgs(MainViewBar bar)
		{
			Bar = bar;
		}

		public MainViewBar Bar { get; private set; }
	}
}
