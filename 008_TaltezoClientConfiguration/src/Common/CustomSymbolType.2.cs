namespace Taltezo.ClientConfiguration.Common
{
    /// <summary>
    /// Custom Symbol type
    /// </summary>
    public enum CustomSymbolType
    {
        /// <summary>
        /// The explicit values fix the numeric form of each member.
        /// </summary>
        Image = 0,

        Text = 1,
    }
}
