using Torlafen.Plugins;

namespace Torlafen.Kernel
{
    /// <summary>Handler of AGS.OnRefreshContentEvent: forms reload what the reason concerns.</summary>
    public delegate void FormRefreshDelegate(ERefreshReason reason, RefreshArgs args);
}
