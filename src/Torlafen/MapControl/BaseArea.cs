/*
 * Holds one map area's data, turns it into a drawable map object and writes it to the database
 * through stored procedures. GetMapObject first refreshes the fields from the area cache by id,
 * then picks colours and builds a polygon, polyline or circle object from PointList. Save inserts
 * a new area with its tags and numbered points and takes the new id back, while Mod rewrites the
 * points, tags and area row of an existing id. The remaining methods change archive state or
 * colour, or delete by id. Each write runs in a transaction that is rolled back on an SQL error,
 * which is logged and shown rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.ResData.Properties;
using FentaTo.Log;
using Torlafen.LangTools;

namespace Torlafen.MapControl{
	public class BaseArea
	{
		/// <summary>
		/// Stays SqlInt32.Null until Save assigns the database id; GetMapObject maps null to -1 and
		/// ReadPoints skips null or 0.
		/// </summary>
		public SqlInt32 IdArea;
		public AreaTypes AreaType;
		/// <summary>
		/// Passed to polyline map objects as RouteWidth and stored with the area row.
		/// </summary>
		public double Tolerance;
		public string Name;
		public string Info;
		public bool NoPtsEdit = false;

		/// <summary>
		/// Ordered vertices; for circles and address areas index 0 is the centre and index 1 a
		/// border point.
		/// </summary>
		public List<LonLat> PointList = new List<LonLat>();
		public List<SqlInt32> TagsList = new List<SqlInt32>();

		protected bool mDownLoaded = false;

		public bool DownLoaded
		{
			get { return mDownLoaded; }
			set { mDownLoaded = value; }
		}

		/// <summary>
		/// Packed ARGB value, or null when the area has no colour of its own.
		/// </summary>
		public SqlInt32 AreaColor;
		public Color? parentColor;
		/// <summary>
		/// Set by GetMapObject when it builds an object.
		/// </summary>
		public MapObject mMapObj;

		public BaseArea() { }

		public BaseArea(int idArea)
		{
			IdArea = new SqlInt32(idArea);
		}

		public MapObject GetMapObject(CacheRefreshType rType)
		{
			return GetMapObject(rType, null);
		}

		/// <summary>
		/// The parentColor parameter hides the field of the same name, so only the argument affects
		/// the colour here.
		/// </summary>
		public MapObject GetMapObject(CacheRefreshType rType, Color? parentColor)
		{
			// When the id is set and the cache holds the area, the fields and point list are
			// overwritten with cached data, replacing unsaved edits to them.
			ReadPoints(rType);

			Color clrTran, clrMain;

			// Colour precedence is the area's own colour, then the parent's, then a built-in
			// default; the frame colour uses the same base colour with alpha 150.
			if(!AreaColor.IsNull)
			{
				clrTran = Color.FromArgb(150, Color.FromArgb(AreaColor.Value));
				clrMain = Color.FromArgb(AreaColor.Value);
			}
			else if(parentColor.HasValue)
			{
				clrTran = Color.FromArgb(150, parentColor.Value);
				clrMain = parentColor.Value;
			}
			else
			{
				clrTran = Color.FromArgb(150, Color.DarkGreen);
				clrMain = Color.FromArgb(80, Color.Blue);
			}

			switch (AreaType)
			{
				case AreaTypes.Polygon:
					PolygonArea pArea = new PolygonArea();
					pArea.LonLatList = PointList;
					pArea.FillColor = clrMain;
					pArea.FrameImage = Resources.ObjectPoligon24;
					pArea.Color = Color.Red;
					this.mMapObj = pArea;
					break;

				case AreaTypes.PolyLine:
					PolyLineArea plArea = new PolyLineArea();
					plArea.LonLatList = PointList;
					plArea.RouteWidth = Tolerance;
					plArea.FrameImage = Resources.Road24;
					plArea.Color = clrMain;
					this.mMapObj = plArea;
					break;

				case AreaTypes.AddressArea:
				case AreaTypes.Circle:
					// A circle needs both its centre and a border point; with fewer the method
					// returns null and leaves mDownLoaded and mMapObj as they were.
					if (PointList.Count < 2)
					{
						return null;
					}
					CircleArea cArea = new CircleArea();
					cArea.CenterPoint = PointList[0];
					cArea.BorderPoint = PointList[1];
					cArea.FillColor = clrMain;
					cArea.Color = Color.Red;
					cArea.FrameImage = Resources.ObjectRound24;
					this.mMapObj = cArea;
					break;

				default:
					return null;
			}
			this.mDownLoaded = true;
			this.mMapObj.IdArea = IdArea.IsNull ? -1 : IdArea.Value;
			mMapObj.Visible = true;
			mMapObj.Desc = "";
			mMapObj.DescVisible = true;
			// The label is the localized type caption followed by the type's display name from
			// AreaTypesDict.
			mMapObj.Name = LC.Localizer["Common.LabelType"] + ": " + AreaTypesDict.Dict[AreaType];
			mMapObj.CarRefNr = Name;
			mMapObj.CarDesc = Info;
			mMapObj.ColorFrame = clrTran;
			return mMapObj;
		}

		/// <summary>
		/// Points are copied into new LonLat instances, so editing the clone's vertices leaves this
		/// area's list alone.
		/// </summary>
		public BaseArea CloneObject()
		{
			BaseArea area = new BaseArea();
			area.AreaType = AreaType;
			area.IdArea = IdArea;
			area.Info = Info;
			area.Name = Name;
			area.Tolerance = Tolerance;
			area.DownLoaded = DownLoaded;
			area.AreaColor = AreaColor;
			area.PointList.Clear();

			foreach (LonLat pt in PointList)
			{
				area.PointList.Add(new LonLat(pt));
			}

			area.TagsList.Clear();
			foreach (SqlInt32 t in TagsList)
				area.TagsList.Add(t);

            // GetMapObject reads the cache first, so for a saved id the copied fields are replaced
            // by cached values when the cache has the area.
            area.GetMapObject(CacheRefreshType.AllowOutDated);
			return area;
		}

		/// <summary>
		/// Replaces an existing area's points, tags and row under one transaction; returns false
		/// after a handled SQL error and rethrows any other exception after rollback.
		/// </summary>
		public bool Mod()
		{
			SqlStmt stmt = null;
			try 
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();

				// Points are deleted and re-added rather than updated, so their sequence numbers
				// run from 1 in PointList order.
				stmt.Query = " EXEC delAreaPoints @idArea ";

				stmt.AddParameter("@idArea", SqlDbType.Int, IdArea);

				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				if (this.PointList.Count > 0)
				{
					stmt.Query = " EXEC addAreaPoints @idPoint, @idArea, @lon, @lat ";

					// @idArea from the delete stays on the statement, so each later query reuses
					// it without adding it again.
					stmt.AddParameter("@idPoint", System.Data.SqlDbType.Int);
					stmt.AddParameter("@lon", System.Data.SqlDbType.Float);
					stmt.AddParameter("@lat", System.Data.SqlDbType.Float);

					stmt.PrepareQuery();
					int idPoint = 1;
					foreach (LonLat pt in PointList)
					{
						stmt.SetValue("@idPoint", idPoint);
						stmt.SetValue("@lon", pt.Longitude);
						stmt.SetValue("@lat", pt.Latitude);
						stmt.ExecuteNonQuery();
						idPoint++;
					}
				}

				//tags
				stmt.Query = " EXEC delRelTagsAreas @idArea ";
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();
				if (TagsList.Count > 0)
				{
					stmt.Query = " EXEC addRelTagsAreas @idArea, @idAreaTag ";
					stmt.AddParameter("@idAreaTag", SqlDbType.Int);
					stmt.PrepareQuery();

					foreach (SqlInt32 t in TagsList)
					{
						stmt.SetValue("@idAreaTag", t);
						stmt.ExecuteNonQuery();
					}
				}

				stmt.Query = " EXEC modAreas @idArea, @idAreaType, @tolerance, @name, @info, @color ";

				stmt.AddParameter("@idAreaType", System.Data.SqlDbType.SmallInt, (short)AreaType);
				stmt.AddParameter("@tolerance", System.Data.SqlDbType.Float, Tolerance);
				// An empty name is sent as the text "null"; non-empty names are trimmed.
				stmt.AddParameter("@name", System.Data.SqlDbType.NChar, SqlStmt.LongNameLen, (Name.Length > 0) ? Name.Trim() : "null");
				stmt.AddParameter("@info", System.Data.SqlDbType.Text, SqlStmt.InfoTextLen, Info);
				stmt.AddParameter("@color", System.Data.SqlDbType.Int, AreaColor);

				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try 
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e)
				{
					Logs.Log(Logs.LogLevel.Error, e);
					TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				return false;
			}
			catch (Exception)
			{
				if (stmt != null)
				{
					stmt.Close();
					try
					{
						stmt.Rollback();
					}
					catch (Exception e)
					{
						Logs.Log(Logs.LogLevel.Error, e);
					}
				}
				throw;
			}

			// Reached only after commit, since both catch blocks return or rethrow.
			this.mDownLoaded = true;
			return true;
		}

		public int Save()
		{
			SqlStmt stmt = null;
			try 
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();

				// The new id comes back through the @idArea OUTPUT parameter and is read right
				// after execution.
				stmt.Query = " EXEC addAreas @idAreaType, @tolerance, @name, @info, @idArea OUTPUT ";

				stmt.AddParameter("@idAreaType", System.Data.SqlDbType.SmallInt, (short)AreaType);
				stmt.AddParameter("@tolerance", System.Data.SqlDbType.Float, Tolerance);
				stmt.AddParameter("@name", System.Data.SqlDbType.NChar, SqlStmt.LongNameLen, (Name.Length > 0) ? Name.Trim() : "null");
				stmt.AddParameter("@info", System.Data.SqlDbType.Text, SqlStmt.InfoTextLen, Info);
				stmt.AddParameter("@idArea", System.Data.SqlDbType.Int, System.Data.ParameterDirection.Output);
				stmt.PrepareQuery();
				stmt.ExecuteNonQuery();

				this.IdArea = (SqlInt32)(int)stmt.GetValue("@idArea");

				//tags
				if (TagsList.Count > 0)
				{
					// Tag and point queries bind the new id under their own names, @idArea1 and
					// @idArea2, because @idArea is already registered here as the output
					// parameter.
					stmt.Query = " EXEC addRelTagsAreas @idArea1, @idAreaTag ";
					stmt.AddParameter("@idAreaTag", SqlDbType.Int);
					stmt.AddParameter("@idArea1", SqlDbType.Int, this.IdArea);
					stmt.PrepareQuery();

					foreach (SqlInt32 t in TagsList)
					{
						stmt.SetValue("@idAreaTag", t);
						stmt.ExecuteNonQuery();
					}
				}

				//points

				if (this.PointList.Count > 0)
				{
					stmt.Query = " EXEC addAreaPoints @idPoint, @idArea2, @lon, @lat ";

					stmt.AddParameter("@idPoint", System.Data.SqlDbType.Int);
					stmt.AddParameter("@idArea2", System.Data.SqlDbType.Int, this.IdArea);
					stmt.AddParameter("@lon", System.Data.SqlDbType.Float);
					stmt.AddParameter("@lat", System.Data.SqlDbType.Float);

					stmt.PrepareQuery();
					int idPoint = 1;
					foreach (LonLat pt in PointList)
					{
						stmt.SetValue("@idPoint", idPoint);
						stmt.SetValue("@lon", pt.Longitude);
						stmt.SetValue("@lat", pt.Latitude);
						stmt.ExecuteNonQuery();
						idPoint++;
					}
				}

				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try 
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e)
				{
					Logs.Log(Logs.LogLevel.Error, e);
					TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return SqlStmt.NullInt;
				}
				// On a handled SQL error the caller gets SqlStmt.NullInt instead of an id, and
				// IdArea may already hold the rolled-back id.
				return SqlStmt.NullInt;
			}
			catch (Exception)
			{
				if (stmt != null)
				{
					stmt.Close();
					try
					{
						stmt.Rollback();
					}
					catch (Exception e)
					{
						Logs.Log(Logs.LogLevel.Error, e);
					}
				}
				throw;
			}

			this.mDownLoaded = true;
			return IdArea.Value;
		}

		/// <summary>
		/// Runs archiveArea or restoreArea on IdArea. When isMsg is false the dialogs are
		/// suppressed but errors are still logged. Only SqlException is caught, so other failures
		/// reach the caller.
		/// </summary>
		public bool ArchiveRestoreArea(bool archive, bool isMsg)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				if (archive)
				{
					stmt.Query = " EXEC archiveArea @idArea ";
				}
				else
				{
					stmt.Query = " EXEC restoreArea @idArea ";
				}
				stmt.AddParameter("@idArea", System.Data.SqlDbType.Int, IdArea);

				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);
				if (isMsg)
				{
					TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}

				try 
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e)
				{
					Logs.Log(Logs.LogLevel.Error, e);
					if (isMsg)
					{
						TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					}
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// changes color of point lines of area (if c parameter is null, than will use default value)
		/// </summary>
		/// <param name="c">color or null</param>
		/// <returns>result</returns>
		public bool ModAreaColor(Color? c)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.AddParameter("@idArea", System.Data.SqlDbType.Int, IdArea);

				// A null colour removes the stored colour; otherwise the colour's ToArgb value is
				// saved. The AreaColor field is not changed here.
				if(c != null)
				{
					stmt.Query = " EXEC modAreaColor @idArea, @color ";
					stmt.AddParameter("@color", System.Data.SqlDbType.Int, c.Value.ToArgb());
				}
				else
					stmt.Query = " EXEC delAreaColor @idArea ";

				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);

				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

				try 
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e)
				{
					Logs.Log(Logs.LogLevel.Error, e);
					TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}

				return false;
			}

			return true;
		}

		/// <summary>
		/// changes color of tag
		/// </summary>
		/// <param name="c">color or null</param>
		/// <param name="idAreaTag">id of the tag</param>
		/// <returns>result</returns>
		public static bool ModAreaTagColor(Color? c, int idAreaTag)
		{
			// Follows the same pattern as ModAreaColor, keyed by tag id instead of area id.
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.AddParameter("@idAreaTag", System.Data.SqlDbType.Int, idAreaTag);

				if(c != null)
				{
					stmt.Query = " EXEC modAreaTagsColor @idAreaTag, @color ";
					stmt.AddParameter("@color", System.Data.SqlDbType.Int, c.Value.ToArgb());
				}
				else
					stmt.Query = " EXEC delAreaTagsColor @idAreaTag ";

				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);

				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

				try 
				{
					if (stmt != null)
						stmt.Rollback();
				}
				catch (Exception e)
				{
					Logs.Log(Logs.LogLevel.Error, e);
					TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}

				return false;
			}

			return true;
		}

		public bool Delete(bool isMsg)
		{
			// Deletes the area by id and returns false on any SQL error; isMsg controls only
			// whether dialogs appear.
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = " EXEC delAreas @idArea ";
				stmt.AddParameter("@idArea", System.Data.SqlDbType.Int, IdArea);

				stmt.PrepareQueryAndBeginTransaction();
				stmt.ExecuteNonQuery();
				stmt.Close();
				stmt.Commit();
			}
			catch (SqlException SQLException)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, SQLException);
				// 547, a constraint conflict, is the zone still being referenced by history. That
				// case gets its own message and a silent rollback.
				if (SQLException.Number == 547)
				{
					if (isMsg)
					{
						TorlafenMessageBox.Show(LC.Localizer["Messages.TheAreaUsedInHistory"], LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					}
					try 
					{
						if (stmt != null)
							stmt.Rollback();
					}
					catch {}
					return false;
				}
				else
				{
					if (isMsg)
					{
						TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + SQLException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					}

					try 
					{
						if (stmt != null)
							stmt.Rollback();
					}
					catch (Exception e)
					{
						Logs.Log(Logs.LogLevel.Error, e);
						if (isMsg)
						{
							TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
						}
					}
				}

				return false;
			}
	
			return true;
		}

		private void ReadPoints(CacheRefreshType rType)
		{
			// Unsaved areas have nothing in the cache, so the current fields are kept.
			if (IdArea.IsNull || IdArea.Value == 0)
			{
				return;
			}
			// rType sets how stale the cached data may be; if the returned cache is not an
			// AreaCache, the fields stay untouched.
			AreaCache areaCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, rType) as AreaCache;
			if (areaCache == null)
			{
				return;
			}
			AreaObj ao = areaCache.GetItem(IdArea.Value);
			// If the item is null, BaseAreaFromCacheObj leaves the fields as they were.
			BaseAreaFromCacheObj(ao);
		}

        /// <summary>
        /// converts cached area object into Torlafen area object
        /// </summary>
        /// <param name="ao">cached object</param>
		public void BaseAreaFromCacheObj(AreaObj ao)
		{
			if (ao != null)
			{
				IdArea = ao.Index;
				AreaType = (AreaTypes)ao.IdAreaType;
				Tolerance = ao.Tolerance;
				Name = ao.Name;
				Info = ao.Info;
				mDownLoaded = true;
				AreaColor = ao.AreaColor.HasValue ? new SqlInt32(ao.AreaColor.Value) : SqlInt32.Null;

				// Points and tags are loaded into the cache object on first use; an area whose
				// point list is empty is asked again on each call.
				if (ao.Points.Count == 0)
					ao.GetPoints();

				if (!ao.TagsLoaded)
					ao.GetTags();

				// Lists are cleared and rebuilt, so the area mirrors the cache object's points and
				// tags instead of merging with earlier ones.
				PointList.Clear();
				foreach (AreaObj.AreaPointObj apo in ao.Points)
				{
					PointList.Add(new LonLat(apo.Longitude, apo.Latitude));
				}

				TagsList.Clear();
				foreach (int t in ao.TagsList)
				{
					TagsList.Add(new SqlInt32(t));
				}
			}
		}
	}
}
