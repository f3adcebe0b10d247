namespace Torlafen.DataTypes
{
    /// <summary>
    /// Notice kinds (1 start, 2 stop, 3 area entry, as FNotice saves them), and the recipient
    /// channel bits of NoticeRecipient.MsgType (1 e-mail, 2 SMS, 8 push).
    /// </summary>
    public enum NoticeType
    {
        Undefined = 0,
        OnStartMove = 1,
        OnStopMove = 2,
        OnEnterArea = 3,
        EMail = 1,
        SMS = 2,
        PUSH = 8,
    }
}
