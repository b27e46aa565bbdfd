namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// Font roles; values are implicit, so reordering changes any stored ordinal.
    /// </summary>
    public enum CaldeviaFontTypes
    {
        Tiny,
        Small,
        SmallBold,
        Medium,
        Large,
        AlarmSmall,
        AlarmMedium,
        AlarmLarge,
        LogoLarge
    }
}
