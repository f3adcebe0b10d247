/*
 * Shows devices read from the database in a two-column table, with a status icon and a markup text
 * cell per row, and lets callers read the single selected device's data. RefreshList and
 * RefreshListSpecial each clear the table, query the database, wrap each result in a DevData
 * object stored in the row's Tag, and copy every row into mBuffor. Filter then rebuilds the
 * visible rows from mBuffor alone, without going back to the database. All Selected* properties
 * read the Tag of the selected row and return a fallback value unless exactly one row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using XPTable.Models;
using XPTable.Renderers;

namespace Torlafen.CommonComp
{
	/// <summary>
	/// Pozwala wybrać urządzenie na podstawie jego identyfikatora lub obiektu ruchomego do którego jest przypisane.
	/// </summary>
	public class DeviceList : XPTable.Models.Table, ILocalizable
	{
		#region DevData

		/// <summary>
		/// Per-row payload kept in Row.Tag. MObjectID and OwnerID are SqlInt32 so that a device
		/// with no measure object can hold Null; RefreshListSpecial never sets them, and the
		/// default SqlInt32 is Null.
		/// </summary>
		private class DevData
		{
			public int IdDevice;
			public int GlobalTypeID;
			public int Subtype;
			public string SerialNR;
			public bool IsActive;
			public SqlInt32 MObjectID;
			public SqlInt32 OwnerID;
		}

		#endregion

		#region zmienne private

		/// <summary>
		/// Every loaded row, including those Filter hides, so a filter can be undone without
		/// reloading; each refresh clears it together with the table.
		/// </summary>
		private readonly List<Row> mBuffor = new List<Row>(50);
		private bool mShowArchived;

		private System.ComponentModel.IContainer components;
		private TableModel TableModelObj;
		private ColumnModel ColumnModelObj;
		private ImageColumn imageColumn1;
		private TextColumn textColumn1;
		private ImageList ImageListVehicles;

		#endregion
		
		#region konstruktor

		public DeviceList()
		{
			// 
			// Required for Windows Form Designer support
			// 
			InitializeComponent();

			textColumn1.Renderer = new GTextRenderer( GTextWrapMode.SplitBySpace );

			EnableWordWrap = true;

			// Removes the placeholder row that InitializeComponent adds to the model.
			TableModelObj.Clear();

			// dodaję ikonki do listy obrazków

			ImageListVehicles.Images.Add( Properties.Resources.Active16 );
			// The order of these Add calls must match the DevImgKind values (0 to 3), because
			// GetImgType returns a DevImgKind value that is used as an index into this list.
			ImageListVehicles.Images.Add( Properties.Resources.ActiveCar16 );
			ImageListVehicles.Images.Add( Properties.Resources.Deactive16 );
			ImageListVehicles.Images.Add( Properties.Resources.DeactiveCar16 );

			// set locales
			Localize();
		}

		#endregion

		#region Localize

		public void Localize()
		{
			// With no localizer, NoItemsText keeps the value it already had.
			if( LC.Localizer != null )
			{
				NoItemsText = LC.Localizer["Common.NoItemsText"];
			}
		}

		#endregion

		#region Wlasnosci

		[Description( @"" ), Browsable( false )]
		public int SelectedRow
		{
			get
			{
				if( DesignMode )
					return -1;
				// Returns -1 when no row or more than one row is selected.
				return SelectedItems.Length == 0 || SelectedItems.Length > 1 ? -1 : SelectedItems[0]?.Index ?? -1;
			}
		}

		[Description( @"" ), Browsable( false )]
		public int SelectedDevice
		{
			get
			{
				if( DesignMode )
					return -1;
				if( SelectedItems.Length == 0 
				 || SelectedItems.Length > 1 )
					return -1;

				Row row = SelectedItems[0];
				if( row == null )
					return -1;

				DevData dev = row.Tag as DevData;
				if( dev != null ) return dev.IdDevice;
				return -1;
			}
			set
			{
				if( DesignMode )
					return;

				// Selects column 1 of every row whose device id matches; if no row matches, the
				// selection is left as it was.
				if( TableModel.Rows.Count > 0 )
				{
					foreach( Row row in TableModel.Rows )
					{
						DevData dev = row.Tag as DevData;
						if( dev != null && dev.IdDevice == value )
						{
							TableModel.Selections.SelectCell( row.Index, 1 );
						}
					}
				}
			}
		}

		/// <summary>
		/// Numer seryjny aktualnie zaznaczonego obiektu lub pusty string jeśli żaden albo więcej niż 1
		/// </summary>
		[Description( @"" ), Browsable( false )]
		public string SelectedDevSerial
		{
			get
			{
				if( DesignMode )
					return "";
				if( SelectedItems.Length == 0
				 || SelectedItems.Length > 1 )
					return "";

				Row row = SelectedItems[0];
				if( row == null )
					return "";

				DevData dev = row.Tag as DevData;
				if( dev != null ) return dev.SerialNR;
				return "";
			}
		}

		[Description( @"" ), Browsable( false )]
		public int SelectedDevType
		{
			get
			{
				if( DesignMode )
					return -1;
				if( SelectedItems.Length == 0 
					|| SelectedItems.Length > 1 )
					return -1;

				Row row = SelectedItems[0];
				if( row == null )
					return -1;

				var dev = row.Tag as DevData;
				if( dev != null ) return dev.GlobalTypeID;
				return -1;
			}
		}

		[Description( @"" ), Browsable( false )]
		public int SelectedDevSubtype
		{
			get
			{
				if( DesignMode )
					return -1;
				if( SelectedItems.Length == 0 
					|| SelectedItems.Length > 1 )
					return -1;

				Row row = SelectedItems[0];
				if( row == null )
					return -1;

				var dev = row.Tag as DevData;
				if( dev != null ) return dev.Subtype;
				return -1;
			}
		}

		[Description( @"" ), Browsable( false )]
		public SqlInt32 SelectedMObj
		{
			get
			{
				if( DesignMode )
					return SqlInt32.Null;
				if( SelectedItems.Length == 0 
					|| SelectedItems.Length > 1 )
					return SqlInt32.Null;

				Row row = SelectedItems[0];
				if( row == null )
					return SqlInt32.Null;

				DevData dev = row.Tag as DevData;
				if( dev != null ) return dev.MObjectID;
				return SqlInt32.Null;
			}
		}

		[Description( @"" ), Browsable( false )]
		public SqlInt32 SelectedOwner
		{
			get
			{
				if( DesignMode )
					return SqlInt32.Null;
				if( SelectedItems.Length == 0 
					|| SelectedItems.Length > 1 )
					return SqlInt32.Null;

				Row row = SelectedItems[0];
				if( row == null )
					return SqlInt32.Null;

				DevData dev = row.Tag as DevData;
				if( dev != null ) return dev.OwnerID;
				return SqlInt32.Null;
			}
		}

		[Description( @"" ), Browsable( false )]
		public bool SelectedActive
		{
			get
			{
				if( DesignMode )
					return false;
				if( SelectedItems.Length == 0 
				 || SelectedItems.Length > 1 )
					return false;

				Row row = SelectedItems[0];
				if( row == null )
					return false;

				DevData dev = row.Tag as DevData;
				return dev != null && dev.IsActive;
			}
			// Only the IsActive flag in the Tag is changed; the row's icon keeps the image it was
			// given when the list was loaded.
			set
			{
				if( DesignMode )
					return;
				if( SelectedItems.Length == 0
				 || SelectedItems.Length > 1 )
					return;

				Row row = SelectedItems[0];
				if( row == null )
					return;

				var dev = row.Tag as DevData;
				if( dev != null ) dev.IsActive = value;
			}
		}

		/// <summary>
		/// Okresla czy mają zostać wczytane archiwalne obiekty
		/// </summary>
		[Description( @"" ), Browsable( false )]
		public bool ShowArchived
		{
			// Read only by the two refresh methods, so a change takes effect on the next refresh.
			get { return mShowArchived; }
			set { mShowArchived = value; }
		}

		#endregion

		#region metody publiczne
		/// <summary>
		/// Ładuje listę wszystkich urządzeń wraz z przypisanymi obiektami.
		/// </summary>
		public void RefreshList()
		{
			// BeginUpdate and EndUpdate bracket the rebuild, and the finally block ensures
			// EndUpdate runs even when the query throws.
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();

			SqlConnection conn = null;
			try
			{
				// style dla kolumny serialNr
				var cs = new CellStyle
						 {
							 WordWrap = true
						 };

				// tworzę fizyczną listę urz.
				conn = AGS.SqlConn;
				using( SqlCommand comm = conn.CreateCommand() )
				{
					// OUTER APPLY with TOP 1 attaches at most one measure object per device, so
					// unlinked devices still appear, with columns 5 to 7 returned as NULL.
					comm.CommandText = @"
SELECT DISTINCT d.serialNR, d.globalTypeID, d.subtype, d.idDevice, d.IsActive, v.idMeasureObject, v.idOwner, RTRIM(v.name)
  FROM Device d
 OUTER APPLY (
   SELECT TOP 1 sdr.idDevice, mo.idMeasureObject, mo.idOwner, mo.name
     FROM SensorDeviceR sdr
     JOIN Sensors s on (s.idSensor = sdr.idSensor)
     JOIN Parameters p on (p.idSensor = s.idSensor)
     JOIN MeasureObjects mo on (mo.idMeasureObject = p.idMeasureObject)
    WHERE (sdr.idDevice = d.idDevice) 
 ) as v";

					// The archive condition is appended after the OUTER APPLY alias, so it filters
					// Device rows as a WHERE clause on the whole query.
					if( !mShowArchived )
						comm.CommandText += " WHERE (d.archived IS NULL OR d.archived = 0)";

					using( SqlDataReader reader = comm.ExecuteReader() )
					{
						while( reader.Read() )
						{
							// Column 2 is read with GetByte, so the subtype column must come back
							// as a single byte.
							var dev = new DevData
										{
											SerialNR = reader.GetString( 0 ).Trim(),
											GlobalTypeID = reader.GetInt32( 1 ),
											Subtype = reader.GetByte( 2 ),
											IdDevice = reader.GetInt32( 3 ),
											IsActive = reader.GetBoolean( 4 ),
											MObjectID = reader.GetSqlInt32( 5 ),
											OwnerID = reader.GetSqlInt32( 6 )
										};
							// A NULL name becomes an empty string, so the type name is still shown
							// followed by an empty object name.
							string mobjName = reader.IsDBNull( 7 ) ? string.Empty : reader.GetString( 7 );

							var r = new Row();
							r.Cells.AddRange( new Cell[] 
							{ 
								new Cell( "", ImageListVehicles.Images[ GetImgType( dev.MObjectID, dev.IsActive ) ] ), 
								new Cell( string.Format( "<p wrap='none'><b>{0}</b><br/><font color='gray'>{1}: {2}</font></p>", GMarkupLabel.Normalize( dev.SerialNR ),  
															DevTypes.GetTypeName((DeviceType)dev.GlobalTypeID, dev.Subtype),
															GMarkupLabel.Normalize( mobjName ) ), cs ) 
							} );
							r.Tag = dev;
							r.Editable = false;
							TableModel.Rows.Add( r );
							mBuffor.Add( r );
						}
					}
				}
			}
			catch( SqlException e )
			{
				Logs.Log( Logs.LogLevel.Error, e );
				TorlafenMessageBox.Show( LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error );
			}
			finally
			{
				// The connection is returned to the connection manager on success and on
				// SqlException alike.
				if( conn != null ) AGS.SqlConnMgr.Unlock( conn );
				EndUpdate();
				RecalcColumnSize();
			}
		}

		/// <summary>
		/// Ładuje listę urządzeń nieprzypisanych do żadnego obiektu.
		/// </summary>
		public void RefreshListSpecial()
		{
			BeginUpdate();
			TableModel.Clear();
			mBuffor.Clear();

			SqlStmt q = null;
			try
			{
				// Lists only devices that are absent from ViewMObjectDevices; MObjectID is never
				// assigned, so the icon is always Active or Deactive.
				q = new SqlStmt( AGS.SqlConn );
				q.InitQuery();
				q.Append( @"
SELECT serialNR, globalTypeID, subtype, idDevice, IsActive FROM Device 
WHERE  idDevice NOT IN (SELECT DISTINCT idDevice FROM ViewMObjectDevices) " );

				if( !mShowArchived )
				{
					q.Append( " AND (archived IS NULL OR archived = 0) " );
				}
				q.PrepareQuery();

				q.Execute();
				// style dla kolumny serialNr
				var cs = new CellStyle
						 {
							 WordWrap = true
						 };

				// tworzę fizyczną listę urz.
				while( q.Read() )
				{
					var dev = new DevData
								{
									SerialNR = q.GetString( 0 ).Trim(),
									GlobalTypeID = q.GetInt32( 1 ),
									Subtype = q.GetInt8( 2 ),
									IdDevice = q.GetInt32( 3 ),
									IsActive = q.GetBoolean( 4 )
								};

					var r = new Row();
					r.Cells.AddRange( new[] 
					{ 
						new Cell( "", ImageListVehicles.Images[ GetImgType( dev.MObjectID, dev.IsActive ) ] ), 
						new Cell( string.Format("<b>{2}</b><br/><font color='gray'>{1}: {0}</font>", DevTypes.GetTypeName((DeviceType)dev.GlobalTypeID, dev.Subtype), 
														string.Format("#{0:00000}", dev.IdDevice),
														dev.SerialNR.Trim()), cs ) 
					} );
					r.Tag = dev;
					r.Editable = false;
					TableModel.Rows.Add( r );
					mBuffor.Add( r );
				}
				q.Close();
			}
			catch( SqlException e )
			{
				if (q != null)
					q.Close();
				Logs.Log( Logs.LogLevel.Error, e );
				TorlafenMessageBox.Show( LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error );
			}
			finally
			{
				if( q != null ) q.Close();
				EndUpdate();
				RecalcColumnSize();
			}
		}

		/// <summary>
		/// mask is matched against one part of the text cell's markup, chosen by col; an empty mask
		/// restores every buffered row.
		/// </summary>
		public void Filter(string mask, int col)
		{
			BeginUpdate();
			TableModel.Clear();

			// The cell text and the mask are both lowercased, so the match ignores letter case.
			if( mask.Length > 0 )
			{
				foreach( Row row in mBuffor )
				{
					// After lowercasing, the markup is split on the bold tags. A RefreshList row
					// "<p wrap='none'><b>ab12</b><br/>..." gives three parts, with the serial at
					// index 1. A RefreshListSpecial row "<b>ab12</b><br/>..." gives two parts,
					// with the serial at index 0. col must therefore be a valid index for the rows
					// that were loaded.
					if( row.Cells[1].Text.ToLower().Split( new[] { "<b>", "</b>" }, StringSplitOptions.RemoveEmptyEntries )[col].Contains( mask.ToLower() ) )
					{
						TableModel.Rows.Add( row );
					}
				}
			}
			else
			{
				foreach( Row row in mBuffor ) TableModel.Rows.Add( row );
			}
			
			EndUpdate();
			RecalcColumnSize();
		}

		#endregion

		#region metody private

		/// <summary>
		/// Stretches the text column over the free width and makes room for the vertical scrollbar
		/// when the rows will not fit.
		/// </summary>
		private void RecalcColumnSize()
		{
			if( textColumn1 != null )
			{
				// ustawiam szerokość kolumny z opisami na szerokość całego obszaru
				textColumn1.Width = Math.Max( ClientSize.Width - imageColumn1.Width - 4, 170 );

				// sprawdzam czy pojawi się scroolbar
				if( ClientSize.Height / TableModelObj.RowHeight < TableModelObj.Rows.Count )
					textColumn1.Width -= SystemInformation.VerticalScrollBarWidth;
			}
		}

		/// <summary>
		/// Hooked to Resize in InitializeComponent so that the column width follows the control's
		/// size.
		/// </summary>
		private void TableObjects_Resize(object sender, EventArgs e)
		{
			RecalcColumnSize();
		}

		#endregion

		#region enum DevImgKind

		/// <summary>
		/// The numeric values are indexes into ImageListVehicles and depend on the order of the Add
		/// calls in the constructor.
		/// </summary>
		private enum DevImgKind
		{
			Active,
			ActiveCar,
			Deactive,
			DeactiveCar
		}

		#endregion

		#region GetImgType

		/// <summary>
		/// Metoda zwraca indeks do ImageListVehicles w zależności od tego czy urz. ma przypisaną rez. ruchomość
		/// oraz czy jest aktywne.
		/// </summary>
		/// <param name="mObjectID">Identyfikator rez. ruchomości.</param>
		/// <param name="isActive">Czy urządzenie jest aktywne.</param>
		private int GetImgType( SqlInt32 mObjectID, bool isActive )
		{
			// The row's icon depends on two things: whether the device is linked to a measure
			// object (car icon) and whether the device is active.
			int img = 0;
			if( mObjectID.IsNull )
				img = isActive ? (int)DevImgKind.Active : (int)DevImgKind.Deactive;
			else
				img = isActive ? (int)DevImgKind.ActiveCar : (int)DevImgKind.DeactiveCar;
			return img;
		}

		#endregion

		#region Disposing

		/// <summary>
		/// components owns ImageListVehicles, so disposing it releases the image list together with
		/// the control.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Designer setup: a 20-pixel image column, a 175-pixel text column, rows 32 pixels high,
		/// no header, and full-row selection.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Row row1 = new Row();
			ColumnModelObj = new ColumnModel();
			imageColumn1 = new ImageColumn();
			textColumn1 = new TextColumn();
			TableModelObj = new TableModel();
			ImageListVehicles = new ImageList( components );
			((ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// ColumnModelObj
			// 
			ColumnModelObj.Columns.AddRange( new Column[] { imageColumn1, textColumn1 } );
			// 
			// imageColumn1
			// 
			imageColumn1.Alignment = ColumnAlignment.Center;
			imageColumn1.DrawText = false;
			imageColumn1.Width = 20;
			// 
			// textColumn1
			// 
			textColumn1.Width = 175;
			// 
			// TableModelObj
			// 
			TableModelObj.RowHeight = 32;
			row1.ChildIndex = 0;
			row1.Sortable = true;
			TableModelObj.Rows.AddRange( new Row[] { row1 } );
			// 
			// ImageListVehicles
			// 
			ImageListVehicles.ColorDepth = ColorDepth.Depth32Bit;
			ImageListVehicles.ImageSize = new System.Drawing.Size( 16, 16 );
			ImageListVehicles.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// DeviceList
			// 
			AlternatingRowColor = System.Drawing.Color.FromArgb( 244, 244, 244 );
			ColumnModel = ColumnModelObj;
			EnableWordWrap = true;
			FullRowSelect = true;
			HeaderStyle = ColumnHeaderStyle.None;
			Size = new System.Drawing.Size( 244, 369 );
			TableModel = TableModelObj;
			UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			Resize += new EventHandler( TableObjects_Resize );
			((ISupportInitialize)this).EndInit();
			ResumeLayout( false );
		}

		#endregion
	}
}
