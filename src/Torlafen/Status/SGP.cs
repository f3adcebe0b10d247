/*
 * Keeps the status module's shared state: user-defined object groups, per-form check flags for
 * groups, owners and measure objects, icon lists, timing settings and the status worker.
 * Initialize builds the icon lists, reads settings, creates the worker and loads groups and their
 * members from the database. Group edits go through AddGroup, ModGroup, DelGroup and CheckGroup,
 * which write to the database and then update the in-memory dictionary. Owner and object flags
 * live only in memory and are queried per form with bit masks. StGroup, StOwner and StatusMO hold
 * a ushort of form flags, one bit per EStatusForms value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.Status.Properties;

using DevComponents.DotNetBar;

namespace Torlafen.Status
{
	/// <summary>
	/// Static holder for the module's state; Initialize must run before the properties return
	/// anything but their field defaults, and Dispose stops the worker.
	/// </summary>
	public sealed class SGP
	{
		internal static List<int> SelectedAreas = null;
	    /// <summary>
	    /// Groups keyed by idGroup; key -1 is the local catch-all group that ReadGroups adds and
	    /// that has no database row.
	    /// </summary>
	    private static Dictionary<int, StGroup> mStatusGroups = new Dictionary<int, StGroup>();
        /// <summary>
        /// Filled lazily by CheckOwner; an owner missing here counts as checked on every form (see
        /// OwnerChecked).
        /// </summary>
        private static Dictionary<int, StOwner> mStatusOwners = new Dictionary<int, StOwner>();
        /// <summary>
        /// Filled lazily by CheckMO; an object missing here counts as unchecked on every form (see
        /// MOChecked).
        /// </summary>
        private static Dictionary<int, StatusMO> mStatusMO = new Dictionary<int, StatusMO>();
		private static StatusWorker mStatusWorker = null;
	    /// <summary>
	    /// These two initial values apply only until RefreshConfig runs, which replaces both with
	    /// config values times 60.
	    /// </summary>
	    private static int mValidTime = 60;
        private static int mNotValidTime = 120;
        private static bool mShowHistory = true;
        private static int mHistoryCnt = 10;
		private static bool mMapFramesOn = false;
		private static bool mMapFramesInfoOn = false;
		/// <summary>
		/// Serializes the group, owner and object mutators so that one database transaction and its
		/// dictionary update finish before the next starts.
		/// </summary>
		private static object Locker = new object();

        private static IconsLists mIconsLists;
        private static VehicleTags mVehicleTags;

		/// <summary>
		/// Null until Initialize has run and still set after Dispose, so callers that use it early
		/// get null.
		/// </summary>
		internal static StatusWorker StatusEngine
		{
			get { return mStatusWorker; }
		}
        
        internal static bool ShowHistory
        {
            get { return mShowHistory; }
        }

        internal static int HistoryMaxPoints
        {
            get { return mHistoryCnt; }
        }

        internal static int ValidTime
        {
            get { return mValidTime; }
            set { mValidTime = value; }
        }

        internal static int NotValidTime
        {
            get { return mNotValidTime; }
            set { mNotValidTime = value; }
        }

        internal static IconsLists IconsLists
        {
            get { return mIconsLists; }
        }

        internal static VehicleTags VehicleTags
        {
            get { return mVehicleTags; }
        }

        internal static Dictionary<int, StGroup> StatusGroups
        {
            get { return mStatusGroups; }
        }

		/// <summary>
		/// The setter writes the new value to config at once, and RefreshConfig later reads the
		/// same key back.
		/// </summary>
		internal static bool MapFramesOn
		{
			get { return mMapFramesOn; }
			set
			{
				mMapFramesOn = value;
				AGS.Config.PutValue("/Status/MapFramesOn", value);
			}
		}

		internal static bool MapFramesInfoOn
		{
			get { return mMapFramesInfoOn; }
			set
			{
				mMapFramesInfoOn = value;
				AGS.Config.PutValue("/Status/MapFramesInfoOn", value);
			}
		}

		/// <summary>
        /// Инициализация SGP
        /// </summary>
        public static void Initialize()
        {
            //Init Icons Lists
            mIconsLists = new IconsLists();
            // Must run once only: each call appends the images again, so indexes would no longer
            // start from a fresh list.
            mIconsLists.InitContent();

            // Loads the timing, history and map-frame settings before the worker is created.
            RefreshConfig();
            
            mVehicleTags = new VehicleTags();
            mVehicleTags.Refresh();

            // Инициализация Status Engine
            mStatusWorker = new StatusWorker();
            // The worker is created and initialized before groups are read, so crash delegates can
            // be attached as soon as Initialize returns.
            mStatusWorker.Initialization();

            //Read Groups and into Dictionaries
            ReadGroups(mStatusGroups);
        }

        /// <summary>
        /// Reloads every setting from config with defaults; the two time keys are scaled by 60, so
        /// the defaults 10 and 60 give ValidTime 600 and NotValidTime 3600, and a config value of 5
        /// would give 300.
        /// </summary>
        internal static void RefreshConfig()
        {
            mValidTime = AGS.Config.GetValue("/Status/StatusNonActual", 10) * 60;
            mNotValidTime = AGS.Config.GetValue("/Status/StatusOldData", 60) * 60;

            mShowHistory = AGS.Config.GetValue("/Status/ShowHistory", true);
            mHistoryCnt = AGS.Config.GetValue("/Status/HistoryCnt", 10);

			mMapFramesOn = AGS.Config.GetValue("/Status/MapFramesOn", false);
			mMapFramesInfoOn = AGS.Config.GetValue("/Status/MapFramesInfoOn", false);
        }

        /// <summary>
        /// Закрытие SGP
        /// </summary>
        public static void Dispose()
        {
            // Does nothing if Initialize was never called; the worker reference is not cleared
            // afterwards.
            if (mStatusWorker != null) mStatusWorker.Dispose();
        }

        public static void AddCrashDelegate(StatusWorker.CrashParamRefresh evt)
        {
            // Before Initialize the worker is null and the handler is silently not attached, so
            // callers must subscribe after Initialize.
            if (mStatusWorker != null) mStatusWorker.OnCrashRefreshEvent += evt;
        }

        public static void DelCrashDelegate(StatusWorker.CrashParamRefresh evt)
        {
            if (mStatusWorker != null) mStatusWorker.OnCrashRefreshEvent -= evt;
        }

		/// <summary>
		/// Runs two queries on one statement for the current database user: first the groups, then
		/// the group-object links, which it attaches to the groups loaded by the first query.
		/// </summary>
		private static void ReadGroups(Dictionary<int, StGroup> stGroups)
        {
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();
                sql.AppendFormat("SELECT idGroup, name, colorBack, colorText, icon, checkedInForms FROM MOGroups WHERE idDbUser = {0}", AGS.Glob.User.IdDbUser);
                sql.PrepareQuery();
                sql.Execute();
                // Clearing happens only after the first query succeeds; if a later step throws,
                // the dictionary keeps just the rows read up to that point.
                stGroups.Clear();
                // The catch-all group gets id -1, blue background, white text, icon 0 and the
                // flags saved in AGS.GroupALLCheckedInForms, and it is added before any database
                // row.
                stGroups.Add(-1, new StGroup(-1, LC.Localizer["StatusMod.GroupRest"], Color.Blue.ToArgb(), Color.White.ToArgb(), 0, AGS.GroupALLCheckedInForms));
                // Dictionary.Add throws on a repeated idGroup, which ends the load through the
                // catch block below.
                while (sql.Read())
                    stGroups.Add(sql.GetInt32(0), new StGroup(sql.GetInt32(0), sql.GetString(1), sql.GetInt32(2), sql.GetInt32(3), sql.GetInt32(4), (ushort)sql.GetInt16(5)));
                sql.CloseReader();
                sql.InitQuery();
                // The join limits links to groups owned by the current user, so the lookup below
                // normally finds every group.
                sql.AppendFormat("SELECT a.idMeasureObject, a.idGroup FROM MOGroupObjects a INNER JOIN MOGroups b on a.idGroup = b.idGroup AND b.idDbUser = {0} ", AGS.Glob.User.IdDbUser);
                sql.PrepareQuery();
                sql.Execute();
                while (sql.Read())
                {
                    int idVehicle = sql.GetInt32(0);
                    int idGroup = sql.GetInt32(1);
                    StGroup group;
                    if (stGroups.TryGetValue(idGroup, out group))
                    {
                        // A link to a group not in the dictionary is skipped, and a repeated
                        // object id in one group is stored once.
                        if (!group.VehiclesId.ContainsKey(idVehicle)) group.VehiclesId.Add(idVehicle, idVehicle);
                    }
                }
                sql.Close();
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user rather than rethrown, so Initialize
                // continues with whatever groups were loaded.
                Logs.Log(Logs.LogLevel.Event, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.CfgDbReadError"] + ex.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
            finally
            {
                if (sql != null) sql.Close();
            }
        }

        /// <summary>
        /// Inserts the group through a stored procedure, then its member links, all in one
        /// transaction; only after the commit is the group added to mStatusGroups under its new id.
        /// </summary>
        internal static void AddGroup(StGroup group)
        {
            lock (Locker)
            {
                SqlStmt sql = null;
                try
                {
                    sql = new SqlStmt(AGS.SqlConn);
                    sql.BeginTransaction();
                    sql.CommandType = CommandType.StoredProcedure;
                    sql.Query = "addMOGroup";             
                    // The procedure's return value carries the new group id, read back after the
                    // call.
                    sql.AddParameter("@idGroup", SqlDbType.Int, System.Data.ParameterDirection.ReturnValue);
                    sql.AddParameter("@name", SqlDbType.VarChar, group.Name);
                    sql.AddParameter("@colorBack", SqlDbType.Int, group.ColorBack.ToArgb());
                    sql.AddParameter("@colorText", SqlDbType.Int, group.ColorText.ToArgb());
                    sql.AddParameter("@icon", SqlDbType.Int, group.IconIndex);
                    sql.AddParameter("@checkedInForms", SqlDbType.SmallInt, group.CheckedInForms);
                    sql.AddParameter("@idDbUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
                    sql.PrepareQuery();
                    sql.ExecuteNonQuery();
                    // The id must be set before the member inserts because each insert embeds it
                    // in the command text.
                    group.IdGroup = (int)sql.GetValue("@idGroup");                    
                    sql.Reset();
                    if (group.VehiclesId.Count > 0)
                    {
                        sql.InitQuery();
                        // One prepared command is reused for every member, changing only
                        // @idMeasureObject; for a group with members 5 and 9 it runs twice.
                        sql.AppendFormat("exec addMOGroupObject @idMeasureObject, {0}", group.IdGroup);
                        sql.AddParameter("@idMeasureObject", SqlDbType.Int);
                        sql.PrepareQuery();
                        foreach (int IdVehicle in group.VehiclesId.Values)
                        {
                            sql.SetValue("@idMeasureObject", IdVehicle);
                            sql.ExecuteNonQuery();
                        }
                    }
                    sql.Commit();
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Event, ex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.CfgDbSaveError"] + ex.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    try
                    {
                        if (sql != null)
                            sql.Rollback();
                    }
                    catch (Exception exRollback)
                    {
                        Logs.Log(Logs.LogLevel.Event, exRollback);
                        TorlafenMessageBox.Show(exRollback.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    }
                    // On failure the transaction is rolled back and the method returns, so the
                    // group is not added to the dictionary and its IdGroup keeps the value read
                    // before the failure.
                    return;
                }
                finally
                {
                    if (sql != null) sql.Close();
                }
                mStatusGroups.Add(group.IdGroup, group);
            }
        }

        /// <summary>
        /// Updates the group row and replaces its member list in one transaction; the in-memory
        /// group object is the one passed in, so the dictionary is not touched here.
        /// </summary>
        internal static void ModGroup(StGroup group)
        {
            lock (Locker)
            {
                SqlStmt sql = null;
                try
                {
                    sql = new SqlStmt(AGS.SqlConn);
                    sql.BeginTransaction();
                    sql.InitQuery();
                    sql.AppendFormat("exec modMOGroup {0}, @name, {1}, {2}, {3}, {4}", group.IdGroup, group.ColorBack.ToArgb(), group.ColorText.ToArgb(), group.IconIndex, group.CheckedInForms);
                    // A prepared text command needs the size of a variable-length parameter.
                    sql.AddParameter("@name", SqlDbType.VarChar, SqlStmt.LongNameLen, group.Name);
                    sql.PrepareQuery();
                    sql.ExecuteNonQuery();
                    sql.Reset();
                    sql.InitQuery();
                    // Deleting all links and re-adding the current set avoids working out which
                    // members were added or removed; a group edited from members {1,2} to {2,3}
                    // has both links deleted and 2 and 3 inserted.
                    sql.AppendFormat("exec delMOGroupObjects {0} ", group.IdGroup);
                    sql.PrepareQuery();
                    sql.ExecuteNonQuery();
                    sql.Reset();
                    if (group.VehiclesId.Count > 0)
                    {
                        sql.InitQuery();
                        sql.AppendFormat("exec addMOGroupObject @idMeasureObject, {0}", group.IdGroup);
                        sql.AddParameter("@idMeasureObject", SqlDbType.Int);
                        sql.PrepareQuery();
                        foreach (int IdVehicle in group.VehiclesId.Values)
                        {
                            sql.SetValue("@idMeasureObject", IdVehicle);
                            sql.ExecuteNonQuery();
                        }
                    }
                    sql.Commit();
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Event, ex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.CfgDbSaveError"] + ex.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    try
                    {
                        if (sql != null)
                            sql.Rollback();
                    }
                    catch (Exception exRollback)
                    {
                        Logs.Log(Logs.LogLevel.Event, exRollback);
                        TorlafenMessageBox.Show(exRollback.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    }
                    return;
                }
                finally
                {
                    if (sql != null) sql.Close();
                }
            }
        }

        /// <summary>
        /// Removes the group's member links first and then the group itself, inside one
        /// transaction.
        /// </summary>
        internal static void DelGroup(int id)
        {
            lock (Locker)
            {
                SqlStmt sql = null;
                try
                {
                    sql = new SqlStmt(AGS.SqlConn);
                    sql.BeginTransaction();
                    sql.InitQuery();
                    // Links go first, before the group row is deleted, so no link is left pointing
                    // at a group that no longer exists.
                    sql.AppendFormat("exec delMOGroupObjects {0} ", id);
                    sql.PrepareQuery();
                    sql.ExecuteNonQuery();
                    sql.Reset();
                    sql.InitQuery();
                    sql.AppendFormat("exec delMOGroup {0} ", id);
                    sql.PrepareQuery();
                    sql.ExecuteNonQuery();
                    sql.Commit();
                }
                catch (Exception ex)
                {
                    Logs.Log(Logs.LogLevel.Event, ex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.CfgDbSaveError"] + " " + ex.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    try
                    {
                        if (sql != null)
                            sql.Rollback();
                    }
                    catch (Exception exRollback)
                    {
                        Logs.Log(Logs.LogLevel.Event, exRollback);
                        TorlafenMessageBox.Show(exRollback.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    }
                }
                finally
                {
                    if (sql != null) sql.Close();
                }
                // The in-memory entry is removed after the try block runs, and an id not in the
                // dictionary is ignored.
                if (mStatusGroups.ContainsKey(id))
                    mStatusGroups.Remove(id);
            }
        }

        /// <summary>
        /// Sets or clears the bit for onForm in the group's flags: with flags 5 (binary 101) and a
        /// form value of 4, unchecking gives 1 and checking a form value of 2 gives 7.
        /// </summary>
        internal static void CheckGroup(StGroup group, bool check, EStatusForms onForm)
        {
            lock (Locker)
            {
                if (!check)
                    group.CheckedInForms &= (ushort)(~(ushort)onForm);
                else
                    if (check)
                        group.CheckedInForms |= (ushort)onForm;
                // Only real groups have a database row to update; the catch-all group with id -1
                // stores its flags in AGS.GroupALLCheckedInForms instead.
                if (group.IdGroup >= 0) // Обычная группа
                    CheckFn(group);
                else // Группа "Остальное"
                {
                    AGS.GroupALLCheckedInForms = group.CheckedInForms;
                }
            }
        }

        /// <summary>
        /// Saves the group's whole flag word through checkMOGroup outside any transaction; errors
        /// are logged and shown but not passed to the caller.
        /// </summary>
        private static void CheckFn(StGroup group)
        {
            SqlStmt sql = null;
            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();
                sql.AppendFormat("exec checkMOGroup {0}, {1}", group.IdGroup, group.CheckedInForms);
                sql.PrepareQuery();
                sql.ExecuteNonQuery();
                sql.Close();
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Event, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.CfgDbSaveError"] + ex.Message, LC.Localizer["Messages.SqlCeError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
            }
            finally
            {
                if (sql != null) sql.Close();
            }
        }

        /// <summary>
        /// Creates an owner entry with all flags cleared on first use, then sets or clears the
        /// onForm bit; nothing is written to the database.
        /// </summary>
        internal static void CheckOwner(int idOwner, bool check, EStatusForms onForm)
        {
            lock (Locker)
            {
                StOwner owner;
                if (!mStatusOwners.TryGetValue(idOwner, out owner))
                {
                    owner = new StOwner();
                    owner.IDOwner = idOwner;
                    mStatusOwners.Add(idOwner, owner);
                }
                if (!check)
                    owner.CheckedInForms &= (ushort)(~(ushort)onForm);
                else
                    if (check)
                        owner.CheckedInForms |= (ushort)onForm;
            }
        }

        /// <summary>
        /// Returns false only when the owner has an entry and its onForm bit is clear; an owner
        /// never passed to CheckOwner is treated as checked.
        /// </summary>
        internal static bool OwnerChecked(int idOwner, EStatusForms onForm)
        {
            StOwner owner;
            if (mStatusOwners.TryGetValue(idOwner, out owner))
			{
				if ((owner.CheckedInForms & (ushort)onForm) == 0)
					return false;
			}
            return true;
        }

        /// <summary>
        /// Same bit logic as CheckOwner, kept per measure object id in mStatusMO and held only in
        /// memory.
        /// </summary>
        internal static void CheckMO(int idMO, bool check, EStatusForms onForm)
        {
            lock (Locker)
            {
                StatusMO mo;
                if (!mStatusMO.TryGetValue(idMO, out mo))
                {
                    mo = new StatusMO();
                    mo.IdMO = idMO;
                    mStatusMO.Add(idMO, mo);
                }
                if (!check)
                    mo.CheckedInForms &= (ushort)(~(ushort)onForm);
                else
                    if (check)
                        mo.CheckedInForms |= (ushort)onForm;
            }
        }

        /// <summary>
        /// Unlike OwnerChecked, an object with no entry counts as not checked, so it returns true
        /// only after CheckMO has set the onForm bit.
        /// </summary>
        internal static bool MOChecked(int idMO, EStatusForms onForm)
        {
            StatusMO mo;
            if (mStatusMO.TryGetValue(idMO, out mo))
                if ((mo.CheckedInForms & (ushort)onForm) != 0)
                    return true;
            return false;
        }
	}

    /// <summary>
    /// Holds the icon lists: one list of link-state images and five lists of vehicle images, one
    /// per EIconStates value handled in GetImageList.
    /// </summary>
    internal class IconsLists
    {
        private ImageList mMeasureStateImages = new ImageList();
        private ImageList mNotActiveList = new ImageList();
        private ImageList mActiveList = new ImageList();
        private ImageList mAlarmList = new ImageList();
        private ImageList mWarningList = new ImageList();
        private ImageList mWorkingList = new ImageList();
        
        public IconsLists()
        {
            // Every list uses 32-bit colour and 32x32 images, so added resources are scaled to
            // that size.
            mMeasureStateImages.ColorDepth = ColorDepth.Depth32Bit;
            mMeasureStateImages.ImageSize = new Size(32, 32);

            mNotActiveList.ColorDepth = ColorDepth.Depth32Bit;
            mNotActiveList.ImageSize = new Size(32, 32);

            mActiveList.ColorDepth = ColorDepth.Depth32Bit;
            mActiveList.ImageSize = new Size(32, 32);

            mAlarmList.ColorDepth = ColorDepth.Depth32Bit;
            mAlarmList.ImageSize = new Size(32, 32);

            mWarningList.ColorDepth = ColorDepth.Depth32Bit;
            mWarningList.ImageSize = new Size(32, 32);

            mWorkingList.ColorDepth = ColorDepth.Depth32Bit;
            mWorkingList.ImageSize = new Size(32, 32);
        }

        /// <summary>
        /// Fills the lists in a fixed order that callers depend on, because images are fetched by
        /// position; it always returns true.
        /// </summary>
        public bool InitContent()
        {
            // Four link-state images at indexes 0 to 3, read back through GetMSImage.
            mMeasureStateImages.Images.Add(Resources.linkok32);
            mMeasureStateImages.Images.Add(Resources.linkworse32);
            mMeasureStateImages.Images.Add(Resources.linkbad32);
            mMeasureStateImages.Images.Add(Resources.noconnection32);

            // Each of the five vehicle lists receives 14 images in the same slot order, so one
            // index selects the matching slot in whichever state list is used.
            mNotActiveList.Images.Add(Resources.Vehicle00S);
            mNotActiveList.Images.Add(Resources.Vehicle01S);
            mNotActiveList.Images.Add(Resources.Vehicle02S);
            mNotActiveList.Images.Add(Resources.Vehicle03S);
            mNotActiveList.Images.Add(Resources.Vehicle04S);
            mNotActiveList.Images.Add(Resources.Vehicle05S);
            mNotActiveList.Images.Add(Resources.Vehicle06S);
            mNotActiveList.Images.Add(Resources.Vehicle07S);
            mNotActiveList.Images.Add(Resources.Vehicle01S);
            mNotActiveList.Images.Add(Resources.Vehicle09S);
            mNotActiveList.Images.Add(Resources.Vehicle10S);
            mNotActiveList.Images.Add(Resources.Vehicle11S);
            mNotActiveList.Images.Add(Resources.Vehicle12S);
            mNotActiveList.Images.Add(Resources.Vehicle08S);

            mActiveList.Images.Add(Resources.Vehicle00B);
            mActiveList.Images.Add(Resources.Vehicle01B);
            mActiveList.Images.Add(Resources.Vehicle02B);
            mActiveList.Images.Add(Resources.Vehicle03B);
            mActiveList.Images.Add(Resources.Vehicle04B);
            mActiveList.Images.Add(Resources.Vehicle05B);
            mActiveList.Images.Add(Resources.Vehicle06B);
            mActiveList.Images.Add(Resources.Vehicle07B);
            mActiveList.Images.Add(Resources.Vehicle01B);
            mActiveList.Images.Add(Resources.Vehicle09B);
            mActiveList.Images.Add(Resources.Vehicle10B);
            mActiveList.Images.Add(Resources.Vehicle11B);
            mActiveList.Images.Add(Resources.Vehicle12B);
            mActiveList.Images.Add(Resources.Vehicle08B);

            mAlarmList.Images.Add(Resources.Vehicle00R);
            mAlarmList.Images.Add(Resources.Vehicle01R);
            mAlarmList.Images.Add(Resources.Vehicle02R);
            mAlarmList.Images.Add(Resources.Vehicle03R);
            mAlarmList.Images.Add(Resources.Vehicle04R);
            mAlarmList.Images.Add(Resources.Vehicle05R);
            mAlarmList.Images.Add(Resources.Vehicle06R);
            mAlarmList.Images.Add(Resources.Vehicle07R);
            mAlarmList.Images.Add(Resources.Vehicle01R);
            mAlarmList.Images.Add(Resources.Vehicle09R);
            mAlarmList.Images.Add(Resources.Vehicle10R);
            mAlarmList.Images.Add(Resources.Vehicle11R);
            mAlarmList.Images.Add(Resources.Vehicle12R);
            mAlarmList.Images.Add(Resources.Vehicle08R);

            mWarningList.Images.Add(Resources.Vehicle00Y);
            mWarningList.Images.Add(Resources.Vehicle01Y);
            mWarningList.Images.Add(Resources.Vehicle02Y);
            mWarningList.Images.Add(Resources.Vehicle03Y);
            mWarningList.Images.Add(Resources.Vehicle04Y);
            mWarningList.Images.Add(Resources.Vehicle05Y);
            mWarningList.Images.Add(Resources.Vehicle06Y);
            mWarningList.Images.Add(Resources.Vehicle07Y);
            mWarningList.Images.Add(Resources.Vehicle01Y);
            mWarningList.Images.Add(Resources.Vehicle09Y);
            mWarningList.Images.Add(Resources.Vehicle10Y);
            mWarningList.Images.Add(Resources.Vehicle11Y);
            mWarningList.Images.Add(Resources.Vehicle12Y);
            mWarningList.Images.Add(Resources.Vehicle08Y);

            mWorkingList.Images.Add(Resources.Vehicle00G);
            mWorkingList.Images.Add(Resources.Vehicle01G);
            mWorkingList.Images.Add(Resources.Vehicle02G);
            mWorkingList.Images.Add(Resources.Vehicle03G);
            mWorkingList.Images.Add(Resources.Vehicle04G);
            mWorkingList.Images.Add(Resources.Vehicle05G);
            mWorkingList.Images.Add(Resources.Vehicle06G);
            mWorkingList.Images.Add(Resources.Vehicle07G);
            mWorkingList.Images.Add(Resources.Vehicle01G);
            mWorkingList.Images.Add(Resources.Vehicle09G);
            mWorkingList.Images.Add(Resources.Vehicle10G);
            mWorkingList.Images.Add(Resources.Vehicle11G);
            mWorkingList.Images.Add(Resources.Vehicle12G);
            mWorkingList.Images.Add(Resources.Vehicle08G);
            
            return true;
        }

        /// <summary>
        /// Maps a state to its list; any state value other than the five cases returns null.
        /// </summary>
        public ImageList GetImageList(EIconStates state)
        {	
			switch (state)
			{
				case EIconStates.NotActive:
					return mNotActiveList;

				case EIconStates.Active:
					return mActiveList;
				
				case EIconStates.Alarm:
					return mAlarmList;
				
				case EIconStates.Warning:
					return mWarningList;
				
				case EIconStates.Working:
					return mWorkingList;
					
				default:	
					return null;		
			}			
        }        

        /// <summary>
        /// Returns null both for an unhandled state and for an index at or past the end of the
        /// list; with 14 images, index 13 returns the last and 14 returns null.
        /// </summary>
        public Image GetImage(EIconStates state, int index)
        {
            ImageList list = GetImageList(state);
            if (list == null) return null;

            // Only the upper bound is tested, so the index is expected to be zero or greater.
            if (index < list.Images.Count)
                return list.Images[index];
            else
                return null;               
        }

        /// <summary>
        /// Indexes the four link-state images: 3 returns the fourth image and 4 returns null.
        /// </summary>
        public Image GetMSImage(int index)
        {
            if (index < mMeasureStateImages.Images.Count)
                return mMeasureStateImages.Images[index];
            else
                return null;
        }       
    }

    /// <summary>
    /// A group's display data, per-form flags and member object ids; built from database rows by
    /// ReadGroups or by callers before AddGroup.
    /// </summary>
    internal class StGroup
    {
        public int IdGroup;
        public string Name;
        public Color ColorBack;
        public Color ColorText;
        public int IconIndex;
        public ushort CheckedInForms;
        /// <summary>
        /// Used as a set of object ids, each key mapped to itself; readonly stops the dictionary
        /// from being replaced but its contents can still change.
        /// </summary>
        public readonly Dictionary<int, int> VehiclesId = new Dictionary<int, int>();

        public StGroup(int idGr, string name, int back, int text, int icon, ushort checkInForms)
        {
            IdGroup = idGr;
            // The name is trimmed, so padding read from a fixed-width column does not reach the
            // display or ToString.
            Name = name.Trim();
            ColorBack = Color.FromArgb(back);
            ColorText = Color.FromArgb(text);
            IconIndex = icon;
            CheckedInForms = checkInForms;
        }
        
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Проверка состояния группы на конкретной форме
        /// </summary>
        /// <param name="onForm"></param>
        /// <returns>true - группа активна, false - группа неактивна.</returns>
        public bool IsChecked(EStatusForms onForm)
        {
            // True when any bit of onForm is set in CheckedInForms; with flags 6 and a form value
            // of 2 the result is true, with a form value of 1 it is false.
            if ((CheckedInForms & ((short)onForm)) > 0) return true;
            return false;
        }

        /// <summary>
        /// Количество объектов в группе
        /// </summary>
        public int Count()
        {
            // Counts members that exist in the measure-object cache, are not archived and belong
            // to an owner the user can access; returns 0 if that cache is not available.
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
            if (cache == null) return 0;

            int count = 0;
            // The catch-all group counts every object in the cache that passes the access and
            // archive checks, not only objects left out of other groups.
            if (IdGroup == -1)
            {
                foreach (MeasureObjectObj obj in cache.Items)
                {
                    if (AGS.Glob.User.HasAccestToOwner(obj.IdOwner))
                        if (!obj.IsArchived)
                            count++;
                }
            }
            else
            {
                // Member ids missing from the cache are skipped rather than counted.
                foreach (int id in VehiclesId.Values)
                {
                    MeasureObjectObj obj = cache.TryGetItem(id);
                    if (obj == null) continue;
                    if (AGS.Glob.User.HasAccestToOwner(obj.IdOwner))
                        if (!obj.IsArchived)
                            count++;
                }
            }
            return count;
        }
    }
    
    /// <summary>
    /// Per-owner form flags, created by CheckOwner with all bits clear.
    /// </summary>
    internal class StOwner
    {
        public int IDOwner;
        public ushort CheckedInForms;
        
        public StOwner() { }            
    }

    /// <summary>
    /// Per-measure-object form flags, created by CheckMO with all bits clear.
    /// </summary>
    internal class StatusMO
    {
        public int IdMO;
        public ushort CheckedInForms;

        public StatusMO() { }        
    }
}
