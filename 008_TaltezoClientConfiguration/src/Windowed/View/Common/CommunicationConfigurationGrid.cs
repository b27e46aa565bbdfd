/*
 * Shows interfaces as rows of a checkbox list with a status icon each, plus a row of status
 * pictures and a message label. Check events from the list are passed on unchanged to subscribers
 * of ItemCheck and ItemChecked. InterfaceSelected is raised both when a row becomes selected and
 * when the user presses on the row that is already selected. Between that mouse down and the
 * matching mouse up, further selection events are suppressed and the remembered row is reselected
 * on mouse up. IgnoreSelectionItem and SwapSelectionItem let callers redirect one selection to
 * another row.
 */
using System;
using System.Windows.Forms;
using Taltezo.UI.Drawing;

namespace Taltezo.ClientConfiguration.Windowed.View.Common
{
  public partial class CommunicationConfigurationGrid : UI.Controls.CaldeviaUserControl
  {
    /// <summary>
    /// Return status for each interface
    /// </summary>
    public enum Status
    {
      /// <summary>
      /// Disabled
      /// </summary>
      Disabled,

      /// <summary>
      /// OK
      /// </summary>
      OK,

      /// <summary>
      /// Warning
      /// </summary>
      Warning,


      /// <summary>
      /// Alarm
      /// </summary>
      Alarm
    }



    /// <summary>
    /// CommunicationConfigurationGrid constructor
    /// </summary>
    public CommunicationConfigurationGrid()
    {
      // Must run first, because UpdateImages reads interfaceList and the picture boxes created
      // here.
      InitializeComponent();
      UpdateImages();
      if (!DesignMode)
      {
        // Clears the "[Message]" placeholder text set in InitializeComponent.
        lblMessage.Text = String.Empty;
      }
      // Dispose removes this handler again, so the static event does not keep the control alive.
      CaldeviaColours.SystemColoursChanged += OnSystemColoursChanged;
    }

