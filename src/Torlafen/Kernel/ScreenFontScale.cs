namespace Torlafen.Kernel
{
  /// <summary>
  /// Možné velikosti fontů na obrazovce.
  /// </summary>
  public enum ScreenFontScale
  {
    /// <summary>
    /// Unknown is the default value, so a scale that was never set reads as Unknown rather than
    /// Normal.
    /// </summary>
    Unknown,
    Normal,
    Big,
    Large
  }
}
