namespace Torlafen.Plugins
{
  /// <summary>
  /// Commands of a global form message (FormMessageArgs with FormTarget 0 and
  /// EFormMessageType.Command) that the main window carries out itself; the value travels in
  /// FormMessageArgs.Command.
  /// </summary>
  public enum EAlarmGlobalCommands
  {
    /// <summary>Clears the busy marks of every window (MainForm's work watcher).</summary>
    ClearIconFlag = 1,
  }
}
