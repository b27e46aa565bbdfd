using System;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.View
{
  /// <summary>
  /// EventArgs for the SelectionBoxEvents associated with an IConfigurationScreenObject
  /// </summary>
  public class SelectionBoxEventArgs: EventArgs
  {
    /// <summary>
    /// Both values are set only in the constructor and have no setters. The owner is stored as
    /// given, without a null check.
    /// </summary>
    private IConfigurationScreenObject _owner;
    private SelectionBoxActions _action;
    /// <summary>
    /// Constructs a new SelectionBoxEventArgs for the given IConfigurationScreenObject
    /// and the given SelectionBoxAction
    /// </summary>
    /// <param name="owner">object owning the selection box</param>
    /// <param name="action">the action that the user wants to perform</param>
    public SelectionBoxEventArgs(IConfigurationScreenObject owner, SelectionBoxActions action)
    {
      _owner = owner;
      _action = action;
    }
    /// <summary>
    /// The owner object of the associated selection box event
    /// </summary>
    public IConfigurationScreenObject Owner
    {
      get { return _owner; }
    }

    /// <summary>
    /// The action that the user wants to perform on the owner object
    /// </summary>
    public SelectionBoxActions Action
    {
      get { return _action; }
    }
  }
}
