namespace Taltezo.UI.Drawing
{
    /// <summary>
    /// Map symbol shapes; Point is pinned to zero and the rest follow in declaration order.
    /// </summary>
    public enum SymbolShape
    {
        Point = 0,
        Wellhead,
        Ship,
        Rig,
        Jackup_3_Leg,
        Jackup_4_Leg,
        AtoN,
        Buoy,
        Seatrack,
        Custom,
        Rov,
        Transponder,
        // Own-ship symbols of the compass display
        TriangleShape,
        TriangleShapeFilled,
        ArrowShape,
        GhostShape,
        // Shapes the vessel and monitoring point screens of 008 choose from
        File,
        Gps,
        Gyroscope,
        MonitorPoint,
        MooringTug,
        Mru,
        Other,
        Scalable,
        Surface,
        Text
    }
}
