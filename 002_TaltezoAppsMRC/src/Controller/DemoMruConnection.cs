namespace Taltezo.Apps.MRC.Controller
{
    /// <summary>
    /// MRU 5+ demo: the base demo's answers on the folder "DemoMru".
    /// </summary>
    internal class DemoMruConnection : DemoConnection
    {
        public DemoMruConnection() : base("DemoMru")
        {
        }
    }
}
