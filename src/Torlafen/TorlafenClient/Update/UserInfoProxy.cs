/*
 * Supplies the license key's client identifier, and a user name that prefers the API login, then
 * the current user's login, or empty without a user.
 */
namespace Torlafen.TorlafenClient.Update
{
    internal class UserInfoProxy
    {
        public string ClientId
        {
            get { return Kernel.AGS.LicenseKey.ClientID; }
        }

        public string UserName
        {
            get
            {
                if (!string.IsNullOrEmpty(Kernel.AGS.ApiLogin))
                {
                    return Kernel.AGS.ApiLogin;
                }

                return Kernel.AGS.Glob.User == null ? string.Empty : Kernel.AGS.Glob.User.Login;
            }
        }
    }
}
