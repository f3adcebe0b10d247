/*
 * Watches messages handed to PreFilterMessage and latches IsActive on the first key press or left
 * mouse click seen while the form is marked activated; it never consumes a message.
 */
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards
{
    public class FormRoadCardMessageFilter : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_LBUTTONDOWN = 0x0201; // Левая кнопка мыши нажата
        private bool isFormActivated;
        private bool isActive = false;

        public void SetFormIsActivated(bool isFormActivated)
        {
            this.isFormActivated = isFormActivated;
        }

        public bool IsActive => isActive;

        public void ClearIsActive()
        {
            isActive = false;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Once latched, the flag stays set whatever arrives, until ClearIsActive resets it.
            if (isActive)
            {
                return false;
            }

            if (isFormActivated)
            {
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_LBUTTONDOWN)
                {
                    isActive = true;
                }
            }

            return false; // продолжаем обработку сообщения
        }
    }
}
