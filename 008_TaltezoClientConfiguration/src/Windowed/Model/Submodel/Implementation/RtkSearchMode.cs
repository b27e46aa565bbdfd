namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    /// <summary>
    /// Trades integer fix speed against reliability; NORMAL is the usual choice.
    /// </summary>
    public enum RtkSearchMode
    {
        SAFE,       // Use ambiguity search less frequently.
        NORMAL,     // Optimal choice in most cases.
        FAST        // May possibly give integer fix in cases where the NORMAL mode succeeds in delivering a float solution.
    }
}
