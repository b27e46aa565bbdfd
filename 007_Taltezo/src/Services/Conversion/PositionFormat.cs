namespace Taltezo.Services.Conversion
{
  /// <summary>
  /// This enum is used to decribe how a geographic position should be represented as string, 
  /// 
  /// <param name="DecimalSeconds">Means that the position is represented in nn degrees, nn minutes, nn.nn seconds and its hemisphere (N,S,E or W) .</param>
  /// <param name="DecimalMinutes">Means that the position is represented as nn degrees, nn.nnn minutes and its hemisphere (N,S,E or W).</param>
  /// <param name="UTM">Means that the position is converted to UTM global in meters and represented as e.g. 606864.98 E 6714567.99 N.</param>
  /// </summary>
  public enum PositionFormat
  {
    /// <summary>
    /// UTM output depends on the UTM zone and zone-mode settings.
    /// </summary>
    DecimalSeconds, 
    DecimalMinutes, 
    UTM
  }
}
