namespace Torlafen.TorlafenClient
{
    /// <summary>Fixed names the client uses.</summary>
    internal static class Constants
    {
        internal static class Client
        {
            /// <summary>The client's key under HKEY_CURRENT_USER (MainForm.SetLastUsedUpdateProtocol writes it).</summary>
            public const string ClientRegistryPath = "SOFTWARE\\Lannobex\\BradeZa";

            /// <summary>Value of that key holding the update protocol last used.</summary>
            public const string LastUsedUpdateProtocolKey = "UpdateProtocol";
        }
    }
}
