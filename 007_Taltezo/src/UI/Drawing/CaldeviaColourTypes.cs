namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// Colour roles used across the UI; values are implicit, so inserting a member renumbers every
    /// member after it.
    /// </summary>
    public enum CaldeviaColourTypes
    {
        LightBackground,
        DarkBackground,
        DarkDarkLine,
        ControlText,
        ControlBackground,
        DisabledControlText,
        LabelText,
        MenuHighlight,
        EmergencyColour,
        EmergencyText,
        AlarmColour,
        AlarmText,
        WindowBackground,
        UnsafeBackground,
        UnsafeForeground,
        SafeBackground,
        SafeForeground,
        CautionBackground,
        CautionForeground,
        AttentionBackground,
        CautionGraph,
        WarningColour,
        WarningText,
        InfoColour,
        InfoText,
        MenuBackground,
        Value,
        DialogBackground,
        ChartBackground,
		WindColour,
		SimulationColour,
		SelectedTargetColour,
        GraphColour1,
        GraphColour2,
        SubmergedColour
	}
}
