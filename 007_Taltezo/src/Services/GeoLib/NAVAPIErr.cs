namespace Taltezo.Services.GeoLib
{
    /// <summary>
    /// Result codes of the navigation API, expressed through the geodesy results they share.
    /// </summary>
    public static class NAVAPIErr
    {
        public const GeocalcResult NO_ERROR = GeocalcResult.Success;
    }
}
