namespace Taltezo.MiroRo.Drawing {

  #region AlarmCircleAnimationState

  /// <summary>
  /// Each colour has an Off and an On state, Off first; BlinkNone is 0 and therefore the default.
  /// </summary>
  public enum AlarmCircleAnimationState {

    // Blink = none
    BlinkNone ,

    // Blink = green
    BlinkGreenOff,
    BlinkGreenOn,

    // Blink = blue
    BlinkBlueOff,
    BlinkBlueOn,

    // Blink = yellow
    BlinkYellowOff,
    BlinkYellowOn,
    
    // Blink = red
    BlinkRedOff,
    BlinkRedOn

  }
  #endregion
}
