/*
 * Shows a warning dialog with the given text, a localized warning caption, a single OK button and
 * a warning icon.
 */
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles.Services.Message
{
    public class MessageService : IMessageService
    {
        public void GenerateWarning(string message)
        {
            TorlafenMessageBox.Show(message,
                LC.Localizer["Messages.Warning"],
                MessageBoxButtons.OK,
                MessageBoxIconA.Warning);
        }
    }
}
