using System.Windows.Forms;

namespace Taltezo.ClientConfiguration.Common.View
{
	/// <summary>
	/// Base contract for views that expose a window title.
	/// </summary>
	public interface IViewBase
	{
        /// <summary>
        /// Window title
        /// </summary>
        string Title { get; }
	}
}
