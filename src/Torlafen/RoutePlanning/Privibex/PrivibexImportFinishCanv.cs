/*
 * Shows the import records whose state is Ok in a details list, one row per record, numbered from
 * 1. Init with a list stores it and refills the rows, and each row keeps its record in Tag. Column
 * headers are localized on construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;

namespace Torlafen.RoutePlanning.Privibex
{
	public partial class PrivibexImportFinishCanv : UserControl, ILocalizable, ICanvas
	{
		/// <summary>
		/// Null until Init(List) is called; while null, ShowRecords does nothing.
		/// </summary>
		private List<BaseImportRecord> mRecords;

		/// ------------------------------------------------------------------
		public PrivibexImportFinishCanv()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it overwrites the header texts the designer
			// set.
			Localize();
		}
		#region реализация ILocalizable
		/// ------------------------------------------------------------------
		public void Localize()
		{
			// Without a localizer, the designer's Polish header texts stay.
			if( LC.Localizer != null )
			{
				ColLp.Text               = LC.Localizer["Common.Lp"];
				ColNumberZIO.Text        = LC.Localizer["RoutePlan.LabNumberZIO"];
				ColPlaceZSEE.Text        = LC.Localizer["RoutePlan.LabPlaceZSEE"];
				ColPhone.Text            = LC.Localizer["Common.Phone"];
				ColPostCode.Text         = LC.Localizer["Common.Zip"];
				ColCity.Text             = LC.Localizer["Maps.City"];
				ColStreet.Text           = LC.Localizer["Common.Street"];
				ColStreetNumber.Text     = LC.Localizer["Common.BuildingNumber"];
				ColFlatNumber.Text       = LC.Localizer["Common.FlatNumber"];
				ColAddrAnnotation.Text   = LC.Localizer["RoutePlan.LabAddrAnnotation"];
				ColCreatDate.Text        = LC.Localizer["RoutePlan.LabCreatDate"];
				ColReceiptDate.Text      = LC.Localizer["RoutePlan.LabReceiptDate"];
				ColOperatorRole.Text     = LC.Localizer["RoutePlan.LabOperatorRole"];
				ColOrderAnnotation.Text  = LC.Localizer["RoutePlan.LabOrderAnnotation"];
			}
		}
		#endregion
		#region реализация ICanvas
		/// ------------------------------------------------------------------
		public void Init()
		{
		}
		/// ------------------------------------------------------------------
		public void Init( List<BaseImportRecord> m )
		{
			mRecords = m;
			ShowRecords();
		}
		/// ------------------------------------------------------------------
		private void ShowRecords()
		{
			if( mRecords == null )
				return;
			// Clearing first makes a repeated Init replace the rows instead of appending to them.
			LvFinish.Items.Clear();
			// Only Ok records are counted, so numbering has no gaps: if the second of three
			// records is not Ok, the rows read 1 and 2.
			int tmpLp = 0;
			foreach( BaseImportRecord rec in mRecords )
				if( rec.State == ImportRecordStatus.Ok )
				{
					tmpLp++;
					// Subitems must follow the order of LvFinish.Columns, or values land under the
					// wrong headers.
					ListViewItem lvi = LvFinish.Items.Add( tmpLp.ToString() );
					lvi.SubItems.Add(rec.NumberZIO);
					lvi.SubItems.Add(rec.PlaceZSEE);
					lvi.SubItems.Add(rec.Phone);
					lvi.SubItems.Add(rec.Address.PostCode);
					lvi.SubItems.Add(rec.Address.City);
					lvi.SubItems.Add(rec.Address.Street);
					lvi.SubItems.Add(rec.Address.StreetNumber);
					lvi.SubItems.Add(rec.Address.FlatNumber);
					lvi.SubItems.Add(rec.AddrAnnotation);
					lvi.SubItems.Add(rec.CreatDateStr);
					// Joins the date and its info with "; ", so "D" and "I" give "D; I", while an
					// empty date gives only "I".
					String receiptDate = rec.ReceiptDateStr;
					if( !String.IsNullOrEmpty( receiptDate ) )
						receiptDate += "; ";
					receiptDate += rec.ReceiptDateInfo;
					lvi.SubItems.Add( receiptDate );
					lvi.SubItems.Add( rec.OperatorRole );
					lvi.SubItems.Add( rec.OrderAnnotation );
					lvi.UseItemStyleForSubItems = false;
					// Links the row back to its source record.
					lvi.Tag = rec;
				}
		}
		#endregion
	}
}
