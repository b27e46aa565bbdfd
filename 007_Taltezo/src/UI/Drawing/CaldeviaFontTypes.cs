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
        LogoLarge,
        // Roles the screens of the other parts use; unlisted in CaldeviaFonts.GetFont they get the Small font.
        Normal,
        Arial,
        Bold_Small,
        BoldText,
        NormalText,
        BoldDefault,
        ForceNormal,
        Bold9,
        Bold,
        SubHeader,
        ItemText,
        Default9,
        Standard,
        Italic
    }
}
