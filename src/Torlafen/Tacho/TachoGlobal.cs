using System.Drawing;

namespace Torlafen.Tacho
{
    /// <summary>
    /// What the vehicle and driver tables show alike: the colour of a switched-off automatic
    /// download and the text of a download state.
    /// </summary>
    static class TachoGlobal
    {
        public static readonly Color ColorAutoDwn = Color.LightGray;

        public static string TachoStatusString(TachoStatus status, int downloadedBytes)
        {
            switch (status)
            {
                case TachoStatus.Waiting:
                    return "oczekuje";
                case TachoStatus.Downloading:
                    return string.Format("pobieranie ({0} B)", downloadedBytes);
                case TachoStatus.Downloaded:
                    return "pobrano";
                case TachoStatus.Error:
                    return "błąd";
            }
            return ((int)status).ToString();
        }
    }
}
