using Torlafen.DataTypes;


namespace Torlafen.SrvTools
{
    /// <summary>
    /// Dane uzytkownika do bazy
    /// </summary>
    public class UserDbData
    {
        /// <summary>
        /// Nullable, so a user that has no id yet can be told apart from one with id 0.
        /// </summary>
        public int?      IdUser;     // Id uzytkownika
        public string    Login;      // Login
        public string    Password;   // Haslo
        public string    UserName;   // Nazwa uzytkownika
        public string    BaseName;   // Nazwa bazy danych
        public EUserRightLevel UserRights; // Poziom praw uzytkownika
        public int       IdDbUser;   // Id uzytkownika w bazie
        public int       Status;     // Obecny status bazy
        public int       DBErrorCode;// Kod bledu bazy
        public int?      Grants;     // Uprawnienia uzytkownika
        /// <summary>
        /// Starts empty so it can be read without a null check.
        /// </summary>
        public string    ErrorString = "";// Kod bledu

        public UserDbData()
        {
            IdDbUser = 0;
        }
    }
}
