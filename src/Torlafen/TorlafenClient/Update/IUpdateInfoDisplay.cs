using System.Windows.Forms;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// Modal update information dialog shown over an owner window.
    /// </summary>
    internal interface IUpdateInfoDisplay
    {
        DialogResult ShowDialog(IWin32Window owner);
    }
}
