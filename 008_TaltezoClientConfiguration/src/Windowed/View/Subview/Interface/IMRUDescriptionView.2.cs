/*
 * Sub-view contract exposing a single editable text annotation.
 */
namespace Taltezo.ClientConfiguration.Windowed.View.Subview.Interface
{
	public interface IMRUDescriptionView: ISubView
	{
        string Annotation { get; set; }
	}
}
