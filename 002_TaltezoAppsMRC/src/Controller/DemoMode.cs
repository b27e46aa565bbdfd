namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// The demo the operator chose; None means a sensor on the network.
    /// </summary>
    public enum DemoMode
    {
        None,
        Mru,
        MgcCompass
    }
}
