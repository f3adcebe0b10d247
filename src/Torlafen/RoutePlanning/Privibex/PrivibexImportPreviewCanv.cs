/*
 * Turns rows of imported tabular data into import records, shows them in a list with state
 * counters, and lets the user edit records and geocode their addresses before the import goes
 * ahead. The caller sets ImportValues and ImportFilter and then calls Init, which loads the icons
 * and runs AnalizeRecords followed by ShowRecords; the filter gives the column index of each field
 * within a row. Rows are grouped into records by their ZIO number, and state flags are set while
 * parsing and again while geocoding. CalculateStates recomputes the header counters after each
 * change, and CheckBeforImport and LocalizeClients are the internal entry points for confirming
 * and geocoding the records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using FentaTo.Log;

using Torlafen.LangTools;
using Torlafen.Kernel;

using static Torlafen.Maps.MInf;
using Torlafen.MapInterface;

namespace Torlafen.RoutePlanning.Privibex
{
	///<summary>Kanwa do importu CSV i odwzorowywania na obiekty aplikacji.</summary>
    internal class PrivibexImportPreviewCanv: System.Windows.Forms.UserControl, ILocalizable, ICanvas
    {
        #region Properties

        /// <summary>Zaczytane wartości.</summary>
		public List<List<string>> ImportValues { get { return mValues; } set { mValues = value; } }
		/// <summary>Filtr do zczytania wartości.</summary>
		public ImportFilter ImportFilter { get { return mFilter; } set { mFilter = value; } }
		/// <summary>Zczytane rekordy.</summary>
		public List<BaseImportRecord> Records { get { return mRecords; } }
        /// <summary>Informacja czy zlokalizowano adresy w bieżącej kanwie.</summary>
        public bool Localized { get { return mLocalized; } }

        #endregion

        #region Fields
		/// <summary>Zaczytane rekordy.</summary>
		private List<BaseImportRecord> mRecords= new List<BaseImportRecord>();
		/// <summary>Zaczytane wartości.</summary>
		private List<List<string>> mValues;
		/// <summary>Filtr do zczytania wartości.</summary>
		private ImportFilter mFilter;

		/// <summary>Informacja czy przeprowadzono lokalizację adresów.</summary>
        private bool mLocalized= false;
        #endregion

        #region Init
		///<summary>Konstruktor.</summary>
		public PrivibexImportPreviewCanv()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because Localize writes into column headers, the
			// menu item and tooltips that only exist once the designer code has created them.
			Localize();
		}

		///<summary>Lokalizuje komponenta.</summary>
		public void Localize()
		{
			// Without a localizer the designer texts stay in place and no tooltips are attached to
			// the counter labels.
			if (LC.Localizer != null)
			{
				ColNumberZIO.Text= LC.Localizer["RoutePlan.LabNumberZIO"];
				ColPlaceZSEE.Text= LC.Localizer["RoutePlan.LabPlaceZSEE"];
				ColPhone.Text= LC.Localizer["Common.Phone"];
				ColPostCode.Text= LC.Localizer["Common.Zip"];
				ColCity.Text= LC.Localizer["Maps.City"];
				ColStreet.Text= LC.Localizer["Common.Street"];
				ColBuildingNumber.Text= LC.Localizer["Common.BuildingNumber"];
				ColFlatNumber.Text= LC.Localizer["Common.FlatNumber"];
				ColAddrAnnotation.Text= LC.Localizer["RoutePlan.LabAddrAnnotation"];

				ColCreatDate.Text= LC.Localizer["RoutePlan.LabCreatDate"];
				ColReceiptDate.Text= LC.Localizer["RoutePlan.LabReceiptDate"];

				ColOperatorRole.Text= LC.Localizer["RoutePlan.LabOperatorRole"];
				ColOrderAnnotation.Text= LC.Localizer["RoutePlan.LabOrderAnnotation"];

				MIDocDetails.Text= LC.Localizer["RoutePlan.LabelDocDetails"];

				// Each counter label gets a tooltip whose title names the state it counts, using
				// the same texts that TranslateState puts into the list.
				AddHint(LAllRecords, LC.Localizer["CardFiles.ImportRecordCount"], null, "");
				AddHint(LOK, TranslateState(ImportRecordStatus.Ok), null, "");
				AddHint(LDataFail, TranslateState(ImportRecordStatus.DataFail), null, "");
				AddHint(LAddressFail, TranslateState(ImportRecordStatus.AddressFail), null, "");
				AddHint(LNoOrder, TranslateState(ImportRecordStatus.NoOrder), null, "");
			}
		}

		///<summary>Inicjalizuje kanwę.</summary>
		public void Init()
		{		
			// The order of these images fixes the indices that GetImgIndex returns: 0 is the OK
			// icon, 3 the error circle, 4 the red globe and 5 the delete icon; the other images
			// are not picked by any index shown here.
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.OKCircle16);
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.Calendar16);
			StateImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Sum16);
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.ErrorCircle16);
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.MapGlobeRed16);
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.DeleteOne16);			
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.Workers16);
			StateImgList.Images.Add(Torlafen.ResData.Properties.Resources.ErrorUser16);

			LAllRecords.Image= Torlafen.ResData.Properties.Resources.Counter16;
			MIDocDetails.Image= Torlafen.ResData.Properties.Resources.Empty16;

			LOK.Image= Torlafen.ResData.Properties.Resources.OKCircle16;
			LDataFail.Image= Torlafen.ResData.Properties.Resources.ErrorCircle16;
			LAddressFail.Image= Torlafen.ResData.Properties.Resources.MapGlobeRed16;
			LNoOrder.Image= Torlafen.ResData.Properties.Resources.DeleteOne16;

			BtnAdd.Image= Torlafen.ResData.Properties.Resources.Add16;
			BtnDel.Image= Torlafen.ResData.Properties.Resources.Delete16;

			// Analysis runs only if ImportValues and ImportFilter were set before Init; otherwise
			// the list and counters stay empty.
			if (mValues != null && mValues.Count > 0 && mFilter != null)
			{
				AnalizeRecords();
				ShowRecords();
			}

            // New data has not been geocoded yet, so LocalizeClients must run again instead of
            // returning at once.
            mLocalized= false;
        }
        #endregion

        #region Records Analize
		///<summary>Przetwarza dane z dokumentu na obiekty.</summary>
		private void AnalizeRecords()
		{
			// Clearing first lets a repeated analysis rebuild the list from scratch instead of
			// appending duplicates.
			mRecords.Clear();
            // Placeholder with an empty number that is never added to mRecords; it only gives the
            // first data row something to compare against, so that row always starts a new record.
            BaseImportRecord rec= new BaseImportRecord();
            rec.NumberZIO= string.Empty;
            rec.Address= new BaseAddress();
            rec.Ingredients= new List<OrderIngredient>();
			// Row 0 is skipped and treated as the header row.
			for (int i= 1; i < mValues.Count; i++) // mValues[i] => wiersz danych
			{
                // A row whose number matches the current record, ignoring case, is an order line
                // of that record; any other row, and every row with an empty number, starts a new
                // record. For rows "A1", "a1", "B2" the result is record A1 with one order line
                // and record B2 with none.
                List<string> line= mValues[i];

                // Odczyt z bieżącej linii
                string _numberZIO= line[mFilter.NumberZIO];

                // Czy nowy rekord
                if (!string.Equals(_numberZIO, rec.NumberZIO, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(_numberZIO))
                {
                    // Nowy rekord
                    rec= new BaseImportRecord();
                    rec.Address= new BaseAddress();
                    rec.Ingredients= new List<OrderIngredient>();
                
                    // Zaczytanie danych dodatkowych w linii
                    rec.NumberZIO= _numberZIO;
                    // The row that starts a record only supplies the record's own fields; its type
                    // and count columns are not read as an order line.
                    rec.PlaceZSEE= line[mFilter.PlaceZSEE];
                    rec.Phone= line[mFilter.Phone];
                
                    rec.AddrAnnotation= line[mFilter.AddrAnnotation];
                
                    // Data odbioru
                    string[] lst= line[mFilter.ReceiptDate].Split(',');
                    // The cell is split on commas: when the first part parses as a date, the
                    // remaining parts are joined without the commas into ReceiptDateInfo, so a
                    // cell "X,a,b" with a parsable X gives the info "ab". When parsing fails, the
                    // whole cell is kept as info, and the state is left unchanged.
                    if (lst != null && lst.Length > 0)
                    {
                        if (DateTime.TryParse(lst[0], out rec.ReceiptDate))
                        {
                            lst[0]= string.Empty;
                            rec.ReceiptDateInfo= string.Concat(lst);
                        }
                        else
                        {
                            rec.ReceiptDate= BaseImportRecord.DateFailValue;
                            rec.ReceiptDateInfo= line[mFilter.ReceiptDate];
                        }
                    }
                    else rec.ReceiptDateInfo= line[mFilter.ReceiptDate];
                
                    rec.OperatorRole= line[mFilter.OperatorRole];
                    rec.OrderAnnotation= line[mFilter.OrderAnnotation];
                    // Odczyt adresu
                    string _annotation;
                    BaseAddress ad= new BaseAddress();
                    ad.PostCode= line[mFilter.PostCode].Trim();
                    // FilterWarsaw splits a city written as the city name, a dash and a district
                    // into the city and the district text; any other city value comes back trimmed
                    // with an empty district.
                    ad.City= FilterWarsaw(line[mFilter.City], out _annotation);
                    ad.District= _annotation.Trim();
                    ad.Street= line[mFilter.Street].Trim();
                    ad.StreetNumber= line[mFilter.BuildingNumber].Trim();
                    ad.FlatNumber= line[mFilter.FlatNumber].Trim();
                    rec.Address= ad;
                    // Only the format of the postcode and the presence of a city are checked here;
                    // whether the address really exists is decided later by LocalizeRecords.
                    if (!CheckAddress(ad.PostCode, ad.City))
                    {
                        rec.StateSet(ImportRecordStatus.AddressFail);
                    }
                    
                    // Sprawdzenie dostępności danych (rekord bez danych)
                    if (string.IsNullOrEmpty(_numberZIO) && string.IsNullOrEmpty(rec.PlaceZSEE) && string.IsNullOrEmpty(rec.Phone))
                    {
                        // A record counts as lacking data when its number, place and phone are all
                        // empty.
                        rec.StateSet(ImportRecordStatus.DataFail);
                    }
                    // Data wprowadzenia
                    if(!DateTime.TryParse(line[mFilter.CreatDate], out  rec.CreatDate))
                    {
                        // An unreadable creation date is stored as the failure marker value and
                        // also marks the record as DataFail, unlike an unreadable receipt date.
                        rec.CreatDate= BaseImportRecord.DateFailValue;
					    rec.StateSet(ImportRecordStatus.DataFail);
                    }
                    // Dodanie rekordu
                    mRecords.Add(rec);
                }
                else //  Odczyt zleceń
                {
                    // Sprawdzenie adresu z poprzednich zleceń
                    if (rec.Ingredients.Count <= 0)
                    {
                        // Odczyt adresu
                        string _annotation;
                        // The first order line of a record reads the address again and replaces
                        // the address taken from the record's first row, setting or clearing
                        // AddressFail to match; later order lines leave the address as it is.
                        BaseAddress ad= new BaseAddress();
                        ad.PostCode= line[mFilter.PostCode].Trim();
                        ad.City= FilterWarsaw(line[mFilter.City], out _annotation);
                        ad.District= _annotation.Trim();
                        ad.Street= line[mFilter.Street].Trim();
                        ad.StreetNumber= line[mFilter.BuildingNumber].Trim();
                        ad.FlatNumber= line[mFilter.FlatNumber].Trim();
                        rec.Address= ad;
                        if (!CheckAddress(ad.PostCode, ad.City))
                        {
                            rec.StateSet(ImportRecordStatus.AddressFail);
                        }
                        else rec.StateClear(ImportRecordStatus.AddressFail);
                    }

                    // The type name cell is mapped to a category; names that do not map give
                    // Unknow.
                    EPrivibexCategory _category= ImportCategory.GetCategory(line[mFilter.TypeNameZIO]);
                    int _cnt;
                    // The count must be a positive integer; anything else marks DataFail and adds
                    // an order line with count 0.
                    if (!int.TryParse(line[mFilter.Count].Trim(), out _cnt) || _cnt <= 0)
                    {
                        rec.StateSet(ImportRecordStatus.DataFail);
                        _cnt= 0;
                    }
                    // Sprawdzenie kategorii ZZiST
                    // - Składniki dotychczas istniejące
                    OrderIngredient oi= null;
                    // Order lines of a known category are merged: lines of the same category with
                    // counts 2 and 3 give one ingredient with Count 5.
                    if (_category != EPrivibexCategory.Unknow)
                    {
                        foreach (OrderIngredient o in rec.Ingredients)
                        {
                            if (o.TypeNameZIO == _category)
                            {
                                oi= o;
                                oi.Count+= _cnt;
                                break;
                            }
                        }
                    }
                    else rec.StateSet(ImportRecordStatus.DataFail);
                    // No existing ingredient matched, either because the category is new for this
                    // record or because it is Unknow, which is never merged, so each unknown line
                    // adds its own ingredient.
                    if (oi == null)
                    {
                        oi= new OrderIngredient();
                        oi.Count= _cnt;
                        oi.TypeNameZIO= _category;
                        if (_category == EPrivibexCategory.Unknow)
                        {
                            // The raw type name is kept so that an unknown category can still be
                            // shown and corrected.
                            oi.UnknowTypeNameZIO= line[mFilter.TypeNameZIO].Trim();
                        }
                        rec.Ingredients.Add(oi);
                    }                    
                }
			} // For i
			
            // Dodatkowa kontrola
            foreach (BaseImportRecord ri in mRecords)
			{
                // Brak zleceń dla adresu
                if (ri.Ingredients == null || ri.Ingredients.Count <= 0)
                {
                    // A record with no order lines gets a null ingredient list and the NoOrder
                    // flag, so later code must not expect an empty list here.
                    ri.Ingredients= null;
                    ri.StateSet(ImportRecordStatus.NoOrder);
                }
            }
            // Podlicza rekordy
			CalculateStates();
        }

		///<summary>Sprawdza poprawność adresu.</summary>
		private bool CheckAddress(string postCode, string city)
		{
			// Accepts only a postcode of six characters with its first dash at index 2 and digits
			// elsewhere: "00-950" passes, while "00950" fails on length and "0-0950" fails on the
			// dash position.
			if (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(postCode)) return false;
			if (postCode.Length != 6 || postCode.IndexOf('-') != 2) return false;
			for (int i= 0; i < postCode.Length; i++)
			{
				if (postCode[i] < '0' || postCode[i] > '9')
				{
					if (postCode[i] != '-')
					{
						return false;
					}
				} // if
			} // for i
			return true;
		}

		///<summary>Sprawdza czy miejscowość to Warszawa lub podzielnica.</summary>
		private string FilterWarsaw(string city, out string annotation)
		{
			annotation= string.Empty;
			city= city.Trim();
			int _ind= city.IndexOf('-');
			// The dash must come at or after the length of the city name being tested for. For
			// "Warszawa - Mokotów" the dash is at index 9, the trimmed prefix matches ignoring
			// case, the prefix is returned as typed, and "Mokotów" becomes the annotation. For
			// "Łódź-Bałuty" the dash is at index 4, so the whole trimmed text is returned.
			if (_ind >= "warszawa".Length)
			{
				string _warszawa= city.Substring(0, _ind).Trim();
				if (string.Equals(_warszawa, "warszawa", StringComparison.OrdinalIgnoreCase))
				{

					if (_ind + 1 < city.Length)
					{
						annotation= city.Substring(_ind + 1, city.Length - (_ind + 1)).Trim();

					}
					return _warszawa;
				}
			} // if
			return city;
		}
        #endregion
        #region List

		///<summary>Sprawdza zbiór flag.</summary>
		private bool CheckSet(ImportRecordStatus state, ImportRecordStatus flags)
		{
			// True only when every bit of flags is also set in state: DataFail|AddressFail checked
			// against AddressFail gives true.
			return (state & flags) == flags;
		}

		///<summary>Analizuje poprawność rekordów i aktualizuje informacje widoczne w nagłówku kanwy.</summary>
		private void CalculateStates()
		{
			// The array is sized by the number of enum values, but only slots 0 to 3 are filled:
			// OK, data, address and no-order counts.
			int[] cnt= new int[Enum.GetValues(typeof(ImportRecordStatus)).Length];
			int allCnt= 0;
			foreach (BaseImportRecord rec in mRecords)
			{
				// Records counted as OK are not counted in any failure slot, while a record
				// carrying several failure flags adds one to each matching slot.
				allCnt++;
				if (rec.StateCheckSet(ImportRecordStatus.Ok))
				{
					cnt[0]++;
				}
				else 
				{
					if (rec.StateCheckSet(ImportRecordStatus.DataFail)) cnt[1]++; // LDataFail
					if (rec.StateCheckSet(ImportRecordStatus.AddressFail)) cnt[2]++; // LAddressFail
					if (rec.StateCheckSet(ImportRecordStatus.NoOrder)) cnt[3]++; // LNoOrder
				}
			}
			
            // The leading space separates the number from the label's icon.
            LAllRecords.Text= string.Format(" {0}", allCnt);
			LOK.Text= string.Format(" {0}", cnt[0]);
			LDataFail.Text= string.Format(" {0}", cnt[1]);
			LAddressFail.Text= string.Format(" {0}", cnt[2]);
			LNoOrder.Text= string.Format(" {0}", cnt[3]);
		}

		///<summary> Wyświetla rekordy jako elementy w kanwie.</summary>
		private void ShowRecords()
		{
			// Batching the rebuild avoids redrawing the list once per added item.
			LvPreview.BeginUpdate();
			LvPreview.Items.Clear();
			foreach (BaseImportRecord rec in mRecords)
			{
				LvPreviewAdd(rec);
			} // foreach
			LvPreview.EndUpdate();
		}

		///<summary>Dodaje element wskazany jako parametr jako pozycja listy w kanwie.</summary>
		private void LvPreviewAdd(BaseImportRecord rec)
		{
			// The item text is the state column, so the sub-items added next fill columns 1 to 13
			// in the designer's column order; FillListViewItem relies on the same positions.
			ListViewItem li= LvPreview.Items.Add(TranslateState(rec.State));
			li.SubItems.Add(rec.NumberZIO);
			li.SubItems.Add(rec.PlaceZSEE);
			li.SubItems.Add(rec.Phone);
            li.SubItems.Add(rec.Address.PostCode);
            li.SubItems.Add(rec.Address.City);
            li.SubItems.Add(rec.Address.Street);
            li.SubItems.Add(rec.Address.StreetNumber);
            li.SubItems.Add(rec.Address.FlatNumber);

            li.SubItems.Add(rec.AddrAnnotation);
            li.SubItems.Add(rec.CreatDateStr);
            string _recDate= rec.ReceiptDateStr;
            if (!string.IsNullOrEmpty(_recDate)) _recDate+= "; ";
            _recDate+= rec.ReceiptDateInfo;
            li.SubItems.Add(_recDate);

            li.SubItems.Add(rec.OperatorRole);
            li.SubItems.Add(rec.OrderAnnotation);

			// Icon and text come from matching priority checks in GetImgIndex and TranslateState,
			// so both name the same state.
			li.ImageIndex= GetImgIndex(rec.State);
			// Without this, per-sub-item colors and fonts would be ignored and the item style
			// would apply to the whole row.
			li.UseItemStyleForSubItems= false;
			// The record is kept on the item so that editing, deletion and icon refresh can find
			// it from the list row.
			li.Tag= rec;
		}

        /// <summary>Pobiera indeks ikony do stanu elementu.</summary>
		private int GetImgIndex(ImportRecordStatus status)
		{
			// Only one icon is shown even when several flags are set, and the order of checks
			// decides which: DataFail, then NoOrder, then AddressFail. DataFail|AddressFail gives
			// index 3, and a state with none of these flags gives -1, which shows no icon.
			if (status == ImportRecordStatus.Ok) return 0;
			if (CheckSet(status, ImportRecordStatus.DataFail)) return 3;
			if (CheckSet(status, ImportRecordStatus.NoOrder)) return 5;
			if (CheckSet(status, ImportRecordStatus.AddressFail)) return 4;
			return -1;
		}

		///<summary>Konwertuje status na stringa zlokalizowanego.</summary>
		private string TranslateState(ImportRecordStatus status)
		{
			// Uses the same priority as GetImgIndex; without a localizer the raw enum name is
			// shown instead.
			if (LC.Localizer == null) return status.ToString();
			if (status == ImportRecordStatus.Ok) return LC.Localizer["RoutePlan.ImportRecOk"];
			if (CheckSet(status, ImportRecordStatus.DataFail)) return LC.Localizer["RoutePlan.ImportRecOther"];
			if (CheckSet(status, ImportRecordStatus.NoOrder)) return LC.Localizer["RoutePlan.PrivibexNoOrder"];
			if (CheckSet(status, ImportRecordStatus.AddressFail)) return LC.Localizer["RoutePlan.ImportRecAddressFail"];
			return "";
		}
		#endregion

		#region OperationControl
		///<summary>Sprawdza czy wszystko w porządku i rozpoczęcie importu.</summary>
		internal bool CheckBeforImport()
		{
			// A record counts as OK only when its state equals Ok exactly, so any extra flag
			// excludes it.
			int _all_cnt= 0;
			int _ok_cnt= 0;
			foreach (BaseImportRecord rec in mRecords)
			{
				_all_cnt++;
				if (rec.State == ImportRecordStatus.Ok) _ok_cnt++;
			}

			if (_ok_cnt == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NoRecordsToSave"],
					LC.Localizer["RoutePlan.Privibex_FImportTitle"],
					MessageBoxButtons.OK, MessageBoxIconA.Information);
				return false;
			}

			// When some records are not OK the user is asked whether to continue; answering No
			// stops the import.
			if (_all_cnt > _ok_cnt && 
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.RecordsNotOkQuestion"],
				LC.Localizer["RoutePlan.Privibex_FImportTitle"],
				MessageBoxButtons.YesNo, MessageBoxIconA.Question)
				== DialogResult.No) return false;
			return true;
		}

		///<summary>Poprawia współrzędne zgodne z bazą.</summary>
		internal bool LocalizeClients()
		{
            // Geocoding runs once per loaded data set; Init resets the flag.
            if (mLocalized) return true;
			TorlafenMessageBox.Show(LC.Localizer["RoutePlan.StartLocalizeInfo"],
				LC.Localizer["RoutePlan.Privibex_FImportTitle"],
				MessageBoxButtons.OK, MessageBoxIconA.Info);
            
            // Tymczasowy kursor obrotu
			Cursor _cur= Cursor;
			Cursor= Cursors.WaitCursor;
            
            int _failCnt= 0;
            // failCnt counts the records that LocalizeRecords marked as AddressFail during this
            // run.
            LocalizeRecords(ref _failCnt);
            
            // Powrót do kursora poprzedniego
			Cursor= _cur;
            // Icons and counters are refreshed only when geocoding finished; after a failed run
            // the earlier error message is all the user sees.
            if (mLocalized)
            {
                RefreshRecordsIcon();
                CalculateStates();
                if (_failCnt > 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.AddressFailInfo"],
                        LC.Localizer["RoutePlan.Privibex_FImportTitle"],
                        MessageBoxButtons.OK, MessageBoxIconA.Info);
                }
                else 
                {
                    TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeEndInfo"], 
                        LC.Localizer["RoutePlan.Privibex_FImportTitle"],
                        MessageBoxButtons.OK, MessageBoxIconA.Info);
                }
            }
			return false;
		}

		///<summary>Pobiera współrzędne do adresów (tylko te bez jednoznacznego wyniku specyfikacji w imporcie).</summary>
		private bool LocalizeRecords(ref int failCnt)
		{
			// Without a map data source the method reports the missing connection and leaves every
			// record unchanged.
			IMapDataService _source= ModInfo.GetMapDataSource();
			if (_source == null)
			{
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.NotMapConnection"],
					LC.Localizer["RoutePlan.Privibex_FImportTitle"],
					MessageBoxButtons.OK,
					MessageBoxIconA.Error);

				return false;
			}

            // Only records that are fully OK and have no area yet are sent; records already given
            // an area by an earlier run or by editing are skipped.
            List<PointToLocalize> addrs= new List<PointToLocalize>();
            foreach (BaseImportRecord rec in mRecords)
            {
                if (rec.State == ImportRecordStatus.Ok && rec.Address.Area == null)
                {
                    addrs.Add(rec.Address.Point);
                }
			}

			try 
			{
				// A single batch call; the results are expected in the same order as the addresses
				// sent.
				List<GeocodePositionPoint> _res= _source.Geocode(addrs, false);
				if (_res != null)
				{
					List<PositionPoint> _toDegeocode= new List<PositionPoint>();
					foreach (PositionPoint pp in _res)
					{
						_toDegeocode.Add(pp);
					} 
					// The geocoded positions are turned back into descriptions so that the
					// postcode found can be compared with the imported one.
					List<PointDescription> _degeocoded= _source.Degeocode(_toDegeocode, null);

					// The second loop must apply exactly the same filter as the collecting loop,
					// so that the running index _ind pairs each record with its own geocoding
					// result; changing a record's state between the two loops would shift that
					// pairing.
					int _ind= 0;
                    foreach (BaseImportRecord rec in mRecords)
                    {
                        if (rec.State == ImportRecordStatus.Ok && rec.Address.Area == null)
                        {
                            GeocodeLevel _lbres= _res[_ind].Information;
                            BaseAddress ad= rec.Address;
                            bool _correct;
                            // The checks stop at the first failure: the area must be created, the
                            // result must reach postcode level, the postcode found must equal the
                            // imported one, the city must be found, and the street and building
                            // number must be found whenever the record supplies them.
                            if (!ad.CreateAreaObj(_res[_ind])) _correct= false;
                            else if ((_lbres & GeocodeLevel.ZipCode) == GeocodeLevel.Undefined) _correct= false; // Brak kodu pocztowego
                            else if (!string.Equals(ad.PostCode, _degeocoded[_ind].Zip, StringComparison.OrdinalIgnoreCase)) _correct= false; // Kody pocztowe różne
                            else if ((_lbres & GeocodeLevel.City) == GeocodeLevel.Undefined) _correct= false; // Jednak nie ma miasta
                            else if (!string.IsNullOrEmpty(ad.Street) && (_lbres & GeocodeLevel.Street) == GeocodeLevel.Undefined) _correct= false; // numeracja bez ulicy
                            else if (!string.IsNullOrEmpty(ad.StreetNumber) && (_lbres & GeocodeLevel.StreetNumber) == GeocodeLevel.Undefined) _correct= false; // nie ma budynku
                            else _correct= true;

                            if (!_correct)
                            {
                                rec.StateSet(ImportRecordStatus.AddressFail);
                                failCnt++;
                            }
                            _ind++;
						}
					}
					// Set only when the service returned results, so a failed or thrown call
					// leaves the canvas marked as not localized.
					mLocalized= true;
					return true;
				} // if (_res != null)
				TorlafenMessageBox.Show(LC.Localizer["RoutePlan.LocalizeError"],
					LC.Localizer["RoutePlan.Privibex_FImportTitle"],
					MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			} 
			catch (Exception e)
			{
				// Any exception from the service is logged and shown to the user, and the method
				// reports failure.
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(e.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
			}
            return false;
		}

		///<summary>Odświeża oznaczenia ikon w kanwie.</summary>
		private void RefreshRecordsIcon()
		{
			// Only the state icon and the state text are updated; the other columns keep their
			// values, because geocoding changes only the state.
			LvPreview.BeginUpdate();
			foreach (ListViewItem li in LvPreview.Items)
			{
                BaseImportRecord rec= li.Tag as BaseImportRecord;
				li.ImageIndex= GetImgIndex(rec.State);
				li.Text= TranslateState(rec.State);
			}
			LvPreview.EndUpdate();
			LvPreview.Refresh();
		}
		#endregion

		#region LvPreview
		
		/// <summary>
		/// Only the title is filled; the footer and body arguments come from the caller and are
		/// null or empty in every call shown.
		/// </summary>
		private void AddHint(IComponent component, string title, string foot, string hint)
		{
			Tooltips.SetSuperTooltip(component, new SuperTooltipInfo(title, foot, hint, null, null, DevComponents.DotNetBar.eTooltipColor.Office2003));
		}

		///<summary>Edytuj dane rekordu.</summary>
		private void OnRecordItemActivate(object sender, EventArgs e)
		{
			// Shared by double-click activation and the context menu item; with MultiSelect off,
			// anything but one selected item means there is nothing to edit.
			if (LvPreview.SelectedItems.Count != 1) return;
			Cursor _cur= Cursor;
			Cursor= Cursors.WaitCursor;
			ListViewItem li= LvPreview.SelectedItems[0];
			BaseImportRecord rec= (BaseImportRecord)li.Tag;
			// The dialog edits the record object in place, so nothing needs to be copied back
			// after it closes with OK.
			FPrivibexEditRecord frm= new FPrivibexEditRecord();
			frm.Record= rec;
			if (frm.ShowDialog(this) != DialogResult.OK)
			{
				Cursor= _cur;
				return;
			}
			// The row is refilled in place, keeping its position in the list, and the counters are
			// recomputed because the edit may have changed the state.
			FillListViewItem(li, rec);
			CalculateStates();
			LvPreview.Refresh();
			Cursor= _cur;
		}

		/// <summary>
		/// Rewrites every column of an existing row; sub-item indices follow the column order set
		/// in InitializeComponent, with index 0 being the state text.
		/// </summary>
		private void FillListViewItem(ListViewItem im, BaseImportRecord rec)
        {
            im.SubItems[0].Text= TranslateState(rec.State);

			im.SubItems[1].Text= rec.NumberZIO;
			im.SubItems[2].Text= rec.PlaceZSEE;
			im.SubItems[3].Text= rec.Phone;

			im.SubItems[4].Text= rec.Address.PostCode;
			im.SubItems[5].Text= rec.Address.City;
			im.SubItems[6].Text= rec.Address.Street;
			im.SubItems[7].Text= rec.Address.StreetNumber;
			im.SubItems[8].Text= rec.Address.FlatNumber;

			im.SubItems[9].Text= rec.AddrAnnotation;

            im.SubItems[10].Text= rec.CreatDateStr;
            string _recDate= rec.ReceiptDateStr;
            if (!string.IsNullOrEmpty(_recDate)) _recDate+= "; ";
            _recDate+= rec.ReceiptDateInfo;
            im.SubItems[11].Text= _recDate;

            im.SubItems[12].Text= rec.OperatorRole;
            im.SubItems[13].Text= rec.OrderAnnotation;
			
			im.ImageIndex= GetImgIndex(rec.State);
		}

		/// <summary>
		/// Geocodes the loaded records on demand; the result value is not used.
		/// </summary>
		private void BtnLocalize_Click(object sender, EventArgs e)
		{
			LocalizeClients();
		}

		/// <summary>
		/// A new record is added to mRecords and the list only when the edit dialog closes with OK.
		/// </summary>
		private void BtnAdd_Click(object sender, EventArgs e)
		{
			BaseImportRecord rec= new BaseImportRecord();
			FPrivibexEditRecord frm= new FPrivibexEditRecord();
			frm.Record= rec;
			if (frm.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			mRecords.Add(rec);
			LvPreviewAdd(rec);
			CalculateStates();
			LvPreview.Refresh();
		}
		/// <summary>
		/// Removes the selected row and its record from both the list and mRecords, so the two stay
		/// in step.
		/// </summary>
		private void BtnDel_Click(object sender, EventArgs e)
        {
			if (LvPreview.SelectedItems.Count != 1) return;
			ListViewItem li= LvPreview.SelectedItems[0];
			BaseImportRecord rec= (BaseImportRecord)li.Tag;
			LvPreview.Items.Remove(li);
			mRecords.Remove(rec);
		}
		#endregion

		#region ICanvas
		/// <summary>
		/// Explicit interface member that forwards to the control's own Name.
		/// </summary>
		string ICanvas.Name
		{
			get { return Name; }
			set { Name= value; }
		}
		#endregion

        #region InitializeComponent
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// Details view with one row per record; the order of its columns fixes the sub-item
		/// indices used when rows are filled.
		/// </summary>
		private System.Windows.Forms.ListView LvPreview;
		private System.Windows.Forms.ColumnHeader ColNumberZIO;
		private System.Windows.Forms.ColumnHeader ColPlaceZSEE;
		private System.Windows.Forms.ColumnHeader ColPhone;

		private System.Windows.Forms.ColumnHeader ColPostCode;
		private System.Windows.Forms.ColumnHeader ColCity;
		private System.Windows.Forms.ColumnHeader ColStreet;
		private System.Windows.Forms.ColumnHeader ColBuildingNumber;
		private System.Windows.Forms.ColumnHeader ColFlatNumber;

		private System.Windows.Forms.ColumnHeader ColCreatDate;
		private System.Windows.Forms.ColumnHeader ColReceiptDate;

		private System.Windows.Forms.ColumnHeader ColOperatorRole;
		private System.Windows.Forms.ColumnHeader ColOrderAnnotation;

		private System.Windows.Forms.ColumnHeader ColState;
		/// <summary>
		/// Filled in Init and not in the designer code, so its indices exist only after Init has
		/// run.
		/// </summary>
		private System.Windows.Forms.ImageList StateImgList;
		private DevComponents.DotNetBar.LabelX LNoOrder;
		private DevComponents.DotNetBar.LabelX LAddressFail;
		private DevComponents.DotNetBar.LabelX LDataFail;
		private DevComponents.DotNetBar.LabelX LOK;
		private DevComponents.DotNetBar.SuperTooltip Tooltips;
		private System.Windows.Forms.ColumnHeader ColAddrAnnotation;
		private DevComponents.DotNetBar.LabelX LAllRecords;
		private System.Windows.Forms.Button BtnDel;
		private System.Windows.Forms.Button BtnAdd;
		private System.Windows.Forms.ContextMenuStrip DocsMenu;
		private System.Windows.Forms.ToolStripMenuItem MIDocDetails;

		/// <summary>
		/// Releases the designer components container together with the components registered in
		/// it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls, the order of the list columns and the event wiring;
		/// BtnAdd and BtnDel start hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LvPreview = new System.Windows.Forms.ListView();
			this.ColState = new System.Windows.Forms.ColumnHeader();
			this.ColNumberZIO = new System.Windows.Forms.ColumnHeader();
			this.ColPlaceZSEE = new System.Windows.Forms.ColumnHeader();
			this.ColPhone = new System.Windows.Forms.ColumnHeader();
			this.ColPostCode = new System.Windows.Forms.ColumnHeader();
			this.ColCity = new System.Windows.Forms.ColumnHeader();
			this.ColStreet = new System.Windows.Forms.ColumnHeader();
			this.ColBuildingNumber = new System.Windows.Forms.ColumnHeader();
			this.ColFlatNumber = new System.Windows.Forms.ColumnHeader();
			this.ColAddrAnnotation = new System.Windows.Forms.ColumnHeader();
			this.ColCreatDate = new System.Windows.Forms.ColumnHeader();
			this.ColReceiptDate = new System.Windows.Forms.ColumnHeader();
			this.ColOperatorRole = new System.Windows.Forms.ColumnHeader();
			this.ColOrderAnnotation = new System.Windows.Forms.ColumnHeader();
			this.DocsMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MIDocDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.StateImgList = new System.Windows.Forms.ImageList(this.components);
			this.LNoOrder = new DevComponents.DotNetBar.LabelX();
			this.LAddressFail = new DevComponents.DotNetBar.LabelX();
			this.LDataFail = new DevComponents.DotNetBar.LabelX();
			this.LOK = new DevComponents.DotNetBar.LabelX();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.LAllRecords = new DevComponents.DotNetBar.LabelX();
			this.BtnDel = new System.Windows.Forms.Button();
			this.BtnAdd = new System.Windows.Forms.Button();
			this.DocsMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// LvPreview
			// 
			this.LvPreview.Activation = System.Windows.Forms.ItemActivation.TwoClick;
			this.LvPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.LvPreview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColState,
            this.ColNumberZIO,
            this.ColPlaceZSEE,
            this.ColPhone,
            this.ColPostCode,
            this.ColCity,
            this.ColStreet,
            this.ColBuildingNumber,
            this.ColFlatNumber,
            this.ColAddrAnnotation,
            this.ColCreatDate,
            this.ColReceiptDate,
            this.ColOperatorRole,
            this.ColOrderAnnotation});
			this.LvPreview.ContextMenuStrip = this.DocsMenu;
			this.LvPreview.FullRowSelect = true;
			this.LvPreview.GridLines = true;
			this.LvPreview.HideSelection = false;
			this.LvPreview.Location = new System.Drawing.Point(6, 31);
			this.LvPreview.MultiSelect = false;
			this.LvPreview.Name = "LvPreview";
			this.LvPreview.Size = new System.Drawing.Size(848, 235);
			this.LvPreview.SmallImageList = this.StateImgList;
			this.LvPreview.TabIndex = 0;
			this.LvPreview.UseCompatibleStateImageBehavior = false;
			this.LvPreview.View = System.Windows.Forms.View.Details;
			this.LvPreview.ItemActivate += new System.EventHandler(this.OnRecordItemActivate);
			// 
			// ColState
			// 
			this.ColState.Text = "Stan";
			this.ColState.Width = 47;
			// 
			// ColNumberZIO
			// 
			this.ColNumberZIO.Text = "NumberZIO";
			this.ColNumberZIO.Width = 74;
			// 
			// ColPlaceZSEE
			// 
			this.ColPlaceZSEE.Text = "PlaceZSEE";
			this.ColPlaceZSEE.Width = 80;
			// 
			// ColPhone
			// 
			this.ColPhone.Text = "Phone";
			this.ColPhone.Width = 49;
			// 
			// ColPostCode
			// 
			this.ColPostCode.Text = "PostCode";
			this.ColPostCode.Width = 66;
			// 
			// ColCity
			// 
			this.ColCity.Text = "City";
			this.ColCity.Width = 44;
			// 
			// ColStreet
			// 
			this.ColStreet.Text = "Street";
			this.ColStreet.Width = 46;
			// 
			// ColBuildingNumber
			// 
			this.ColBuildingNumber.Text = "BuildingNumber";
			this.ColBuildingNumber.Width = 63;
			// 
			// ColFlatNumber
			// 
			this.ColFlatNumber.Text = "FlatNumber";
			this.ColFlatNumber.Width = 72;
			// 
			// ColAddrAnnotation
			// 
			this.ColAddrAnnotation.Text = "AddrAnnotation";
			// 
			// ColCreatDate
			// 
			this.ColCreatDate.Text = "CreatDate";
			this.ColCreatDate.Width = 61;
			// 
			// ColReceiptDate
			// 
			this.ColReceiptDate.Text = "ReceiptDate";
			this.ColReceiptDate.Width = 68;
			// 
			// ColOperatorRole
			// 
			this.ColOperatorRole.Text = "OperatorRole";
			this.ColOperatorRole.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColOperatorRole.Width = 40;
			// 
			// ColOrderAnnotation
			// 
			this.ColOrderAnnotation.Text = "OrderAnnotation";
			this.ColOrderAnnotation.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ColOrderAnnotation.Width = 40;
			// 
			// DocsMenu
			// 
			this.DocsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIDocDetails});
			this.DocsMenu.Name = "contextMenuStrip1";
			this.DocsMenu.Size = new System.Drawing.Size(191, 48);
			// 
			// MIDocDetails
			// 
			this.MIDocDetails.Name = "MIDocDetails";
			this.MIDocDetails.Size = new System.Drawing.Size(190, 22);
			this.MIDocDetails.Text = "Szczegóły dokumentu";
			this.MIDocDetails.Click += new System.EventHandler(this.OnRecordItemActivate);
			// 
			// StateImgList
			// 
			this.StateImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.StateImgList.ImageSize = new System.Drawing.Size(16, 16);
			this.StateImgList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LNoOrder
			// 
			this.LNoOrder.BackgroundStyle.Class = "";
			this.LNoOrder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LNoOrder.Location = new System.Drawing.Point(279, 3);
			this.LNoOrder.Name = "LNoOrder";
			this.LNoOrder.Size = new System.Drawing.Size(85, 23);
			this.LNoOrder.TabIndex = 4;
			this.LNoOrder.Text = " -Zlecenia";
			// 
			// LAddressFail
			// 
			this.LAddressFail.BackgroundStyle.Class = "";
			this.LAddressFail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LAddressFail.Location = new System.Drawing.Point(370, 3);
			this.LAddressFail.Name = "LAddressFail";
			this.LAddressFail.Size = new System.Drawing.Size(85, 23);
			this.LAddressFail.TabIndex = 6;
			this.LAddressFail.Text = " -Błędny adres";
			// 
			// LDataFail
			// 
			this.LDataFail.BackgroundStyle.Class = "";
			this.LDataFail.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LDataFail.Location = new System.Drawing.Point(188, 3);
			this.LDataFail.Name = "LDataFail";
			this.LDataFail.Size = new System.Drawing.Size(85, 23);
			this.LDataFail.TabIndex = 7;
			this.LDataFail.Text = " -Inne";
			// 
			// LOK
			// 
			this.LOK.BackColor = System.Drawing.SystemColors.Control;
			this.LOK.BackgroundStyle.Class = "";
			this.LOK.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LOK.Location = new System.Drawing.Point(97, 3);
			this.LOK.Name = "LOK";
			this.LOK.Size = new System.Drawing.Size(85, 23);
			this.LOK.TabIndex = 8;
			this.LOK.Text = " -Ok";
			// 
			// Tooltips
			// 
			this.Tooltips.HoverDelayMultiplier = 1;
			this.Tooltips.IgnoreFormActiveState = true;
			this.Tooltips.LicenseKey = "00000000-0000-0000-0000-000000000000";
			// 
			// LAllRecords
			// 
			this.LAllRecords.BackgroundStyle.Class = "";
			this.LAllRecords.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LAllRecords.Location = new System.Drawing.Point(6, 3);
			this.LAllRecords.Name = "LAllRecords";
			this.LAllRecords.Size = new System.Drawing.Size(85, 23);
			this.LAllRecords.TabIndex = 10;
			this.LAllRecords.Text = " -Ilość rekordów";
			// 
			// BtnDel
			// 
			this.BtnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnDel.Location = new System.Drawing.Point(827, 2);
			this.BtnDel.Name = "BtnDel";
			this.BtnDel.Size = new System.Drawing.Size(24, 24);
			this.BtnDel.TabIndex = 44;
			this.BtnDel.UseVisualStyleBackColor = true;
			this.BtnDel.Visible = false;
			this.BtnDel.Click += new System.EventHandler(this.BtnDel_Click);
			// 
			// BtnAdd
			// 
			this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnAdd.Location = new System.Drawing.Point(797, 2);
			this.BtnAdd.Name = "BtnAdd";
			this.BtnAdd.Size = new System.Drawing.Size(24, 24);
			this.BtnAdd.TabIndex = 43;
			this.BtnAdd.UseVisualStyleBackColor = true;
			this.BtnAdd.Visible = false;
			this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
			// 
			// PrivibexImportPreviewCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BtnDel);
			this.Controls.Add(this.BtnAdd);
			this.Controls.Add(this.LAllRecords);
			this.Controls.Add(this.LOK);
			this.Controls.Add(this.LDataFail);
			this.Controls.Add(this.LAddressFail);
			this.Controls.Add(this.LNoOrder);
			this.Controls.Add(this.LvPreview);
			this.Name = "PrivibexImportPreviewCanv";
			this.Size = new System.Drawing.Size(854, 269);
			this.DocsMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	} // PrivibexImportPreviewCanv
} // Torlafen.RoutePlanning.Privibex
