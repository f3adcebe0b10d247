/*
 * Writes one fuel-parameter aggregation to the database through stored procedures, either creating
 * a new aggregation, continuing the current one into a new record, or modifying the current one.
 * The caller fills the public fields and ChangeType, then calls Save, which hands off to one of
 * three private methods. Each method calls Update on the aggregation's configuration and opens a
 * statement on AGS.SqlConn with a transaction. It then binds parameters from Aggregation and the
 * id fields, runs the procedure and commits. Creating and continuing write the id returned by the
 * procedure into Aggregation.IdFuelAggregation; on a SqlException each method logs it, shows a
 * localized error, rolls back and returns false.
 */
namespace Torlafen.Service
{
    using System;
    using Torlafen.Kernel;
    using System.Data;
    using static Torlafen.Kernel.AGS;
    using System.Windows.Forms;
    using Torlafen.DBTools;
    using Torlafen.LangTools;
    using System.Data.SqlClient;
    using FentaTo.Log;
    using System.Data.SqlTypes;

    class BaseFuelParamsWriter
    {
        public SqlInt32 IdMeasureObject;
        /// <summary>
        /// Parameter the aggregation belongs to; the create and continue paths send it, the update
        /// path does not.
        /// </summary>
        public SqlInt32 IdFuelParameter;
        public SqlInt32 IdCurrentAggregation;
        /// <summary>
        /// Supplies the configuration XML, the start and stop times, the off flag and the
        /// aggregated-value id; after a successful create or continue, its IdFuelAggregation holds
        /// the new record's id.
        /// </summary>
        public AggregationParams Aggregation;
        public AggChangeType ChangeType;

        /// <summary>
        /// Returns true only when the chosen procedure ran and the commit was reached. It returns
        /// false on a database error, or when ChangeType is not one of the three handled values.
        /// Exceptions other than SqlException are not caught by the writer methods and reach the
        /// caller.
        /// </summary>
        public bool Save()
        {
            switch (ChangeType)
            {
                case AggChangeType.AddNew:
                    return SaveNewAggregation();
                case AggChangeType.Continue:
                    return ContinueCurrent();
                case AggChangeType.Update:
                    return UpdateAggregation();
                default:
                    return false;
            }
        }

        bool SaveNewAggregation()
        {
            SqlStmt lStmt = null;

            try
            {
                // Update runs before XmlConfguration is read, so the string bound to @params is
                // the one present after that call; all three writers keep this order.
                Aggregation.Configuration.Update();
                String lConfig = Aggregation.Configuration.XmlConfguration;

                lStmt = new SqlStmt(AGS.SqlConn);
                lStmt.BeginTransaction();

                lStmt.CommandType = CommandType.StoredProcedure;
                lStmt.Query = "addFuelAgregationEx";
                // Bound as the procedure's return value; after execution it carries the id of the
                // inserted aggregation.
                lStmt.AddParameter("@idFuelAgregation", SqlDbType.Int, ParameterDirection.ReturnValue);
                lStmt.AddParameter("@idParameter", SqlDbType.Int, IdFuelParameter);
                lStmt.AddParameter("@idAgregationType", SqlDbType.TinyInt, new SqlByte(1));

                lStmt.AddParameter("@params", SqlDbType.Xml, lConfig.Length, lConfig);

                lStmt.AddParameter("@start", SqlDbType.DateTime, Aggregation.StartTime);

                // A missing stop time is sent as SQL NULL rather than left out, so the procedure
                // always receives @stop.
                if (Aggregation.StopTime != null)
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, Aggregation.StopTime.Value);
                else
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);

                lStmt.AddParameter("@offFlag", SqlDbType.Bit, Aggregation.Off);
                lStmt.AddParameter("@idAggregationValue", SqlDbType.Int, Aggregation.IdAggValue);

                lStmt.PrepareQuery();
                lStmt.ExecuteNonQuery();

