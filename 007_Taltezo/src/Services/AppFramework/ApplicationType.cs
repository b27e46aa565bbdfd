namespace Taltezo.Services.AppFramework
{
  public enum ApplicationType
  {
    // Full-screen mode will be used when the GUI is run together with the full navigation engine.
    FullScreen,
    // This mode will force application to run in the window, use it if you want to run this application together with some other SeaTrac applications (like FDP or SMARTM2)
    WindowedTaltezo,
    // This mode will see that application is run in the window. It should be used only while debugging!
    WindowedWindows
  }
}
