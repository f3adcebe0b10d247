/*
 * Loads, for one measure object, its fuel aggregation records and all of its parameters from the
 * main database into in-memory lists. BaseFuelParamsReader.Read stores the object id and runs a
 * single query over FuelAgregation joined with Parameters. It groups the rows by parameter into
 * FuelParams through GetParams, then calls GetMOParams. GetMOParams lists every parameter of the
 * object and adds an empty FuelParams for each digital parameter that had no aggregation.
 * AggregationParams holds one aggregation row and builds its XML configuration on first access. On
 * a SqlException the reader logs it, shows a message box and returns false.
 */
namespace Torlafen.Service
{
    using FentaTo;
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.FuelAgregationDefs;
    using Torlafen.Kernel;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Windows.Forms;
    using Torlafen.LangTools;
    using Torlafen.Utils;
    using FentaTo.Log;

    /// <summary>
    /// One FuelAgregation row, filled field by field by BaseFuelParamsReader.Read after
    /// AddAggregation creates it.
    /// </summary>
    internal class AggregationParams
    {
        /// <summary>
        /// Cache for Configuration; once built it is returned as is, so later changes to Params are
        /// not reloaded into it.
        /// </summary>
        private FuelAlgXMLConfig mConfig;

        public SqlInt32 IdFuelAggregation;
        public int IdFuelParameter;
        public SqlDateTime StartTime;
        /// <summary>
        /// Null when the stop column is NULL in the database, otherwise the stored value.
        /// </summary>
        public DateTime? StopTime;
        public SqlString Params;
        public SqlBoolean Off;
        public SqlInt32 IdAggValue;
        
        public AggregationParams()
        {
        }

        public override string ToString()
        {
            // StartTime.Value throws SqlNullValueException when StartTime is null, so this needs a
            // row with a start time.
            return string.Format("{0} - {1}", IdFuelAggregation, StartTime.Value.ToLocalTime());
        }

        public FuelAlgXMLConfig Configuration
        {
            get
            {
                // Builds the configuration on the first call only and reuses it after that.
                if (mConfig != null)
                    return mConfig;

                mConfig = new FuelAlgXMLConfig("FuelTorlafen");
                // With XML in Params the config is parsed from it; with a NULL Params an empty
                // document is initialised instead.
                if (Params.IsNull == false)
                {
                    mConfig.LoadXML(Params.Value);
                    mConfig.Load();
                }
                else
                {
                    mConfig.InitDocument();
                }

                return mConfig;
            }
        }
    }

    /// <summary>
    /// All aggregations of one parameter, in the order they were added; from Read that order is
    /// newest start time first.
    /// </summary>
    internal class FuelParams
    {
        public SqlInt32 IdFuelParameter;
        public SqlString Name;
        public List<AggregationParams> Aggregations;

        public FuelParams()
        {
            Aggregations = new List<AggregationParams>();
        }

        public override string ToString()
        {
            return Name.Value;
        }

        /// <summary>
        /// Appends an empty AggregationParams and returns it so the caller can fill it in place.
        /// </summary>
        public AggregationParams AddAggregation()
        {
            AggregationParams agg = new AggregationParams();
            Aggregations.Add(agg);

            return agg;
        }
    }

    internal class MOParameter
    {
        public SqlInt32 IdParameter;
        public string Name;
        public ParamTypes IdParamType;
        /// <summary>
        /// Unit symbol from a left join, so it is null for parameters without a unit.
        /// </summary>
        public SqlString JM;

        public MOParameter()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// True for exactly three parameter types: Binary, BluetoothFMS and FMS.
        /// </summary>
        public bool IsBinary
        {
            get
            {
                return (IdParamType == ParamTypes.Binary || IdParamType == ParamTypes.BluetoothFMS || IdParamType == ParamTypes.FMS);
            }
        }
    }

    /// <summary>
    /// Shared result holder; both lists start empty and are only appended to.
    /// </summary>
    internal class BaseFuelParams
    {
        public SqlInt32 IdMeasureObject;
        public List<FuelParams> FuelParameters;
        public List<MOParameter> MOParameters;

        public BaseFuelParams()
        {
            FuelParameters = new List<FuelParams>();
            MOParameters = new List<MOParameter>();
        }
    }