                // Read only after ExecuteNonQuery, because the return-value parameter is filled
                // once the call has run; the cast requires the value to be an int.
                Object lNewAggId = lStmt.GetValue("@idFuelAgregation");
                Aggregation.IdFuelAggregation = (int)lNewAggId;
                lStmt.Close();
                lStmt.Commit();
            }
            catch (SqlException ex)
            {
                // The statement is closed before the rollback attempt. The rollback has its own
                // try, so a failure there is logged and shown separately without hiding the
                // original error, and the method still returns false.
                if (lStmt != null)
                    lStmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (lStmt != null)
                        lStmt.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                // Runs on success and failure alike, so the statement is closed on every path that
                // created it.
                if (lStmt != null)
                    lStmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Calls addNextFuelAgregationEx with both the current aggregation id and the parameter id.
        /// The procedure returns a new aggregation id, which replaces
        /// Aggregation.IdFuelAggregation. Unlike the create path, no aggregated-value id is sent.
        /// </summary>
        bool ContinueCurrent()
        {
            SqlStmt lStmt = null;
            try
            {
                Aggregation.Configuration.Update();
                String lConfig = Aggregation.Configuration.XmlConfguration;

                lStmt = new SqlStmt(AGS.SqlConn);
                lStmt.BeginTransaction();

                lStmt.CommandType = CommandType.StoredProcedure;
                lStmt.Query = "addNextFuelAgregationEx";
                lStmt.AddParameter("@idNewAgregation", SqlDbType.Int, ParameterDirection.ReturnValue);
                lStmt.AddParameter("@idFuelAgregation", SqlDbType.Int, IdCurrentAggregation);
                lStmt.AddParameter("@idParameter", SqlDbType.Int, IdFuelParameter);

                lStmt.AddParameter("@params", SqlDbType.Xml, lConfig.Length, lConfig);

                lStmt.AddParameter("@start", SqlDbType.DateTime, Aggregation.StartTime);

                if (Aggregation.StopTime != null)
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, Aggregation.StopTime.Value);
                else
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);

                lStmt.AddParameter("@offFlag", SqlDbType.Bit, Aggregation.Off);

                lStmt.PrepareQuery();
                lStmt.ExecuteNonQuery();

                Object lNewAggId = lStmt.GetValue("@idNewAgregation");
                Aggregation.IdFuelAggregation = (int)lNewAggId;
                lStmt.Close();
                lStmt.Commit();
            }
            catch (SqlException ex)
            {
                if (lStmt != null)
                    lStmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (lStmt != null)
                        lStmt.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (lStmt != null)
                    lStmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Changes the record identified by IdCurrentAggregation through modFuelAgregation. No id
        /// comes back, so Aggregation.IdFuelAggregation is left as it was, and IdFuelParameter is
        /// not sent.
        /// </summary>
        bool UpdateAggregation()
        {
            SqlStmt lStmt = null;
            try
            {
                Aggregation.Configuration.Update();
                String lConfig = Aggregation.Configuration.XmlConfguration;

                lStmt = new SqlStmt(AGS.SqlConn);
                lStmt.BeginTransaction();

                lStmt.CommandType = CommandType.StoredProcedure;
                lStmt.Query = "modFuelAgregation";
                lStmt.AddParameter("@idFuelAgregation", SqlDbType.Int, IdCurrentAggregation);

                lStmt.AddParameter("@params", SqlDbType.Xml, lConfig.Length, lConfig);

                lStmt.AddParameter("@start", SqlDbType.DateTime, Aggregation.StartTime);

                if (Aggregation.StopTime != null)
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, Aggregation.StopTime.Value);
                else
                    lStmt.AddParameter("@stop", SqlDbType.DateTime, SqlDateTime.Null);

                lStmt.AddParameter("@offFlag", SqlDbType.Bit, Aggregation.Off);
                lStmt.AddParameter("@idAggregationValue", SqlDbType.Int, Aggregation.IdAggValue);

                lStmt.PrepareQuery();
                lStmt.ExecuteNonQuery();

                lStmt.Close();
                lStmt.Commit();
            }
            catch (SqlException ex)
            {
                if (lStmt != null)
                    lStmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (lStmt != null)
                        lStmt.Rollback();
                }
                catch (Exception rbe)
                {
                    Logs.Log(Logs.LogLevel.Error, rbe);
                    TorlafenMessageBox.Show(rbe.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                return false;
            }
            finally
            {
                if (lStmt != null)
                    lStmt.Close();
            }
            return true;
        }
    }
}
