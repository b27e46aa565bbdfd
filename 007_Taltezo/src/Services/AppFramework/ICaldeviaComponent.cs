using System;

namespace Taltezo.Services.AppFramework
{
  public interface ICaldeviaComponent
  {
    /// <summary>
    /// Read-only, unlike ICaldeviaController, where AppContext can only be set.
    /// </summary>
    string Title { get; }
    ApplicationContext AppContext { get; }
    event EventHandler<CaldeviaComponentEventArgs> ComponentInitialised;
    event EventHandler<CaldeviaComponentEventArgs> ComponentShutdown;
  }
}
