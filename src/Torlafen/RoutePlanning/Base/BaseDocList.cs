/*
 * Loads delivery documents sent within a date range into an in-memory table for display. The
 * constructor builds a fixed nine-column table inside a DataSet. ReadData runs a joined query,
 * copies each result row into that table and records the range it was given. For each row,
 * GetAnnotation splits the annotation text into a description and the part after a "pl:" marker,
 * and GetNameFromXML reduces the contractor's XML info to its Patron text. Callers read the rows
 * through DataTable and the range through Start and Stop.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml;

using Torlafen.DBTools;

using Torlafen.Kernel;

using FentaTo.Log;
using Torlafen.Maps;
using Torlafen.LangTools;


namespace Torlafen.RoutePlanning.Base
{
	internal class BaseDocList
  {
	  private DataSet mDataSet;
    private DataTable mDataTable;
    /// <summary>
    /// Range of the last successful ReadData; both stay DateTime.MinValue until one completes.
    /// </summary>
    private DateTime mStart;
    private DateTime mStop;

    #region CreateDocList
    /// <summary>
    /// Make a  table
    /// </summary>
    public BaseDocList()
    {
        mDataSet = new DataSet();

        mDataTable = new DataTable();
        // Columns are defined between BeginInit and EndInit, and their names are the keys that
        // ReadData writes to.
        mDataTable.BeginInit();
        mDataTable.TableName = "mDataTable";
        AddColumn(mDataTable, "Number", typeof (String));
        AddColumn(mDataTable, "CreateTime", typeof(DateTime));
        AddColumn(mDataTable, "SendTime", typeof (DateTime));
        AddColumn(mDataTable, "Name", typeof (String));
        AddColumn(mDataTable, "Person", typeof (String));
        AddColumn(mDataTable, "Annotation", typeof (String));
        AddColumn(mDataTable, "Desc", typeof(String));
        AddColumn(mDataTable, "ClientID", typeof(long));
        AddColumn(mDataTable, "ContractorShortName", typeof(string));

        mDataSet.Tables.AddRange(new DataTable[] { mDataTable });
        mDataTable.EndInit();               
    }
    /// <summary>
    /// Add columns to table
    /// </summary>
    /// <param name="dt">table</param>
    /// <param name="name">column name</param>
    /// <param name="typ">column type</param>
    public DataColumn AddColumn(DataTable dt, string name, Type typ)
    {
        // DataColumnCollection.Add throws if the table already has a column of that name, so each
        // name can be added only once.
        DataColumn dc = new DataColumn(name, typ);
        dt.Columns.Add(dc);
        return dc;
    }
    #endregion

	public void Dispose()
	{
		this.mDataTable.Dispose();

		this.mDataSet.Dispose();
	}

	/// <summary>
    /// Function shows the  table
    /// </summary>
    public DataTable DataTable
    {
        get { return mDataTable; }
    }

	public DateTime Start
	{
		get { return this.mStart; }
	}

	public DateTime Stop
	{
		get { return mStop; }
	}


    /// <summary>
    /// Function loads data from DataBase
    /// </summary>
    public bool ReadData(DateTime start, DateTime stop)
    {
        SqlStmt ss = null;

        try
        {
            ss = new SqlStmt(AGS.SqlConn);

            ss.InitQuery();
            // Result columns are read by position below: 1 number, 2 creation date, 3 send date, 4
            // annotation, 5 contractor XML info, 6 measure object name, 7 foreign client id, 8
            // short name.
            ss.Append("SELECT dd.IdDeliveryDocument, RTRIM(dd.Number), dd.Date, dd.SendDate, dd.annotation,");
            ss.Append("       c.info, mo.name, c.idClientForeignDB, c.nameP1 ");
            ss.Append("  FROM DeliveryDocuments dd ");
            ss.Append("  JOIN Contractors c ON c.idContractor = dd.idContractor ");
            ss.Append("  JOIN RoutePlannerPoints rpp ON rpp.idRoutePlannerPoint = dd.idRoutePlannerPoint ");
            ss.Append("  JOIN RoutePlanners rp ON rp.idRoutePlanner = rpp.idRoutePlanner ");
            ss.Append("  JOIN RoutePlannersSchedule rps ON rps.idRoutePlanner = rp.idRoutePlanner ");
            ss.Append("  JOIN MeasureObjects mo ON mo.idMeasureObject = rps.idMO ");
            // Both bounds are inclusive, and rows come back with the oldest send date first.
            ss.Append(" WHERE sendDate >= @start AND sendDate <= @stop");
            ss.Append(" ORDER BY sendDate ASC");

            ss.AddParameter("@start", SqlDbType.DateTime, start);
            ss.AddParameter("@stop", SqlDbType.DateTime, stop);

            ss.PrepareQuery();

            ss.Execute();

            // Clearing comes after Execute, so a query that throws before returning leaves the
            // earlier rows in place.
            mDataTable.Clear();

            while (ss.Read())
            {
                DataRow dr = mDataTable.NewRow();

                // A null number leaves the initial 0 in the cell; CreateTime is read with no null
                // check.
                dr["Number"] = 0;
                if (!ss.IsNull(1))
                    dr["Number"] = ss.GetString(1);
                dr["CreateTime"] = ss.GetDateTime(2);
                dr["SendTime"] = System.DBNull.Value;
                if (!ss.IsNull(3))
                    dr["SendTime"] = ss.GetDateTime(3);
                // Both text columns start empty and are filled only when the trimmed annotation is
                // not null.
                dr["Desc"] = dr["Annotation"] = "";
                if (!ss.IsNull(4))
                {
                    String[] obj = this.GetAnnotation(ss.GetString(4).Trim());
                    dr["Desc"] = obj[0];
                    dr["Annotation"] = obj[1];
                }
                dr["Person"] = "";
                if (!ss.IsNull(5))
                {
                    dr["Person"] = this.GetNameFromXML(ss.GetString(5).Trim());
                }
                dr["Name"] =  "";
                if (!ss.IsNull(6))
                {
                    dr["Name"] = ss.GetString(6).Trim();
                }
                dr["ClientID"] = System.DBNull.Value;
                if (!ss.IsNull(7))
                    dr["ClientID"] = ss.GetInt64(7);

                dr["ContractorShortName"] = DBNull.Value;
                if (!ss.IsNull(8))
                {
                    dr["ContractorShortName"] = ss.GetString(8).Trim();
                }
                // The table is cleared before reading, so a second call replaces the rows of the
                // first.
                mDataTable.Rows.Add(dr);
            }

            ss.Close();

            ss.Commit();

            // The range is stored only after every row has been read, so Start and Stop match the
            // rows now in the table.
            mStart = start;
            mStop = stop;
        }
        catch (SqlException exc)
        {
            if (ss != null)
                ss.Close();

            // Only SqlException is caught here: it is logged, shown to the user and returned as
            // false. Other exceptions propagate after the finally block closes the statement.
            Logs.Log(Logs.LogLevel.Error, exc);
            TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            return false;
        }
        finally
        {
          if (ss != null)
              ss.Close();
        }

        return true;
    }

    /// <summary>
    /// Function converts atribut  to string 
    /// </summary>
    /// Type XML Info: <Info><Purchase>...</Purchase><Patron></Patron></Info>
    public string GetNameFromXML(string xml)
    {
        // Null or empty input, a document that fails to parse, and a missing or empty Patron
        // element all give an empty string.
        if (String.IsNullOrEmpty(xml)) return "";
        XmlDocument doc = new XmlDocument();
        // With no resolver set, LoadXml fetches no external DTDs or entities.
        doc.XmlResolver = null;
        try
        {
            doc.LoadXml(xml);
            XmlNode nodePatron = doc.SelectSingleNode("/Info/Patron");
            if (nodePatron != null && !String.IsNullOrEmpty(nodePatron.InnerText))
            {
                return nodePatron.InnerText;
            }
            else
            {
                return "";
            }
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Function changes text format
    /// </summary>
    public string[] GetAnnotation(string text)
    {
        string[] res = new string[]{"", ""};
        if (string.IsNullOrEmpty(text))
            return res;

        // The marker is matched case-insensitively, and only its first occurrence splits the text.
        // For example, "Leave at gate PL:call first" gives pos 14, which yields "Leave at gate "
        // and "call first".
        int pos = text.ToLower().IndexOf("pl:");
        if (pos == -1)
        {
            // Text without the marker goes whole into the description, and the annotation part
            // stays empty.
            res[0] = text;
            return res;
        }
        res[0] = text.Substring(0, pos);
        res[1] = text.Substring(pos + 3, text.Length - (pos + 3));
        return res;
    }
	}
}
