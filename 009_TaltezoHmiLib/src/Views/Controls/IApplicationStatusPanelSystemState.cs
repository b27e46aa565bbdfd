/*
 * A status panel system state supplies a label text and a background colour.
 */
using Taltezo.UI.Drawing;

namespace Taltezo.HmiLib.Views.Controls {
  public interface IApplicationStatusPanelSystemState {
    string LabelText
    {
      get;
    }
    CaldeviaColourTypes BackgroundColour
    {
      get;
    }
  }
}
