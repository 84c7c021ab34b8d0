namespace GoogleMobileAds.Api
{
  /// Ad position.
  public enum AdPosition : int
  {
    /// Display at top.
    Top = 0,
    /// Display at bottom.
    Bottom = 1
  };
}
