/*
 * Loads notifications and their recipients for one measure object, plus the condition records that
 * notices depend on, through SqlStmt on the shared AGS.SqlConn connection. GetNoticeList runs two
 * queries in order. The first reads the notices in the sent state. The second reuses one prepared
 * statement per notice to attach each notice's recipients. GetWorkCOnditions and GetLocationCond
 * each build one NoticeWorkCond from the first row returned, or return null. On a SqlException all
 * three log it; the condition methods also show a message box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo.Log;
using Torlafen.Maps;
using static Torlafen.Kernel.AGS;
using Shared.Communication3;


namespace Torlafen.Status
{
    /// <summary>
    /// Holds one notification row together with its recipients; Recipients starts as an empty list,
    /// so callers can add to it without a null check.
    /// </summary>
    class BaseNotice
    {
        public int IdNotification;
        public int IdMeasureObject;
        public int IdUser;
        public byte State;
        public byte Type;
        public DateTime CreateTime;
        public int Period;
        /// <summary>
        /// Save sends this text as an XML parameter sized by its Length, so it must be non-null
        /// before saving.
        /// </summary>
        public string Params;
        public List<NoticeRecipient> Recipients = new List<NoticeRecipient>();
    }

    /// <summary>
    /// One condition on a parameter: its id, a comparison sign and the value to compare against.
    /// GetLocationCond fills only ParamID and leaves Sign and Value at their defaults.
    /// </summary>
    class NoticeWorkCond
    {
        public BoolSign Sign;
        public int ParamID;
        public decimal Value;
    }

    class BaseNoticeRead: BaseSMS
    {
        public BaseNoticeRead()
            : base()
        {
        }

        public bool Read(int idNotice)
        {
            return false;

        }

        // read notices list
        public List<BaseNotice> GetNoticeList(int idVehilce)
        {
            // Returns the sent notices of the given measure object, each with its recipients. It
            // returns an empty list when none match and null when a SqlException occurs, so
            // callers must tell the two apart.
            List<BaseNotice> lst = new List<BaseNotice>();
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT idNotification, creationTime, idUser, notifiType, period, params");
                s.Append("  FROM MObjectNotifications ");
                s.Append(" WHERE idMeasureObject = @idMo ");
                s.Append("   AND state = @state ");
                s.Append(" ORDER BY creationTime DESC");
                s.AddParameter("@idMo", System.Data.SqlDbType.Int, idVehilce);
                s.AddParameter("@state", System.Data.SqlDbType.TinyInt, NoticeState.SENDED);
                s.PrepareQuery();
                s.Execute();
                while (s.Read())
                {
                    BaseNotice nt = new BaseNotice();
                    nt.IdMeasureObject = idVehilce;
                    nt.IdNotification = s.GetInt32(0);
                    nt.CreateTime = s.GetDateTime(1);
                    // idUser is nullable; -1 marks a notice with no user.
                    if (!s.IsNull(2))
                        nt.IdUser = s.GetInt32(2);
                    else
                        nt.IdUser = -1;
                    nt.Type = s.GetInt8(3);
                    nt.Period = s.GetInt32(4);
                    nt.Params = s.GetString(5, "");
                    nt.State = (byte)NoticeState.SENDED;

                    // Rows arrive newest first, and each row after the first is inserted at the
                    // front, so the list ends oldest first. For example, rows at 10:00, 09:00 and
                    // 08:00 end up as 08:00, 09:00, 10:00.
                    if (lst.Count > 0)
                        lst.Insert(0, nt);
                    else
                        lst.Add(nt);
                }
                s.Close();

                // get recipients
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT idRecipient, msgType, RTRIM(cellPhone), RTRIM(mail), idPerson ");
                s.Append("  FROM NotificationRecipients ");
                s.Append(" WHERE idNotification = @idNotice ");
                // The parameter is declared without a value and filled by position with
                // SetValue(0, ...), so the statement is prepared once and executed per notice.
                s.AddParameter("@idNotice", System.Data.SqlDbType.Int);
                s.PrepareQuery();
                foreach (BaseNotice bn in lst)
                {
                    s.SetValue(0, bn.IdNotification);
                    s.Execute();
                    while (s.Read())
                    {
                        NoticeRecipient rcp = new NoticeRecipient();
                        rcp.IdRecipient = s.GetInt32(0);
                        rcp.MsgType = s.GetInt8(1);
                        // MsgType is a bit set. The phone is read only when the SMS bit is set and
                        // the mail only when the EMail bit is set; a recipient with both bits gets
                        // both.
                        if ((rcp.MsgType & (byte)NoticeType.SMS) == (byte)NoticeType.SMS)
                            rcp.CellPhone = s.GetString(2);
                        if ((rcp.MsgType & (byte)NoticeType.EMail) == (byte)NoticeType.EMail)
                            rcp.Mail = s.GetString(3);
                        if (!s.IsNull(4))
                            rcp.IDPerson = s.GetInt32(4);
                        bn.Recipients.Add(rcp);
                    }
                    // Only the reader is closed, so the prepared statement can run again for the
                    // next notice.
                    s.CloseReader();
                }
                s.Close();
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                lst = null;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return lst;
        }

        /// <summary>
        /// Finds an event condition on any parameter of the measure object. The condition must have
        /// started before the current UTC time, must not have stopped yet and must not be switched
        /// off, and its aggregate id must equal AGGR_NONE. Only the first row returned is used. It
        /// returns null when nothing matches or on a SqlException.
        /// </summary>
        internal NoticeWorkCond GetWorkCOnditions(int idMo)
        {
            NoticeWorkCond nwc = null;
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT ec.idParameter, ec.idSign, ec.value ");
                s.Append("  FROM EventConditions ec, Parameters p ");
                s.Append(" WHERE p.idParameter = ec.idParameter ");
                s.Append("   AND p.idMeasureObject = @idMo ");
                s.Append("   AND ec.start < GetUtcDate() ");
                s.Append("   AND (ec.stop IS NULL OR ec.stop > GetUtcDate())");
                s.Append("   AND ec.offFlag = 0 ");
                s.Append("   AND ec.idAggregateValue = @idAgg ");
                s.AddParameter("@idMo", System.Data.SqlDbType.Int, idMo);
                s.AddParameter("@idAgg", System.Data.SqlDbType.Int, (int)SystemAgregation.AGGR_NONE);
                s.PrepareQuery();
                s.Execute();
                if (s.Read())
                {
                    nwc = new NoticeWorkCond();
                    nwc.ParamID = s.GetInt32(0);
                    nwc.Sign = (BoolSign)s.GetInt8(1);
                    nwc.Value = s.GetDecimal(2);
                }
                s.Close();
                // Setting s to null after closing keeps the finally block from closing it again.
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.DbSaveError"] + ex.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return nwc;
        }

        /// <summary>
        /// Looks for a location-type parameter of the measure object that is not archived (archived
        /// 0 or NULL) and wraps its id in a NoticeWorkCond. It returns null when there is no such
        /// parameter or on a SqlException.
        /// </summary>
        internal NoticeWorkCond GetLocationCond(int idMo)
        {
            NoticeWorkCond nwc = null;
            SqlStmt s = null;

            try
            {
                s = new SqlStmt(Kernel.AGS.SqlConn);
                s.InitQuery();
                s.Append("SELECT p.idParameter ");
                s.Append("  FROM Parameters p ");
                s.Append(" WHERE p.idParamType = @idType ");
                s.Append("   AND p.idMeasureObject = @idMo ");
                s.Append("   AND (p.archived = 0 OR p.archived is NULL) ");
                s.AddParameter("@idMo", System.Data.SqlDbType.Int, idMo);
                s.AddParameter("@idType", System.Data.SqlDbType.Int, ParamTypes.PT_LOCATION);
                s.PrepareQuery();
                s.Execute();
                if (s.Read())
                {
                    nwc = new NoticeWorkCond();
                    nwc.ParamID = s.GetInt32(0);
                }
                s.Close();
                s = null;
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.DbSaveError"] + ex.Message, Torlafen.LangTools.LC.Localizer["Messages.SqlError"], System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.ERROR);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return nwc;
        }
    }
}
