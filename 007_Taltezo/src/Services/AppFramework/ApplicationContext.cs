using System;
using System.Drawing;
using Taltezo.UI.Controls.MenuPanel;
using Taltezo.UI.Forms;
using Taltezo.UI.Views;

namespace Taltezo.Services.AppFramework
{
	/// <summary>
	/// What the framework hands to an application (ICaldeviaController.AppContext) and to its
	/// views (ComponentBase.AppContext): the main window, its menu panel and view slots, the
	/// screen size and the category of the system's data source.
	/// </summary>
	public class ApplicationContext
	{
		private SystemDataSourceCategory dataSourceCategory = SystemDataSourceCategory.Normal;

		/// <summary>
		/// Raised when DataSourceCategory takes a new value.
		/// </summary>
		public event EventHandler DataSourceCategoryChanged;

		public IMenuPanel InternalMenuPanel { get; set; }

		internal MainForm MainForm { get; set; }

		public Size ScreenSize { get; set; }

		public SystemDataSourceCategory DataSourceCategory
		{
			get { return dataSourceCategory; }
			set
			{
				if (dataSourceCategory != value)
				{
					dataSourceCategory = value;
					if (DataSourceCategoryChanged != null)
					{
						DataSourceCategoryChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Lets the main window close (it refuses every close until this is set).
		/// </summary>
		public bool AllowCloseMainForm
		{
			set { MainForm.AllowClose = value; }
		}

		/// <summary>
		/// The view in the main slot of the main window.
		/// </summary>
		public ComponentBase MainView
		{
			get { return MainForm.MainView; }
			set { MainForm.MainView = value; }
		}

		public ComponentBase TopRightView
		{
			get { return MainForm.TopRightView; }
			set { MainForm.TopRightView = value; }
		}

		public ComponentBase BottomRightView
		{
			get { return MainForm.BottomRightView; }
			set { MainForm.BottomRightView = value; }
		}
	}
}
