namespace GoogleMobileAds.Api
{
  /// Gender.
  public enum Gender : int
  {
    /// Unknown gender.
    Unknown = 0,
    /// Male gender.
    Male = 1,
    /// Female gender.
    Female = 2
  };
}
