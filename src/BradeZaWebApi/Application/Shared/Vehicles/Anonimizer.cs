/*
 * Masks text such as vehicle names by keeping a few edge characters and filling the middle with x,
 * unless a process-wide switch turns masking off. ETollDevice is a separate plain record of a
 * vehicle's device and registration fields, with a one-line text form.
 */
namespace BradeZaWebApi.Application.Shared.Vehicles
{
    using System;
    using System.Text;

    public class Anonimizer
    {
        /// <summary>
        /// The source of x characters; masked runs are cut from it, so a run is never longer than
        /// this string.
        /// </summary>
        private static string Xs = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
        /// <summary>
        /// Static and shared by every caller in the process, so setting Disabled changes the output
        /// of all Convert and ConvertPhoto calls.
        /// </summary>
        private static bool Disabled_ = false;

        public static bool Disabled
        {
            get { return Disabled_; }
            set { Disabled_ = value; }
        }

        public static string Convert(string text)
        {
            if (Disabled_)
                return text;
            // Null, empty and one-character text comes back unchanged.
            if (String.IsNullOrEmpty(text) || text.Length < 2)
                return text;

            var result = new StringBuilder();
            // Text of two to four characters keeps only its first character, so "ABCD" becomes
            // "Axxx".
            if (text.Length <= 4)
            {
                result.Append(text.Substring(0, 1));
                result.Append(Xs.Substring(0, text.Length - 1));
                return result.ToString();
            }
            // Longer text keeps two characters at each end, so "ABCDEFG" becomes "ABxxxFG"; past
            // the cap the middle run is cut short and the result is shorter than the input.
            result.Append(text.Substring(0, 2));
            result.Append(Xs.Substring(0, Math.Min(text.Length - 4, Xs.Length)));
            result.Append(text.Substring(text.Length - 2, 2));
            return result.ToString();
        }

        /// <summary>
        /// While masking is on, any photo data is replaced by an empty string.
        /// </summary>
        public static string ConvertPhoto(string b64string)
        {
            if (Disabled_)
                return b64string;

            return "";
        }
    }

    public class ETollDevice
    {
        public int IdVehicle { get; set; }
        public string SentGeoId { get; set; }
        public string BusinessNumber { get; set; }
        public string DevicePin { get; set; }
        public bool RegisterSentGeo { get; set; }
        public bool RegisterEToll { get; set; }

        /// <summary>
        /// Lists id, SentGeo id, business number and PIN, but not the two registration flags.
        /// </summary>
        public override string ToString()
        {
            return string.Format("IdVehicle:{0}, SentGeoId:{1}, BusinessNumber:{2}, DevicePin:{3} ", IdVehicle, SentGeoId, BusinessNumber, DevicePin);
        }
    }
}
