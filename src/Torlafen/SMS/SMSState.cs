namespace Torlafen.SMS
{
    /// <summary>
    /// Stan wiadomości
    /// </summary>
    public enum SMSState : byte
    {
        New = 0,		//Nowa, jeszcze nie wysłana
        Sended = 1,		//wysłana
        Error = 2,		//nie dało się wysłać
    }
}
