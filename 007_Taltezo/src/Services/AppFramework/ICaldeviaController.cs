using System;
using System.ComponentModel;
using System.Windows.Forms;
using Taltezo.Services.AppFramework.Events;
using Taltezo.UI.Controls;
using Taltezo.UI.Views;

namespace Taltezo.Services.AppFramework
{
  //Delegate (function pointer) definition for functions which may verify the password for different lockable (configuration) items
  public delegate bool PasswordCheckingDelegate(SystemMode mode, string password);

  /// <summary>
  /// This is the main interface for applications, all application should implement this interface and these methods will be used by AppFilter
  /// </summary>
  public interface ICaldeviaController
  {
    /// <summary>
    /// This method will be called by ApplicationFilter when it has started the application
    /// </summary>
    /// <param name="type">ApplicationType</param>
    void Initialise(ApplicationType type);

    /// <summary>
    /// This method will be called by ApplicationFilter when it will shutdown this application
    /// </summary>
    void Shutdown();

    /// <summary>
    /// This method will be called by ApplicationFilter to add menus to the menubar
    /// </summary>
    /// <param name="menuBuilder">A pointer to MenuBuilder which can be used to add menus and buttons to the top menubar</param>
    void CreateMenus(IMenuBuilder menuBuilder);

    /// <summary>
    /// This property should be set to ApplicationInformation, which contains the necessarry information like ApplicationTitle and ApplicationIcon
    /// which will be used in top bar etc
    /// </summary>
    ApplicationInformation AppInfo { get; }    

    /// <summary>
    /// Return ApplicationContext container i.e. the ApplicationContext instant for this program.
    /// </summary>
    ApplicationContext AppContext { set; }

    /// <summary>
    /// This is the configurationtimeout in seconds, after a given amount of seconds has
    /// passed since last unlock of all the locked configurations, it will be locked
    /// automatically again after this amount of seconds passed.
    /// </summary>
    int ConfigurationTimeout { get; }


    /// <summary>
    /// This property is used to set the frequency of the hearbeat messages, hearbeatfrequency
    /// must be an integer between 100 and Int32.Max
    /// </summary>
    int HeartbeatFrequency { get; }
    /// <summary>
    /// This method is called once every period as defined by the HeartbeatFrequency. Every other
    /// method call in the contoller class from the external app should be done inside this methods
    /// this is done to make sure the application finishes what it is doing before doing anything else.
    /// </summary>
    void Heartbeat();
    
    /// <summary>
    /// Set the property to the implementing form such that it can synch with the GUI thread.
    /// </summary>
    ISynchronizeInvoke SynchronizingObject { set;}

    /// <summary>
    /// If implementing application does not provide a help, call ShowHelp (all methods have default implementation). Also disable "Help" menu button.
    /// </summary>
    void ShowHelp();

    /// <summary>
    /// Called before a system restart; keep the work short, since the restart continues after it
    /// returns.
    /// </summary>
    void RestartingSystem();
    /// <summary>
    /// Called before system shutdown, as a separate step from Shutdown, which closes this
    /// application.
    /// </summary>
    void ShuttingDownSystem();

    /// <summary>
    /// The controller builds the alarm manager around the view it is given, so that view must exist
    /// before this call.
    /// </summary>
    IAlarmController CreateAlarmManager(IAlarmView topbarpanel);
    /// <summary>
    /// Each call may return a new IDisposable manager; the caller owns it and must dispose it.
    /// </summary>
    IServerDebugManager CreateDebugManager();

    /// <summary>
    /// Every key goes through one entry point; implementations pick out the keys they handle and
    /// leave the rest.
    /// </summary>
    void HandleKeyPress(Keys key);
  }
}
