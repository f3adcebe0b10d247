/*
 * Image keys in four states (Normal, Gray, Active, Hover), each in seven sizes, numbered 0 to 27
 * in blocks of seven. For example, Active24 is 2·7+2 = 16.
 */
namespace Torlafen.Plugins
{
  /// <summary>
  /// High level component.
  /// </summary>
  public enum EFormImage
  {
    Normal16 = 0,
    Normal20,
    Normal24,
    Normal32,
    Normal48,
    Normal64,
    Normal128,
    Gray16,
    Gray20,
    Gray24,
    Gray32,
    Gray48,
    Gray64,
    Gray128,
    Active16,
    Active20,
    Active24,
    Active32,
    Active48,
    Active64,
    Active128,
    Hover16,
    Hover20,
    Hover24,
    Hover32,
    Hover48,
    Hover64,
    Hover128,
  }
}
