namespace Torlafen.Reports
{
    /// <summary>
    /// Index of a form message by who sends it (FormMessageArgs index); the windows that send a
    /// message on their own behalf pass -1.
    /// </summary>
    public enum EFormMessageSender
    {
        CurrentForm = -1
    }
}
