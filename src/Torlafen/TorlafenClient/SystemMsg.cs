/*
 * Keeps a dictionary of system messages from the database for the current user and shows those
 * that are due as modal windows over an owner form. CheckAndRun starts a BackgroundWorker at most
 * once per 200-second window. The worker first counts active, unexpired messages: if there are
 * none it clears the dictionary, otherwise it reloads the rows into it. The completed handler then
 * walks the dictionary and shows each message that is due, while MessageWindowIsActive stops
 * CheckAndRun from starting another load during that walk.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.DataTypes;

namespace Torlafen.TorlafenClient
{
    /// <summary>
    /// One message, holding the text in the language ActualizeDict chose. Interval is in seconds,
    /// and a null LastShowed means the message has never been shown.
    /// </summary>
    public class Message
    {
        public SqlInt32 IdMessage = -1;
        public SqlInt32 Interval = 0;
        public SqlDateTime ExpiryDate;
        public SqlInt32 ShowTime = 0;
        public SqlBoolean IsActive;
        public SqlInt32 IdMessageType = 0;
        public string MsgText;
        public string LangCode = "";
        public DateTime? LastShowed;
        public Image MsgImage;
        public bool OutSideDB;

        public Message() { }
    }

    public class SystemMsg
    {
        Form mOwner;
        const int CheckingIntervalSeconds = 200;

        Dictionary<int, Message> mMsgDict = new Dictionary<int, Message>();
        /// <summary>
        /// Starts five years in the past so that the first CheckAndRun call always starts a load.
        /// </summary>
        DateTime mLastRefresh = DateTime.Now.AddYears(-5);
         
        private BackgroundWorker PaymentWorker = new BackgroundWorker();

        /// <summary>
        /// True while the completed handler is showing dialogs. CheckAndRun won't start the worker
        /// during that time.
        /// </summary>
        private bool MessageWindowIsActive;

        public SystemMsg(Form owner)
        {
            mOwner = owner;
            PaymentWorker.DoWork += PaymentReadFromDb;
            PaymentWorker.RunWorkerCompleted += PaymentReadFromDbCompleted;
        }

        private void PaymentReadFromDb(object sender, DoWorkEventArgs e)
        {
                // With no active messages the dictionary is emptied, which also drops LastShowed,
                // so a message that comes back later counts as never shown.
                if (CheckMessages() == false)
                {
                    mMsgDict.Clear();
                    return;
                }
                ActualizeDict();
        }

        private void PaymentReadFromDbCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MessageWindowIsActive = true;
            foreach (Message m in mMsgDict.Values)
            {
                AnalizeShowingMsg(m);
            }
            MessageWindowIsActive = false;
        }

        public void CheckAndRun()
        {
            // Example: with the last refresh at second 0, a call at second 150 does nothing and a
            // call at second 201 reloads. A negative difference, caused by the clock moving back,
            // also reloads. mLastRefresh moves forward even when no worker is started, so that
            // window passes without a load.
            TimeSpan dif = DateTime.Now - mLastRefresh;
            int sec = (int)dif.TotalSeconds;

            if (sec > CheckingIntervalSeconds || sec < 0)
            {
                mLastRefresh = DateTime.Now;
                if (PaymentWorker.IsBusy == false && MessageWindowIsActive == false)
                {
                    PaymentWorker.RunWorkerAsync();
                }
            }
        }

        public void ClearMessages()
        {
            mMsgDict.Clear();
            mLastRefresh = DateTime.Now.AddYears(-5); //ustawiamy na bardzo stara date aby wymusic powtorne sprawdzenie
        }

        /// <summary>
        /// Checks run in this order: type-1 license exclusion, inactive, shown once already, first
        /// show, then repeat. Repeats are timed from when the last dialog closed. Example: with
        /// Interval 3600 and a dialog closed at second 100, the message shows again at the first
        /// walk after second 3700.
        /// </summary>
        private void AnalizeShowingMsg(Message msg)
        {
          
            #region Wykluczenie wiadomosci jezeli wyswietlana bez zalogowania i licencja na test
                  // Type 1 messages are skipped under a licence whose BaseName is
                  // "Torlafen_AllBases".
                  if (msg.IdMessageType == 1 && AGS.LicenseKey.BaseName == "Torlafen_AllBases")
                  {
                      return;    
          }
            #endregion

            // komunikat nieaktywny
            if (!msg.IsActive) return;

            // komunikat bez interval b i uruchamiany jest raz,
            if (msg.Interval == 0 && msg.LastShowed != null)
                return;

            // jezeli jeszcze ani razu nie byla wyswietlona to uruchamiamy komunikat
            if (msg.LastShowed == null)
            {
                msg.LastShowed = DateTime.Now;
                ShowMessage(msg);
                return;
            }
            
            // msg byla juz wyswietlona i interval jest nadal większy od zera
            if (msg.LastShowed != null && msg.Interval > 0)
            {
               
                TimeSpan dif = DateTime.Now - msg.LastShowed.Value;
                int sec = (int)dif.TotalSeconds;
                // A negative difference, caused by the clock going back, also shows the message
                // again.
                if (sec > msg.Interval || sec < 0)
                {
                    ShowMessage(msg);
                }
                return;
            }
        }

        private void ShowMessage(Message msg)
        {
            Form window = null;
            // Only the listed types open a window. Any other type, or an advertisement without an
            // image, shows nothing here and leaves LastShowed unchanged.
            switch ((MessageTypes)msg.IdMessageType.Value) 
            {
                case MessageTypes.ExitApplication: // wiadomosc krytyczna
                case MessageTypes.LastInfo:
                case MessageTypes.System: // wiadomosc systemowa 
                    window = new FormTextMsg(msg);
                    break;
                case MessageTypes.Advertisment: // wiadomosc reklamowa 
                    if (msg.MsgImage == null)
                        return;
                    window = new FormAdvMsg(msg);
                    break;

            }

            if (window == null)
                return;

            window.ShowDialog(mOwner);
            // ShowDialog blocks until the user closes the window, so this timestamp is when the
            // window closed, not when it opened.
            msg.LastShowed =  DateTime.Now;
        }

        private bool CheckMessages()
        {
            SqlStmt stmt = null;
            bool exists = false;
            SqlConnection conn = null;
            try
            {
                // The connection taken from AGS.SqlConn is handed back through SqlConnMgr.Unlock
                // in finally on every path, including the early return false.
                conn = AGS.SqlConn;
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                stmt.Append(" SELECT COUNT(*) FROM Messages WHERE isActive > 0 AND (expiryDate > GETUTCDATE() OR expiryDate is null) ");
                stmt.PrepareQuery();
                stmt.Execute();
                exists = stmt.Read();
                // True only when a row came back and its count is above zero. Errors are logged
                // and count as false, which empties the dictionary just like an empty result.
                exists = exists && stmt.GetInt32(0) > 0;
                stmt.Close();
            }
            catch (Exception e)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error,e);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }
            return exists;
        }

        private void DeactiveAllMessages()
        {
            foreach (Message m in mMsgDict.Values)
            {
                m.IsActive = false;
            }
        }
     
        /// <returns> true jezeli komunikaty zostaly odczytane, false w przypadku bledu bazy danych</returns>
        private bool ActualizeDict()
        {
            // Every cached entry is first marked inactive. Only messages the query still returns
            // are set active again, so expired, withdrawn or user-hidden ones stay in the
            // dictionary but are skipped when messages are shown.
            DeactiveAllMessages();
            string LangCode = LangTools.LC.Localizer.LangCode;
            int ActualMsgId = -1;
            int IdMessage = -1;


            SqlConnection conn = null;
            SqlStmt stmt = null;
            try
            {
                conn = AGS.SqlConn;
                stmt = new SqlStmt(conn);

                // The LEFT JOIN gives one row per text language, or a single row with null text.
                // Rows are ordered by id, so all rows of one message are next to each other, and
                // ActualMsgId tracks which message is current.
                stmt.Query =
                    @" SELECT m.idMessage, m.interval, m.expirydate, m.showTime, m.isActive, m.idMessageType, mt.msgText, mt.langCode, mt.msgImage
        FROM Messages m 
        LEFT JOIN  MessageText mt ON m.idMessage = mt.idMessage 
        WHERE m.isActive > 0 AND (m.expiryDate > GETUTCDATE() OR m.expiryDate is null) 
        AND m.idMessage NOT IN(Select mh.idMessage FROM MessageHide mh WHERE mh.idUser = @idUser )
        ORDER BY m.idMessage, mt.langCode ";

                stmt.AddParameter("@idUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);

                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    IdMessage = stmt.GetInt32(0);
                    // For later rows of the same message, a row matching the UI language always
                    // wins. Otherwise a row replaces the text only when the current text doesn't
                    // match. Example with UI "en": rows de, pl end as pl; rows en, pl stay en;
                    // rows de, fr end as fr. Matching uses Contains, so it is a substring test.
                    if (ActualMsgId == IdMessage)  //jezeli komunikat byl juz odczytany
                    {
                        //sprawdzamy czy jezyk jest inny niz w zaczytanym wczesniej komunikacie
                        Message msg = null;
                        if (mMsgDict.TryGetValue(IdMessage, out msg))
                        {
                            string newLang = stmt.GetString(7, "").Trim();
                            //zmieniamy jezyk komunikatu na lang podany w ustwieniach jezeli taki komunikat istnieje
                            if (newLang.Contains(LangCode))
                            {
                                msg.MsgText = stmt.GetString(6, "").Trim();
                                msg.LangCode = stmt.GetString(7, "").Trim();
                                msg.MsgImage = ToImage(stmt.GetBinary(8, null));
                            }
                            else
                            {
                                //sprawdzamy czy jest jakis komunikat po polsku
                                if (newLang.Contains("pl") && !msg.LangCode.Contains(LangCode))
                                {
                                    msg.MsgText = stmt.GetString(6, "").Trim();
                                    msg.LangCode = stmt.GetString(7, "").Trim();
                                    msg.MsgImage = ToImage(stmt.GetBinary(8, null));
                                }
                                // jakis komunikat jest w innym jezyku i nie ma komunikatu w LangCode
                                if (!newLang.Contains("pl") && !msg.LangCode.Contains(LangCode))
                                {
                                    msg.MsgText = stmt.GetString(6, "").Trim();
                                    msg.LangCode = stmt.GetString(7, "").Trim();
                                    msg.MsgImage = ToImage(stmt.GetBinary(8, null));
                                }

                            }
                        }
                        continue;
                    }

                    //aktualizujemy liste komunikatow
                    ActualMsgId = IdMessage;

                    Message m = null;
                    // A message already in the dictionary has all its fields refreshed but keeps
                    // LastShowed, so its repeat schedule carries on across reloads.
                    if (mMsgDict.TryGetValue(IdMessage, out m))
                    {
                        m.Interval = stmt.GetInt32(1);
                        m.ExpiryDate = stmt.GetSqlDateTime(2);
                        m.ShowTime = stmt.GetInt32(3);
                        m.IsActive = stmt.GetBoolean(4);
                        m.IdMessageType = stmt.GetInt32(5);
                        m.MsgText = stmt.GetString(6, "").Trim();
                        m.LangCode = stmt.GetString(7, "").Trim();
                        m.MsgImage = ToImage(stmt.GetBinary(8, null));
                        continue;
                    }

                    m = new Message();
                    m.IdMessage = ActualMsgId;
                    m.Interval = stmt.GetInt32(1);
                    m.ExpiryDate = stmt.GetSqlDateTime(2);
                    m.ShowTime = stmt.GetInt32(3);
                    m.IsActive = stmt.GetBoolean(4);
                    m.IdMessageType = stmt.GetInt32(5);
                    m.MsgText = stmt.GetString(6, "").Trim();
                    m.LangCode = stmt.GetString(7, "").Trim();
                    m.MsgImage = ToImage(stmt.GetBinary(8, null));
                    // A new entry starts with LastShowed null, so AnalizeShowingMsg shows it on
                    // the next walk.
                    m.LastShowed = null;

                    mMsgDict.Add(ActualMsgId, m);
                }
                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error,e);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }
            return true;
        }

        private Image ToImage(byte[] data)
        {
            if (data == null)
                return null;
            // The stream is not disposed, because GDI+ needs a Bitmap's source stream to stay open
            // for as long as the Bitmap exists.
            MemoryStream ms = new MemoryStream(data);
            return new Bitmap(ms);
        }

    }

}
