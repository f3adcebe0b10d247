using System.Xml.Serialization;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// Release channels; numbering starts at 1, so the default 0 matches no member.
    /// </summary>
    public enum VersionType
    {
        Official = 1,
        ReleaseCandidate = 2,
        Test = 3,
    }
}