    internal class BaseFuelParamsReader : BaseFuelParams
    {
        /// <summary>
        /// Neither list is cleared first, so a second call on the same instance adds its rows
        /// again.
        /// </summary>
        public bool Read(int idMObj)
        {
            IdMeasureObject = idMObj;

            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT f.idFuelAgregation, f.idParameter, RTRIM(p.name), f.idAgregationType, f.start, f.stop, f.params, f.offFlag, f.idAggregationValue ");
                stmt.Append("  FROM FuelAgregation f, Parameters p ");
                stmt.Append(" WHERE f.idParameter = p.idParameter ");
                stmt.Append("   AND p.idMeasureObject = @idMObject ");
                // Grouping by parameter and sorting start descending means each FuelParams gets
                // its newest aggregation first, e.g. starts 2, 5, 3 arrive as 5, 3, 2.
                stmt.Append(" ORDER BY f.idParameter, f.start DESC ");
                stmt.AddParameter("@idMObject", SqlDbType.Int, idMObj);
                stmt.PrepareQuery();

                stmt.Execute();
                while (stmt.Read())
                {
                    int idParam = stmt.GetInt32(1);
                    string name = stmt.GetString(2);
                    // GetParams finds or creates the FuelParams for this parameter, so rows of one
                    // parameter collect under one entry.
                    AggregationParams agg = GetParams(idParam, name).AddAggregation();
                    agg.IdFuelAggregation = stmt.GetSqlInt32(0);
                    agg.IdFuelParameter = idParam;
                    agg.StartTime = stmt.GetSqlDateTime(4);
                    if (stmt.IsNull(5) == false)
                        agg.StopTime = stmt.GetDateTime(5);
                    else
                        agg.StopTime = null;
                    agg.Params = stmt.GetSqlString(6);
                    agg.Off = stmt.GetSqlBoolean(7);
                    agg.IdAggValue = stmt.GetSqlInt32(8);
                }
                stmt.Close();

                // Read returns true only when both this query and the parameter query succeed.
                return GetMOParams();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
        }

        /// <summary>
        /// Linear search of MOParameters, which is filled by Read; returns null when the id is
        /// absent or Read has not run.
        /// </summary>
        public MOParameter GetParameter(int idParam)
        {
            foreach (MOParameter param in MOParameters)
            {
                // SqlInt32 equality yields a SqlBoolean that counts as true only when both values
                // are non-null and equal.
                if ((SqlInt32)idParam == param.IdParameter)
                    return param;
            }
            return null;
        }

        private bool GetMOParams()
        {
            SqlStmt stmt = null;
            MOParameter param;
            bool hasRec;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT p.idParameter, RTRIM(p.name), p.idParamType, RTRIM(u.symbol) ");
                stmt.Append("  FROM Parameters p ");
                // The left join keeps parameters that have no unit row, leaving their JM null.
                stmt.Append("  LEFT OUTER JOIN ParamUnits u ON (u.idJM = p.idJM) ");
                stmt.Append(" WHERE p.idMeasureObject = @idMObject ");
                stmt.AddParameter("@idMObject", SqlDbType.Int, IdMeasureObject);
                stmt.PrepareQuery();

                stmt.Execute();
                while (stmt.Read())
                {
                    param = new MOParameter();
                    param.IdParameter = stmt.GetSqlInt32(0);
                    param.Name = stmt.GetString(1);
                    param.IdParamType = (ParamTypes)stmt.GetInt32(2);
                    param.JM = stmt.GetSqlString(3);

                    MOParameters.Add(param);
                    // Digital parameters with no aggregation still get an empty FuelParams entry,
                    // so they appear in FuelParameters too.
                    if ((int)param.IdParamType == (int)ParamTypes.Digital)
                    {
                        hasRec = false;
                        foreach (FuelParams fp in FuelParameters)
                        {
                            if (fp.IdFuelParameter == param.IdParameter)
                            {
                                hasRec = true; break;
                            }
                        }
                        if (hasRec == false)
                            GetParams(param.IdParameter.Value, param.Name);
                    }
                }
                stmt.Close();

                return true;
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            // Reached only after a SqlException has been handled.
            return false;
        }

        /// <summary>
        /// Find-or-add by parameter id; the name is used only when a new entry is created, so the
        /// first name seen is kept.
        /// </summary>
        private FuelParams GetParams(int idParam, string name)
        {
            FuelParams fuelParam;

            foreach (FuelParams fParam in FuelParameters)
            {
                if (fParam.IdFuelParameter == (SqlInt32)idParam)
                    return fParam;
            }

            fuelParam = new FuelParams();
            fuelParam.IdFuelParameter = idParam;
            fuelParam.Name = name;
            FuelParameters.Add(fuelParam);

            return fuelParam;
        }
    }
}
