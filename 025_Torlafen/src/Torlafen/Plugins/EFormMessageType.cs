using System;
using System.Windows.Forms;

namespace Torlafen.Plugins
{
  /// <summary>
  /// Enumerator of type action from engine.
  /// </summary>
  public enum EFormMessageType
  {
    /// <summary>
    /// Type of message is unknown.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Set content is message from engine to plugin to set IContextContainer as content for plugin.
    /// </summary>
    SetContent,
    /// <summary>
    /// ContentNotify message is from engine to plugin to inform about other instance of plugin.
    /// </summary>
    ContentNotify,
    /// <summary>
    /// RefreshContent message is to request refreshing of content, for example if was changed setting of content or some data.
    /// </summary>
    RefreshContent
  }

}