    /// <summary>
    /// Builds a new image list on every call, keyed by the Status names as strings, so Status.Alarm
    /// becomes the key "Alarm". The status pictures reuse the same resources, so the Error picture
    /// and Alarm rows show one image. Backgrounds are reread from CaldeviaColours, so a rerun picks
    /// up changed colours.
    /// </summary>
    private void UpdateImages()
    {
      var imageList = new ImageList();
      imageList.Images.Add(Status.Disabled.ToString(), UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeO));
      imageList.Images.Add(Status.OK.ToString(), UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeG));
      imageList.Images.Add(Status.Warning.ToString(), UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeY));
      imageList.Images.Add(Status.Alarm.ToString(), UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeR));
      imageList.ColorDepth = ColorDepth.Depth24Bit;
      imageList.TransparentColor = System.Drawing.Color.Transparent;
      interfaceList.SmallImageList = imageList;
      interfaceList.CheckBoxes = true;
      pictureError.Image = UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeR);
      pictureError.BackColor = CaldeviaColours.WindowBackground;
      pictureDisabled.Image = UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeO);
      pictureDisabled.BackColor = CaldeviaColours.WindowBackground;
      pictureOk.Image = UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeG);
      pictureOk.BackColor = CaldeviaColours.WindowBackground;
      pictureWarning.Image = UI.Drawing.CaldeviaImages.GetImage(global::Taltezo.ClientConfiguration.Properties.Resources.modeY);
      pictureWarning.BackColor = CaldeviaColours.WindowBackground;
    }

    private void OnSystemColoursChanged(object sender, EventArgs e)
    {
      // Rebuilds icons and backgrounds to follow the new colour scheme.
      UpdateImages();
    }

    /// <summary>
    /// Current Message ((text)
    /// </summary>
    public string Message
    {
      get
      {
        return lblMessage.Text;
      }
      set
      {
        lblMessage.Text = value;
      }
    }

    /// <summary>
    /// Raise this event if the user clicks a checkbox
    /// </summary>
    public event EventHandler<ItemCheckEventArgs> ItemCheck;

    private void OnItemCheckChanged(object sender, ItemCheckEventArgs e)
    {
      // With no subscribers the event is simply dropped.
      if (ItemCheck != null)
      {
        ItemCheck(sender, e);
      }
    }

    /// <summary>
    /// Raise this event if the user has checked or unchecked an item.
    /// </summary>
    public event EventHandler<ItemCheckedEventArgs> ItemChecked;

    private void OnItemCheckedChange(object sender, ItemCheckedEventArgs e)
    {
      if (ItemChecked != null)
      {
        ItemChecked(sender, e);
      }
    }

    /// <summary>
    /// The public event <see cref="InterfaceSelected"/> will raise events if an item is selected in the list.
    /// </summary>
    public event EventHandler<InterfaceSelectedEventArgs> InterfaceSelected;

    private void OnInterfaceSelected(object sender, InterfaceSelectedEventArgs e)
    {
      // Fires only when not suppressed and a row is selected, so deselection leaving the list
      // empty raises nothing.
      if (!_suppressInterfaceSelectEvent)
      {
        if (interfaceList.SelectedItems.Count > 0)
        {
          if (InterfaceSelected != null)
          {
            InterfaceSelected(sender, e);
          }
        }
      }
    }

    /// <summary>
    /// List off Interfaces
    /// </summary>
    public ListView.ListViewItemCollection Items
    {
      get
      {
        return interfaceList.Items;
      }
    }

    /// <summary>
    /// True from a mouse down on the already selected row until the next mouse up.
    /// </summary>
    private bool _suppressInterfaceSelectEvent = false;
    /// <summary>
    /// Row to reselect on mouse up; null when nothing is pending.
    /// </summary>
    private ListViewItem _currSelection = null;

    private void interfaceList_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      OnItemCheckChanged(sender, e);
    }

    private void interfaceList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      OnItemCheckedChange(sender, e);
    }

    private void interfaceList_MouseDown(object sender, MouseEventArgs e)
    {
      // Presses on empty list area are ignored.
      ListViewItem clickedItem = interfaceList.GetItemAt(e.X, e.Y);
      if (clickedItem == null)
      {
        return;
      }

      // Only a press on the current selection at X above 20 counts as a repeat selection. For
      // example, a press at X=50 on the selected row raises InterfaceSelected with AlreadySelected
      // true.
      if (interfaceList.SelectedItems.Count > 0 && clickedItem == interfaceList.SelectedItems[0] && e.X > 20)
      {
        _currSelection = interfaceList.SelectedItems.Count > 0 ? interfaceList.SelectedItems[0] : null;
        OnInterfaceSelected(sender, new InterfaceSelectedEventArgs(alreadySelected: true));
        // Set after raising the event, because OnInterfaceSelected drops events while this flag is
        // true.
        _suppressInterfaceSelectEvent = true;
      }
    }

    private void interfaceList_MouseUp(object sender, MouseEventArgs e)
    {
      if (_currSelection != null)
      {
        // Clears any other selection, then restores the remembered row as selected and focused.
        interfaceList.SelectedItems.Clear();
        _currSelection.Selected = true;
        _currSelection.Focused = true;
        _currSelection = null;
      }
      // Reset on every mouse up, even when no row was remembered.
      _suppressInterfaceSelectEvent = false;
    }

    private void OnItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
    {
      // Deselection events are ignored.
      if (e.IsSelected)
      {
        if (!ReferenceEquals(e.Item, IgnoreSelectionItem))
        {
          OnInterfaceSelected(sender, new InterfaceSelectedEventArgs(alreadySelected: false));
        }
        else
        {
          // Moves the selection to SwapSelectionItem and scrolls it to the top, then clears both
          // properties so the redirect happens once; callers therefore set both together.
          IgnoreSelectionItem.Selected = false;
          SwapSelectionItem.Selected = true;
          interfaceList.TopItem = SwapSelectionItem;
          IgnoreSelectionItem = null;
          SwapSelectionItem = null;
        }
      }
    }

    /// <summary>
    /// The Selected Item
    /// </summary>
    public ListViewItem SelectedItem
    {
      get
      {
        // MultiSelect is false, so at most one row is selected.
        if (interfaceList.SelectedItems.Count > 0)
        {
          return interfaceList.SelectedItems[0];
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// The item that is ignored when selected
    /// </summary>
    public ListViewItem IgnoreSelectionItem { get; set; }

    /// <summary>
    /// Row selected instead when IgnoreSelectionItem gets selected.
    /// </summary>
    public ListViewItem SwapSelectionItem { get; set; }
  }

  /// <summary>
  /// AlreadySelected is false for normal selection changes and true for a press on the row already
  /// selected.
  /// </summary>
  public class InterfaceSelectedEventArgs : EventArgs
  {
    public InterfaceSelectedEventArgs(bool alreadySelected)
    {
      AlreadySelected = alreadySelected;
    }

    /// <summary>
    /// True if the item was already selected when the user clicked on it.
    /// </summary>
    public bool AlreadySelected { get; private set; }
  }
}
