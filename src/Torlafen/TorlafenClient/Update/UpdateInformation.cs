/*
 * Holds one update's details and derives its update number and whether installing must start now.
 */
using System;
using System.Windows.Forms;

namespace Torlafen.TorlafenClient.Update
{
    [Serializable]
    public class UpdateInformation
    {
        public string Version { get; set; }

        public string UpdateUrl { get; set; }

        public bool Mandatory { get; set; }

        public DateTime? UpdateDeadline { get; set; }

        public VersionType Type { get; set; }

        public bool NeedToDowngrade { get; set; }

        public int UpdateNumber
        {
            get
            {
                var version = Version.Split('.', '-');
                var lastIndex = Math.Min(3, version.Length - 1);
                return int.Parse(version[lastIndex]);
            }
        }

        public bool InstallImmediately
        {
            get
            {
                // A null deadline makes the comparison false, so a mandatory update without one
                // waits unless downgrading.
                return NeedToDowngrade || (Mandatory && UpdateDeadline <= DateTime.Now);
            }
        }
    }
}
