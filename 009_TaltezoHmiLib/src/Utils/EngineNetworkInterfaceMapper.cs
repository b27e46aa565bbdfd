namespace Taltezo.Services.Conversion
{
    /// <summary>
    /// Operating systems of a NAV Engine; each has its own table of physical interface names
    /// (NavEngineInterfaceMapper.InitializeOffline).
    /// </summary>
    public static class EngineNetworkInterfaceMapper
    {
        public enum EOS
        {
            Standard,
            Linux,
            Advanced,
            GNSS,
            MRC,
            BUDGET_NAV,
            BUDGET_INS
        }
    }
}
