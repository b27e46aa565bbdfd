namespace Taltezo.Services.Configuration.Configlib
{
    /// <summary>
    /// The PICD protocol by which a Config reaches a NavEngine's configuration store.
    /// </summary>
    public class Picd
    {
    }
}
