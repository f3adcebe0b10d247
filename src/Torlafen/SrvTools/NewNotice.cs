/*
 * Mutable record describing a notice to create: target database and IdMO, notification id,
 * creation time, period, state, type, a parameter string and recipients. State and Type start
 * Undefined, and Recipients starts as an empty list, so callers can Add to it directly.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;

namespace Torlafen.SrvTools
{
    /// <summary>
    /// Struktura zawierająca dane nowo tworzonego powiadomienia.
    /// </summary>
    public class NewNotice  
    {
        public string DBName = "";
        public int IdMO = 0;
        public int IdNotificaton = 0;
        public DateTime CreateTime = DateTime.MinValue;
        public int Period = 0;
        public NoticeState State = NoticeState.Undefined;
        public NoticeType Type = NoticeType.Undefined;
        public String Params = "";
        public List<NoticeRecipient> Recipients = new List<NoticeRecipient>();
    }
}
