/*
 * A Windows Forms wizard that adds one sensor to a VT3XX device and saves it. On one page the user
 * picks where the sensor is mounted (internal, extension or compound).
 * WizardSensor_WizardPageChanging then builds mSenTypesList for that choice, loads it into the
 * type combo and, once a type is chosen, sends the user to the binary-input, analog-input or
 * compound-component page. On Finish, CheckData copies the radio buttons, combo, name box, input
 * pickers and negation boxes into a BaseSensorSave and builds its connection and parameter XML
 * before Save runs. All steps share mDevice, whose SensorsList is counted to enforce limits and
 * scanned for inputs already in use.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using System.Data.SqlTypes;
using Torlafen.LangTools;
using System.Collections.Generic;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    // Klasa FWizSensor - wizard dodawaniia czujnika do urzadzenia
    public class FWizSensorVT3XX : Form, IWizSensor, Torlafen.Plugins.IFormInitialize, ILocalizable, Torlafen.Plugins.IFormPlugin
    {
        /// <summary>
        /// The target device. Localize reads its SerialNR, the count properties, FindType and
        /// DisableBusyIn read its SensorsList, and Finish saves against its IdDevice.
        /// </summary>
        private BaseDevices mDevice = null;                 // Urzadzenie do ktorego dodany bedzie czujnik

        /// <summary>
        /// Types offered on the type page. Each of the three *TypesVT3XX methods clears and
        /// rebuilds it, then the page-change handler hands it to CBoxSensorType.RefreshCombo.
        /// </summary>
        private List<SensorTypes> mSenTypesList = new List<SensorTypes>();      // Lista wszystkich typow czujnikow tych ktore mozna uzyc


        // Konstruktor klasy FWizSensorVT3XX
        public FWizSensorVT3XX(BaseDevices devInfo)
        {
            // Must be set before Localize runs, because Localize formats the window title and
            // welcome text with mDevice.SerialNR.
            mDevice = devInfo;

            InitializeComponent();

            Localize();

            // The designer fills this combo with AND and OR and marks it sorted. These three
            // entries are already in alphabetical order, so their indexes stay 0, 1 and 2, which
            // CheckData turns into operation codes 1, 2 and 3.
            comboBinaryAction1.Items.Clear();
            comboBinaryAction1.Items.Add("AND");
            comboBinaryAction1.Items.Add("OR");
            comboBinaryAction1.Items.Add("XOR");

            // The same name list serves both input pickers: binary names are fetched with inList
            // true, analog names with inList false.
            bool inList = true;
            List<string> customNames = new List<string>();

            // i runs 1 to 5, giving five names to match EntriesBinary.Count = 5 set in the
            // designer.
            for (int i = 1; i < 6; i++)
            {
                customNames.Add(BaseDevices.GetDevInName(DeviceType.VT3XX, inList, i));
            }
            EntriesBinary.SetCustomNames(customNames);      // Wprowadzenie nazw wejsc binarnych (domyslnie "Sen")

            inList = false;
            // Cleared so the analog picker gets only its own names, i = 1 and 2, matching
            // EntriesAnalog.Count = 2.
            customNames.Clear();
            for (int i = 1; i < 3; i++)
            {
                customNames.Add(BaseDevices.GetDevInName(DeviceType.VT3XX, inList, i));
            }
            EntriesAnalog.SetCustomNames(customNames);      // Wprowadzenie nazw wejsc analogowych (domyally "Sen")


        }

        // Liczba czujnikow wewnetrznych urzadzenia
        private int IntSenCount
        {
            // Counts sensors of kind Internal on the device, or returns 0 with no device.
            // InternalTypesVT3XX refuses a new one once this reaches 3.
            get
            {
                if (mDevice == null)
                    return 0;

                int count = 0;
                foreach (BaseSensor bs in mDevice.SensorsList)
                {
                    if (bs.Kind == Kinds.Internal)
                        count++;
                }
                return count;
            }
        }

        // Liczba czujnikow zewnetrznych urzadzenia
        private int ExtSenCount
        {
            // Counts sensors of kind Extension. ExtensionTypesVT3XX refuses a new one once this
            // reaches 7, so at most 6 may already exist.
            get
            {
                if (mDevice == null)
                    return 0;

                int count = 0;
                foreach (BaseSensor bs in mDevice.SensorsList)
                {
                    if (bs.Kind == Kinds.Extension)
                        count++;
                }
                return count;
            }
        }


        #region IWizSensor Members
        // IFormInitialize
        // ILocalizable
        // IFormPlugin
        //============================

        // Wlasnosc Info: Zwraca i zapisuje informacje dotyczace formy
        public Torlafen.Plugins.FormInfo Info
        {
            // Returns null and discards any assigned value; the form gives no plugin info.
            get
            {
                return null;
            }
            set
            {
            }
        }

        // Wlasnosc FormIcon: Zwraca ikone formy
        public System.Drawing.Icon FormIcon
        {
            // Like Info, this and FormImages return null, so callers get no icon or images from
            // this form.
            get
            {
                return null;
            }
        }

        // Wlasnosc FormImages: Zwraca kolekcje obrazow na formie
        public System.Collections.Generic.Dictionary<Torlafen.Plugins.EFormImage, System.Drawing.Image> FormImages
        {
            get
            {
                return null;
            }
        }

        // Metoda lokalizacji napisow w komponentach formy
        public void Localize()
        {
            // With no localizer, the placeholder texts set in InitializeComponent stay on screen.
            if (LC.Localizer != null)
            {
                //-- Form --
                this.Text = System.String.Format(LC.Localizer["Devices.FWizSensor"], mDevice.SerialNR); // Kreator dodawania czujnika
                //----
                // Wizard
                WizardSensor.BackButtonText = LC.Localizer["Common.BackButtonText"];
                WizardSensor.NextButtonText = LC.Localizer["Common.NextButtonText"];
                WizardSensor.FinishButtonText = LC.Localizer["Common.Button_Save"];
                WizardSensor.CancelButtonText = LC.Localizer["Common.Button_Cancel"];
                WizardSensor.HelpButtonText = LC.Localizer["Common.Button_Help"];

                //** Strona powitalna
                LabelWelcome.Text = LC.Localizer["Devices.SensorWizWelcome"];
                LabelDesc.Text = System.String.Format(LC.Localizer["Devices.SensorWizDesc"], mDevice.SerialNR);  
                LabelNextInfo.Text = LC.Localizer["CardFiles.LabelWizardNext"];   


                //** Strona wybor miejsca montazu komponentu 
                WizPageSenPlace.PageDescription = LC.Localizer["Devices.WizSenPlaceDesc"];          // opis
                WizPageSenPlace.PageTitle = LC.Localizer["Devices.WizSenTileMain"];                 // Tytul
                RBIntSens.Text = LC.Localizer["Devices.RBIntSens"];
                RBExtSens.Text = LC.Localizer["Devices.RBExtSens"];
                RBComSens.Text = LC.Localizer["Devices.RBComSens"];
                //**

                //** Strona wybor czujnika
                WizPageSenType.PageDescription = LC.Localizer["Devices.WizSenTypeDesc"];            // opis
                WizPageSenType.PageTitle = LC.Localizer["Devices.WizSenTileMain"];                  // Tytul
                LabelSensorType.Text = LC.Localizer["Devices.LabelSensorType"];                     // Typ czujnika
                LabelSenName.Text = LC.Localizer["Devices.LabelSenName"];                           // Nazwa czujnika
                //**


                //** Strona ustawien wejscia czujnika binarnego
                WizPageEntriesBinary.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizPageEntriesBinary.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];

                // Both input-page labels are set here even though they sit on different pages.
                LabelEntriesAnalog.Text = LC.Localizer["Devices.LabelEntriesAnalog"];
                LabelEntriesBinary.Text = LC.Localizer["Devices.LabelEntriesBinary"];

                // The designer hides CheckNegOut, but CheckData still reads its Checked state for
                // extension binary sensors.
                CheckNegOut.Text = LC.Localizer["Devices.CheckNegOut"];
                CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];

                //**


                //** Strona ustawien wejscia czujnika analogowego
                WizPageEntriesAnalog.PageDescription = LC.Localizer["Devices.WizSenDevInDesc"];
                WizPageEntriesAnalog.PageTitle = LC.Localizer["Devices.WizSenTileDetails"];
                //**

                //** Strona wyboru czujnika, ktory chce sie dodac do kmp.
                WizPageCompSensors.PageDescription = LC.Localizer["Devices.WizPCompSensorsDesc"];
                // The two input pages share one description key; only the compound page has its
                // own title and description.
                WizPageCompSensors.PageTitle = LC.Localizer["Devices.WizPCompSensorsTile"];
                //**
                CheckNegAnalogOut.Text = LC.Localizer["Devices.CheckNegOut"];
                //----
            }
        }

        // Metoda Czynnosci wykonywane przez pojedyncza strone - umieszczenie prawidlowych zakresow danych w kontroli
        private bool CheckData(ref BaseSensorSave dat)
        {
            // Zapisanie wybranego miejsca zabudowy
            if (RBIntSens.Checked)
                dat.Kind = Kinds.Internal;
            // The three radio buttons share one page and exclude each other, so at most one of
            // these assignments applies. The designer checks RBExtSens by default.
            if (RBExtSens.Checked)
                dat.Kind = Kinds.Extension;
            if (RBComSens.Checked)
                dat.Kind = Kinds.Compound;


            // Sprawdzenie zaznaczenia typu czujnika
            if (CBoxSensorType.SelectedIndex == -1)
            {
                // With no type chosen, this warns and returns false, so FinishButtonClick saves
                // nothing and the form stays open.
                TorlafenMessageBox.Show(LC.Localizer[@"Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.TypeGlobalID = CBoxSensorType.GetSelectedGlobalID(); // Id_sen zawiera globalny numer czujnika 
            //** 

            //- Sprawdzenie nazwy czujnika
            if (TextBoxSenNazwa.Text == "")
            {// Komunikat: "Nie podano nazwy!" 
                // Only a truly empty box is refused. A name made only of spaces passes here and is
                // stored as an empty string after Trim below.
                TorlafenMessageBox.Show(LC.Localizer[@"Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"],  MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            dat.PlaceName = (TextBoxSenNazwa.Text).Trim();  // Nazwa czujnika

            // Sprawdzenie typu kreowanego czujnika
            SensorTypes st = (SensorTypes)dat.TypeGlobalID.Value;

            //**** Zewnetrzny ****/
            if (dat.Kind == Kinds.Extension && BaseSensor.SensorIsBinary(st)) // Czujnik zewn. binarny
            {
                // Sprawdzenie czy wskazane zostalo wejscie
                int inNum = EntriesBinary.InNr;

                // Brak wybranego wejscia binarnego
                if (inNum == 0)
                {
                    // InNr 0 means no input is picked in the binary picker, and saving is blocked.
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                // The chosen input number goes into the connection XML built at the end of this
                // method.
                dat.DevInIndex = inNum;

                // Negation flags are stored as 1 for checked and -1 for unchecked, and
                // GetParamsXml later receives them in that form.
                if (CheckNegIn.Checked)
                    dat.InNegation = 1;
                else
                    dat.InNegation = -1;


                if (CheckNegOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;
            }

            // For any analog type, whatever the mounting place, output negation comes from
            // CheckNegAnalogOut. For internal or compound binary types no negation flag is set in
            // this method.
            if (!BaseSensor.SensorIsBinary(st))
            {
                if (CheckNegAnalogOut.Checked)
                    dat.OutNegation = 1;
                else
                    dat.OutNegation = -1;
            }

            // Analog extension sensors record only the input number; input negation is not read
            // for them.
            if (dat.Kind == Kinds.Extension && !BaseSensor.SensorIsBinary(st)) // Czujnik zewn. analogowy
            {
                // Sprawdzenie czy wskazane zostalo wejscie
                int inNum = EntriesAnalog.InNr;

                // Brak wybranego wejscia analogowego
                if (inNum == 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                dat.DevInIndex = inNum; 

            }
            //*****************************//


            //**** Zlozony ****/
            if (dat.Kind == Kinds.Compound) // Czujnik zlozony.  
            {
                // Sprawdzenie czy podano jakiekolwiek dwa czujniki.
                if (SensorsList.MainList.Count < 2)
                {
                    // A compound sensor needs at least two components in SensorsList.MainList;
                    // with 0 or 1 the save is blocked.
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompoundCnt"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                // Zapisanie czujnikow skladowych w aktualnym czujniku
                dat.CompoundSensors = SensorsList.MainList;

                // Rodzaj czujnika zlozonego wybrano "Suma binarna" - zapis wybranej operacji binarnej
                if (CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.SumaBinarnaVT3xx)
                {
                    // With no operation selected, SelectedIndex is -1 and the user is asked to pick one.
                    if (comboBinaryAction1.SelectedIndex == -1)
                    {
                        // The missing-operation warning reuses the message key for a missing
                        // sensor type.
                        TorlafenMessageBox.Show(LC.Localizer[@"Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        return false;
                    }
                    // The operation code is the combo index plus one: AND gives 1, OR 2, XOR 3,
                    // following the order set in the constructor.
                    dat.Params = new XmlSensorParams().GetParamsXmlCBS(comboBinaryAction1.SelectedIndex + 1);
                }
            }
            // Built for every kind. DevInIndex is set only on the extension paths, and TlmStartPos
            // and TlmLength keep whatever dat already held, since this form never sets them.
            dat.ConnInfo = new XmlConnInfo().GetConnInfoXml(dat.Kind, dat.DevInIndex, dat.TlmStartPos, dat.TlmLength, 0);

            // Fills Params from the negation flags only when the compound-sum branch above left it
            // null or empty. A SumaBinarnaVT3xx sensor therefore keeps its operation parameters.
            if (string.IsNullOrEmpty(dat.Params))
            {
                dat.Params = new XmlSensorParams().GetParamsXml(dat.InNegation, dat.OutNegation);
            }


            // True means dat is fully filled and ready for Save.
            return true;
        }

        // Metoda KTypesVT3 sprawdza listę czujników, ustawia wskaźniki, sprawdza ilość czujników i tworzy listę możliwych do dodania czujników  
        // ... dostosowana do urzadzen wyposazonych w radia VT3XX czyli VT3XX, XOT i XOS 
        private bool InternalTypesVT3XX()
        {
            // Cleared first so types offered on an earlier visit to this page do not carry over.
            mSenTypesList.Clear();

            // Sprawdzenie ilości czujników we wszystkich protokołach - wyposażenie wew. max 3 czujniki
            int czSenW = IntSenCount;

            // Three or more internal sensors is full. Returning false makes the page-change
            // handler cancel the move, so the user stays on the place page.
            if (czSenW >= 3)            // Jeżeli są już 3 lub więcej, to wyświetla komunikat o braku miejsca na dodatkowe czujniki
            {
                // Komunikat: "Nie można dodać kolejnego czujnika jest komplet!"
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgIntSensorsFull"], LC.Localizer["Messages.Error"],
                     MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }                                       // Jako że może być max. 3 czujniki do dodaje po kolei w okreslonej kolejnosci dostepne czujniki

            /***1-idskrzynki 8-IQ, 20-IS, 2-SPW****/
            if (!FindType(SensorTypes.IQ, Kinds.Internal))
                mSenTypesList.Add(SensorTypes.IQ);
            // Each internal type is offered only if the device has no internal sensor of that
            // type. For example, a device with an internal IQ is offered IS and SPW.
            if (!FindType(SensorTypes.IS, Kinds.Internal))
                mSenTypesList.Add(SensorTypes.IS);
            if (!FindType(SensorTypes.SPW, Kinds.Internal))
                mSenTypesList.Add(SensorTypes.SPW);
            return true;
        }

        // Sprawdza czy typ o podanym znaczeniu jest na liscie.
        private bool FindType(SensorTypes type, Kinds kind)
        {
            // Linear scan that needs both the type id and the kind to match. A null TypeGlobalID
            // never equals the int, so such sensors never match.
            foreach (BaseSensor bs in mDevice.SensorsList)
            {
                if ((bs.TypeGlobalID == (int)type) && (bs.Kind == kind))
                {
                    return true;
                }
            }

            return false;
        }

        // Metoda sprawdza listę czujników, ustawia wskaźniki, sprawdza ilość czujników i tworzy listę możliwych do dodania czujników   ZEWNETRZNE
        private bool ExtensionTypesVT3XX()
        {
            mSenTypesList.Clear();

            mSenTypesList.Clear();

            // Sprawdzenie ilości czujników we wszystkich protokołach, jezeli plus czujniki zewnetrzne
            int extSenCount = ExtSenCount;

            // The extension list below is fixed: types are offered even if the device already has
            // them. Occupied inputs are handled later by DisableBusyIn.
            if (extSenCount >= 7)
            {
                // Komunikat: "Wyposażenie zewnętrzne komłete - nie można dodać czujnika."
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgExtSensorsFull"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Czujniki przewaznie Binarne
            mSenTypesList.Add(SensorTypes.SW);                  // Sygnalizator - 1
            mSenTypesList.Add(SensorTypes.Buzzer);              // Buzzerek - 1000

            //***** Dalej Czujniki przewaznie Analogowe *****// 
            mSenTypesList.Add(SensorTypes.TempVT3xx);               // Czujnik temperatury - termometr VT  - 6
            mSenTypesList.Add(SensorTypes.IndTempThVT3xx);          // Czujnik temperatury indywidualny TH - 7
            mSenTypesList.Add(SensorTypes.IndTempVT3xx);            // Czujnik temperatury indywidualny - 18
            mSenTypesList.Add(SensorTypes.IndTempShortVT3xx);       // Czujnik temperatury indywidualny krótki - 19
            mSenTypesList.Add(SensorTypes.ExtSensor420VT3xx);       // Czujnik wyjscia nap. 4-20 - 13
            mSenTypesList.Add(SensorTypes.ExtSensorNapVT3xx);       // Czujnik wyjscia nap. - 15

            // Czujniki wykorzystujace pomiary czestotliwoscii
            mSenTypesList.Add(SensorTypes.MeterVT3xx);          // Licznik impulsow/energii/pradu - 5
            mSenTypesList.Add(SensorTypes.MotoEngVT3xx);        // Czujnik licznika motogodzin - 9
            mSenTypesList.Add(SensorTypes.RPMVT3xx);            // Czujnik obrotomierza - 10
            mSenTypesList.Add(SensorTypes.TorlafenOscVT3xx);        // Czujnik AS-03 - 14
            mSenTypesList.Add(SensorTypes.GravityVT3xx);        // Czujnik grawimetryczny - 16
            mSenTypesList.Add(SensorTypes.FrequencyVT3xx);      // Czujnik czestotliwosci - 1003

            return true;
        }

        // Metoda sprawdza listę czujników, ustawia wskaźniki, sprawdza ilość czujników i tworzy listę możliwych do dodania czujników
        //... dostosowana do urzadzen wyposazonych w radia VT3XX czyli VT3XX, XOT i XOS
        private bool CompoundTypesVT3XX()
        {
            // Always returns true, so choosing compound never cancels the page change.
            mSenTypesList.Clear();

            /*** 2001-Binarny ***/
            mSenTypesList.Add(SensorTypes.CBinar);

            /*** 2000-Analogowy ***/
            mSenTypesList.Add(SensorTypes.CAnalog);

            /*** 2002-SUMABIN CBS ***/
            mSenTypesList.Add(SensorTypes.SumaBinarnaVT3xx);

            return true;
        }

        // Wylaczenie zajetych wejsc do kolejnego dodawanego czujnika.
        private void DisableBusyIn()
        {
            // Input numbers of existing extension sensors are collected in two lists, split by
            // SensorIsBinary, so binary and analog inputs are tracked apart. For example, a binary
            // sensor on input 2 and an analog one on input 1 disable binary 2 and analog 1.
            List<int> lstBsVT3 = new List<int>();
            List<int> lstAsVT3 = new List<int>();
            foreach (BaseSensor bs in mDevice.SensorsList)
            {
                if (bs.Kind == Kinds.Extension)
                {
                    if (Torlafen.Devices.BaseSensor.SensorIsBinary((SensorTypes)bs.TypeGlobalID.Value))
                        lstBsVT3.Add(bs.DevInIndex);
                    else
                        lstAsVT3.Add(bs.DevInIndex);
                }
            }

            // Runs each time the type page is left, so the pickers reflect the device as it is at
            // that moment.
            EntriesBinary.DisableItems(lstBsVT3.ToArray());
            EntriesAnalog.DisableItems(lstAsVT3.ToArray());
        }

        // Inicjalizacja zawartosci formy
        public bool InitContent()
        {
            // Part of IFormInitialize. This loads the combo with the no-argument overload; leaving
            // the place page later replaces the items with the filtered mSenTypesList.
            CBoxSensorType.RefreshCombo();
            return true;
        }

        #endregion

        #region obsluga Wizarda, kontrolek

        /// <summary>
        /// Left empty; all page routing happens in WizardSensor_WizardPageChanging.
        /// </summary>
        private void WizardSensor_NextButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void WizardSensor_WizardPageChanging(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
        {

            // Only moves made with Next are handled; Back leaves lists, pickers and page states
            // unchanged.
            if (e.PageChangeSource == DevComponents.DotNetBar.eWizardPageChangeSource.NextButton)
            {

                // Wybrano powitanie i dalej - klasyfikacja czujnikow w zaleznosci od miejsca montazu
                if (e.OldPage == this.WizPageSenPlace)
                {
                    // Separate ifs rather than else-if, but the radio buttons exclude each other,
                    // so only one branch runs.
                    if (RBIntSens.Checked) // czujnik wewnetrzny
                    {
                        if (!InternalTypesVT3XX())         // Stworzenie listy mozliwych do dodania wew. czujnikow - tworzy w opcji mSenTypesList
                            e.Cancel = true;               // Odmowa zmiany strony
                        else
                        {
                            // Wyswietlenie na liscie dostepnych czujnikow - lista rozwijana
                            e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
                            CBoxSensorType.RefreshCombo(mSenTypesList);
                        }
                    }
                    if (RBExtSens.Checked)
                    {
                        if (!ExtensionTypesVT3XX())        // Stworzenie listy - analogicznie jak wyzej - zewnetrzne w zaleznosci od wyposazenia
                            e.Cancel = true;               // Odmowa zmiany strony
                        else
                        {
                            // Wyswietlenie dostepnych czujnikow
                            e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            CBoxSensorType.RefreshCombo(mSenTypesList);
                        }
                    }
                    if (RBComSens.Checked)
                    {
                        if (!CompoundTypesVT3XX())
                        {
                            e.Cancel = true;               // Odmowa zmiany strony
                        }
                        else
                        {
                            // Tworzenie listy mozliwych do dodania czujnikow - dostepnych do zaznaczenia binarnych czujnikow.
                            SensorsList.Nodes.Clear();

                            // Wyswietlenie dostepnych czujnikow
                            e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            CBoxSensorType.RefreshCombo(mSenTypesList);
                        }
                    }
                }

                // Leaving the welcome page sets the button states of the next page.
                if (e.OldPage == this.WizardPageWelcome)
                {
                    e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
                    e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                }


                // Wybrano typ czujnika i dalej - wybor strony ustawien w zaleznosci od rodzaju czujnika
                if (e.OldPage == this.WizPageSenType)
                {
                    // Runs before the page is chosen, so whichever input page opens already has
                    // busy inputs disabled.
                    DisableBusyIn();            // Wylaczenie zajetycg wejsc

                    SensorTypes st = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();

                    // Compound sensors always go to the component page. Any other sensor, internal
                    // ones included, goes to the binary or analog input page by SensorIsBinary,
                    // though CheckData reads input numbers only for extension sensors.
                    if (RBComSens.Checked)
                    {
                        // Assigning e.NewPage redirects the wizard away from its default next
                        // page.
                        e.NewPage = WizPageCompSensors;
                        // zerowanie list wybranych czujnikow do czujnikow
                        SensorsList.Nodes.Clear();

                        // Wyswietlenie dostepnych czujnikow.
                        e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                        // The binary-operation combo is shown only for the SumaBinarnaVT3xx
                        // compound type, which is the only type whose operation CheckData reads.
                        e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;

                        // w przypadku czujnika SUMABIN CBS widoczny jest wybor operacji binarnej
                        comboBinaryAction1.Visible =
                            (int)CBoxSensorType.GetSelectedGlobalID() == (int)SensorTypes.SumaBinarnaVT3xx;
                    }
                    else
                    {
                        if (BaseSensor.SensorIsBinary(st))
                        {
                            e.NewPage = WizPageEntriesBinary;
                            e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                            e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
                        }
                        else
                        {
                            e.NewPage = WizPageEntriesAnalog;
                        }
                    }
                    
                }
                // Checked after any redirect above, so either input page gets Next enabled and
                // Finish set to Auto.
                if (e.NewPage == this.WizPageEntriesAnalog || e.NewPage == this.WizPageEntriesBinary)
                {
                    e.NewPage.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                    e.NewPage.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
                }
            }
        }

        /// <summary>
        /// Closes only after a Yes answer, without setting DialogResult.
        /// </summary>
        private void WizardSensor_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (TorlafenMessageBox.Show(LC.Localizer[@"CardFiles.MsgCancelWizard"], LC.Localizer[@"CardFiles.msgTitleCancelWizard"], MessageBoxButtons.YesNo) == DialogResult.Yes)
                Close();
        }

        /// <summary>
        /// On each Finish click, CheckData fills a new BaseSensorSave by ref. A Save result above
        /// zero counts as success and triggers the change message and an OK close. Otherwise the
        /// form stays open with what the user entered.
        /// </summary>
        private void WizardSensor_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {

            BaseSensorSave dat = new BaseSensorSave();

            if (CheckData(ref dat))
            {
                if (dat.Save(mDevice.IdDevice.Value) > 0)
                {// udalo sie zapisac czujnika - wyslanie do api komunikatu o zmianie
                    // Notifies the connection that device card files changed, so other views can
                    // refresh.
                    Torlafen.Kernel.AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.Devices, ModTypes.KChange,
                        -1, 0), typeof(Shared.Communication3.MSG_CardFileMsgReply));

                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }


        /// <summary>
        /// Choosing a type overwrites the name box with the item's text, so any name typed before
        /// picking a type is lost.
        /// </summary>
        private void CBoxSensorType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CBoxSensorType.SelectedItem != null)
                TextBoxSenNazwa.Text = CBoxSensorType.SelectedItem.ToString();
            if (CBoxSensorType.SelectedItem != null)
            {
                if (RBExtSens.Checked || RBComSens.Checked)
                    WizPageSenType.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            }
        }

        // Zdarzenie Przycisk pomocy - wywoluje sekcje pomocy dla tego windowsa
        private void WizardSensor_HelpButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The help topic key is the shared wizard name, not this class name.
            AGS.ShowHelp(this, "FWizSensor");

        }

        /// <summary>
        /// Opens a chooser that knows the device and the components already picked, restricted to
        /// binary sensors when the type is SumaBinarnaVT3xx. The sensor it returns, if any, is
        /// added to SensorsList.
        /// </summary>
        private void BtnAddSensor_Click(object sender, EventArgs e)
        {
            FSensorChoice f = new FSensorChoice();
            f.Device = mDevice;
            f.UsedSensors = SensorsList.MainList;

            SensorTypes st = (SensorTypes)CBoxSensorType.GetSelectedGlobalID();
            f.OnlyBinarySensors = (int)st == (int)SensorTypes.SumaBinarnaVT3xx;
            if (f.ShowDialog() == DialogResult.OK && f.SelSensor != null)
            {
                SensorsList.Add(f.SelSensor);
            }

            // Finish becomes Auto once two or more nodes exist, and True otherwise. CheckData
            // separately enforces at least two entries in MainList.
            if (SensorsList.Nodes.Count > 1)
            {
                WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.Auto;
            }
            else
            {
                WizPageCompSensors.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container owning designer components such as CBoxSensorType, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Wizard WizardSensor;
        private DevComponents.DotNetBar.WizardPage WizardPageWelcome;
        private System.Windows.Forms.Label LabelWelcome;
        private System.Windows.Forms.Label LabelDesc;
        private System.Windows.Forms.Label LabelNextInfo;
        private DevComponents.DotNetBar.WizardPage WizPageSenPlace;
        private DevComponents.DotNetBar.WizardPage WizPageSenType;
        /// <summary>
        /// Supplies the selected global type id that CheckData, BtnAddSensor_Click and the
        /// page-change handler cast to SensorTypes.
        /// </summary>
        private Torlafen.CommonComp.ComboSensorsTypes CBoxSensorType;
        private System.Windows.Forms.Label LabelSensorType;
        private System.Windows.Forms.RadioButton RBExtSens;
        private System.Windows.Forms.RadioButton RBIntSens;
        private DevComponents.DotNetBar.WizardPage WizPageEntriesBinary;
        /// <summary>
        /// Input number picker. InNr 0 means nothing chosen, and DisableItems greys out numbers
        /// already used.
        /// </summary>
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesBinary;
        private System.Windows.Forms.Label LabelEntriesBinary;
        private System.Windows.Forms.Label LabelSenName;
        private System.Windows.Forms.TextBox TextBoxSenNazwa;
        private DevComponents.DotNetBar.WizardPage WizPageEntriesAnalog;
        private System.Windows.Forms.CheckBox CheckNegOut;
        private System.Windows.Forms.CheckBox CheckNegIn;
        private System.Windows.Forms.Label LabelEntriesAnalog;
        private Torlafen.Devices.DevicesForms.DeviceInNumbers EntriesAnalog;
        private System.Windows.Forms.RadioButton RBComSens;
        private DevComponents.DotNetBar.WizardPage WizPageCompSensors;
        /// <summary>
        /// Holds the components of a compound sensor. Its MainList is saved as CompoundSensors, and
        /// its nodes are cleared whenever the compound path is entered, which also removes the
        /// designer's node1.
        /// </summary>
        private DevSensorsList SensorsList;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ButtonX BtnAddSensor;
        private System.Windows.Forms.CheckBox CheckNegAnalogOut;
        /// <summary>
        /// The designer adds AND and OR here; the constructor replaces them with AND, OR and XOR.
        /// </summary>
        private Torlafen.CommonComp.ComboBinaryAction comboBinaryAction1;

        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets the base form
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the six pages in the order Welcome, place, type, binary inputs, analog inputs and
        /// compound components. The page-change handler redirects from this default order.
        /// RBExtSens starts checked, and the binary and analog pickers are given 5 and 2 inputs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.WizardSensor = new DevComponents.DotNetBar.Wizard();
            this.WizardPageWelcome = new DevComponents.DotNetBar.WizardPage();
            this.LabelWelcome = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.LabelNextInfo = new System.Windows.Forms.Label();
            this.WizPageSenPlace = new DevComponents.DotNetBar.WizardPage();
            this.RBComSens = new System.Windows.Forms.RadioButton();
            this.RBExtSens = new System.Windows.Forms.RadioButton();
            this.RBIntSens = new System.Windows.Forms.RadioButton();
            this.WizPageSenType = new DevComponents.DotNetBar.WizardPage();
            this.TextBoxSenNazwa = new System.Windows.Forms.TextBox();
            this.CBoxSensorType = new Torlafen.CommonComp.ComboSensorsTypes(this.components);
            this.LabelSenName = new System.Windows.Forms.Label();
            this.LabelSensorType = new System.Windows.Forms.Label();
            this.WizPageEntriesBinary = new DevComponents.DotNetBar.WizardPage();
            this.CheckNegOut = new System.Windows.Forms.CheckBox();
            this.CheckNegIn = new System.Windows.Forms.CheckBox();
            this.LabelEntriesBinary = new System.Windows.Forms.Label();
            this.EntriesBinary = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageEntriesAnalog = new DevComponents.DotNetBar.WizardPage();
            this.CheckNegAnalogOut = new System.Windows.Forms.CheckBox();
            this.LabelEntriesAnalog = new System.Windows.Forms.Label();
            this.EntriesAnalog = new Torlafen.Devices.DevicesForms.DeviceInNumbers();
            this.WizPageCompSensors = new DevComponents.DotNetBar.WizardPage();
            this.comboBinaryAction1 = new Torlafen.CommonComp.ComboBinaryAction();
            this.BtnAddSensor = new DevComponents.DotNetBar.ButtonX();
            this.SensorsList = new DevSensorsList();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.WizardSensor.SuspendLayout();
            this.WizardPageWelcome.SuspendLayout();
            this.WizPageSenPlace.SuspendLayout();
            this.WizPageSenType.SuspendLayout();
            this.WizPageEntriesBinary.SuspendLayout();
            this.WizPageEntriesAnalog.SuspendLayout();
            this.WizPageCompSensors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
            this.SuspendLayout();
            // 
            // WizardSensor
            // 
            this.WizardSensor.Cursor = System.Windows.Forms.Cursors.Default;
            this.WizardSensor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WizardSensor.FinishButtonAlwaysVisible = true;
            this.WizardSensor.FinishButtonTabIndex = 3;
            this.WizardSensor.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
            this.WizardSensor.FooterStyle.BackColorGradientAngle = 90;
            this.WizardSensor.FooterStyle.BackgroundImage = Properties.Resources.LogoTTsm32_10;
            this.WizardSensor.FooterStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.WizardSensor.FooterStyle.BorderBottomWidth = 1;
            this.WizardSensor.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardSensor.FooterStyle.BorderLeftWidth = 1;
            this.WizardSensor.FooterStyle.BorderRightWidth = 1;
            this.WizardSensor.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardSensor.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
            this.WizardSensor.FooterStyle.BorderTopWidth = 1;
            this.WizardSensor.FooterStyle.Class = "";
            this.WizardSensor.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardSensor.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardSensor.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardSensor.FormCancelButton = DevComponents.DotNetBar.eWizardFormCancelButton.None;
            this.WizardSensor.HeaderCaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WizardSensor.HeaderImage = Properties.Resources.kreator_czujniki1;
            this.WizardSensor.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.WizardSensor.HeaderStyle.BackColorGradientAngle = 90;
            this.WizardSensor.HeaderStyle.BackgroundImage = Properties.Resources.WizDes01;
            this.WizardSensor.HeaderStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.WizardSensor.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
            this.WizardSensor.HeaderStyle.BorderBottomWidth = 1;
            this.WizardSensor.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
            this.WizardSensor.HeaderStyle.BorderLeftWidth = 1;
            this.WizardSensor.HeaderStyle.BorderRightWidth = 1;
            this.WizardSensor.HeaderStyle.BorderTopWidth = 1;
            this.WizardSensor.HeaderStyle.Class = "";
            this.WizardSensor.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardSensor.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.WizardSensor.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.WizardSensor.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.WizardSensor.Location = new System.Drawing.Point(0, 0);
            this.WizardSensor.Name = "WizardSensor";
            this.WizardSensor.Size = new System.Drawing.Size(556, 352);
            this.WizardSensor.TabIndex = 0;
            this.WizardSensor.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
            this.WizardPageWelcome,
            this.WizPageSenPlace,
            this.WizPageSenType,
            this.WizPageEntriesBinary,
            this.WizPageEntriesAnalog,
            this.WizPageCompSensors});
            this.WizardSensor.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_CancelButtonClick);
            this.WizardSensor.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_NextButtonClick);
            this.WizardSensor.WizardPageChanging += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.WizardSensor_WizardPageChanging);
            this.WizardSensor.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_FinishButtonClick);
            this.WizardSensor.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.WizardSensor_HelpButtonClick);
            // 
            // WizardPageWelcome
            // 
            this.WizardPageWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizardPageWelcome.BackColor = System.Drawing.Color.White;
            this.WizardPageWelcome.Controls.Add(this.LabelWelcome);
            this.WizardPageWelcome.Controls.Add(this.LabelDesc);
            this.WizardPageWelcome.Controls.Add(this.LabelNextInfo);
            this.WizardPageWelcome.InteriorPage = false;
            this.WizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.WizardPageWelcome.Name = "WizardPageWelcome";
            this.WizardPageWelcome.Size = new System.Drawing.Size(556, 306);
            this.WizardPageWelcome.Style.BackColor = System.Drawing.Color.White;
            this.WizardPageWelcome.Style.BackgroundImage = Properties.Resources.kreator_czujniki;
            this.WizardPageWelcome.Style.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.TopLeft;
            this.WizardPageWelcome.Style.Class = "";
            this.WizardPageWelcome.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardPageWelcome.StyleMouseDown.Class = "";
            this.WizardPageWelcome.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardPageWelcome.StyleMouseOver.Class = "";
            this.WizardPageWelcome.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizardPageWelcome.TabIndex = 7;
            // 
            // LabelWelcome
            // 
            this.LabelWelcome.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelWelcome.BackColor = System.Drawing.Color.Transparent;
            this.LabelWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);
            this.LabelWelcome.Location = new System.Drawing.Point(210, 18);
            this.LabelWelcome.Name = "LabelWelcome";
            this.LabelWelcome.Size = new System.Drawing.Size(332, 66);
            this.LabelWelcome.TabIndex = 0;
            this.LabelWelcome.Text = "Welcome to the <Wizard Name> Wizard";
            // 
            // LabelDesc
            // 
            this.LabelDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelDesc.BackColor = System.Drawing.Color.Transparent;
            this.LabelDesc.Location = new System.Drawing.Point(210, 100);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(331, 174);
            this.LabelDesc.TabIndex = 1;
            this.LabelDesc.Text = "This wizard will guide you through the <Enter Process Name>.\r\n\r\n<Enter brief description of the process wizard is covering.>";
            // 
            // LabelNextInfo
            // 
            this.LabelNextInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelNextInfo.BackColor = System.Drawing.Color.Transparent;
            this.LabelNextInfo.Location = new System.Drawing.Point(210, 283);
            this.LabelNextInfo.Name = "LabelNextInfo";
            this.LabelNextInfo.Size = new System.Drawing.Size(120, 13);
            this.LabelNextInfo.TabIndex = 2;
            this.LabelNextInfo.Text = "To continue, click Next.";
            // 
            // WizPageSenPlace
            // 
            this.WizPageSenPlace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageSenPlace.AntiAlias = false;
            this.WizPageSenPlace.Controls.Add(this.RBComSens);
            this.WizPageSenPlace.Controls.Add(this.RBExtSens);
            this.WizPageSenPlace.Controls.Add(this.RBIntSens);
            this.WizPageSenPlace.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageSenPlace.Location = new System.Drawing.Point(7, 72);
            this.WizPageSenPlace.Name = "WizPageSenPlace";
            this.WizPageSenPlace.PageDescription = "< Wizard step description >";
            this.WizPageSenPlace.PageTitle = "< Wizard step title >";
            this.WizPageSenPlace.Size = new System.Drawing.Size(542, 222);
            this.WizPageSenPlace.Style.Class = "";
            this.WizPageSenPlace.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.StyleMouseDown.Class = "";
            this.WizPageSenPlace.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.StyleMouseOver.Class = "";
            this.WizPageSenPlace.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenPlace.TabIndex = 8;
            // 
            // RBComSens
            // 
            this.RBComSens.AutoSize = true;
            this.RBComSens.Location = new System.Drawing.Point(102, 79);
            this.RBComSens.Name = "RBComSens";
            this.RBComSens.Size = new System.Drawing.Size(108, 17);
            this.RBComSens.TabIndex = 6;
            this.RBComSens.Text = "---Czujnik złozony";
            this.RBComSens.UseVisualStyleBackColor = true;
            // 
            // RBExtSens
            // 
            this.RBExtSens.AutoSize = true;
            this.RBExtSens.Checked = true;
            this.RBExtSens.Location = new System.Drawing.Point(102, 56);
            this.RBExtSens.Name = "RBExtSens";
            this.RBExtSens.Size = new System.Drawing.Size(124, 17);
            this.RBExtSens.TabIndex = 5;
            this.RBExtSens.TabStop = true;
            this.RBExtSens.Text = "---Czujnik zewnętrzny";
            this.RBExtSens.UseVisualStyleBackColor = true;
            // 
            // RBIntSens
            // 
            this.RBIntSens.AutoSize = true;
            this.RBIntSens.Location = new System.Drawing.Point(102, 33);
            this.RBIntSens.Name = "RBIntSens";
            this.RBIntSens.Size = new System.Drawing.Size(127, 17);
            this.RBIntSens.TabIndex = 5;
            this.RBIntSens.Text = "---Czujnik wewnętrzny";
            this.RBIntSens.UseVisualStyleBackColor = true;
            // 
            // WizPageSenType
            // 
            this.WizPageSenType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageSenType.AntiAlias = false;
            this.WizPageSenType.Controls.Add(this.TextBoxSenNazwa);
            this.WizPageSenType.Controls.Add(this.CBoxSensorType);
            this.WizPageSenType.Controls.Add(this.LabelSenName);
            this.WizPageSenType.Controls.Add(this.LabelSensorType);
            this.WizPageSenType.FinishButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageSenType.Location = new System.Drawing.Point(7, 72);
            this.WizPageSenType.Name = "WizPageSenType";
            this.WizPageSenType.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            this.WizPageSenType.PageDescription = "< Wizard step description >";
            this.WizPageSenType.PageTitle = "< Wizard step title >";
            this.WizPageSenType.Size = new System.Drawing.Size(542, 222);
            this.WizPageSenType.Style.Class = "";
            this.WizPageSenType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseDown.Class = "";
            this.WizPageSenType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.StyleMouseOver.Class = "";
            this.WizPageSenType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageSenType.TabIndex = 9;
            // 
            // TextBoxSenNazwa
            // 
            this.TextBoxSenNazwa.Location = new System.Drawing.Point(105, 122);
            this.TextBoxSenNazwa.MaxLength = 50;
            this.TextBoxSenNazwa.Name = "TextBoxSenNazwa";
            this.TextBoxSenNazwa.Size = new System.Drawing.Size(183, 20);
            this.TextBoxSenNazwa.TabIndex = 5;
            // 
            // CBoxSensorType
            // 
            this.CBoxSensorType.DisplayMember = "Text";
            this.CBoxSensorType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSensorType.FormattingEnabled = true;
            this.CBoxSensorType.ItemHeight = 18;
            this.CBoxSensorType.Location = new System.Drawing.Point(105, 52);
            this.CBoxSensorType.MaxDropDownItems = 14;
            this.CBoxSensorType.Name = "CBoxSensorType";
            this.CBoxSensorType.Size = new System.Drawing.Size(183, 24);
            this.CBoxSensorType.TabIndex = 4;
            this.CBoxSensorType.SelectedIndexChanged += new System.EventHandler(this.CBoxSensorType_SelectedIndexChanged);
            // 
            // LabelSenName
            // 
            this.LabelSenName.AutoSize = true;
            this.LabelSenName.Location = new System.Drawing.Point(102, 105);
            this.LabelSenName.Name = "LabelSenName";
            this.LabelSenName.Size = new System.Drawing.Size(158, 13);
            this.LabelSenName.TabIndex = 3;
            this.LabelSenName.Text = "LabelSenName Nazwa czujnika";
            // 
            // LabelSensorType
            // 
            this.LabelSensorType.AutoSize = true;
            this.LabelSensorType.Location = new System.Drawing.Point(102, 33);
            this.LabelSensorType.Name = "LabelSensorType";
            this.LabelSensorType.Size = new System.Drawing.Size(131, 13);
            this.LabelSensorType.TabIndex = 3;
            this.LabelSensorType.Text = "Wybierz typ czujnika aaaa";
            // 
            // WizPageEntriesBinary
            // 
            this.WizPageEntriesBinary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageEntriesBinary.AntiAlias = false;
            this.WizPageEntriesBinary.Controls.Add(this.CheckNegOut);
            this.WizPageEntriesBinary.Controls.Add(this.CheckNegIn);
            this.WizPageEntriesBinary.Controls.Add(this.LabelEntriesBinary);
            this.WizPageEntriesBinary.Controls.Add(this.EntriesBinary);
            this.WizPageEntriesBinary.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesBinary.Name = "WizPageEntriesBinary";
            this.WizPageEntriesBinary.PageDescription = "< Wizard step description >";
            this.WizPageEntriesBinary.PageTitle = "< Wizard step title >";
            this.WizPageEntriesBinary.Size = new System.Drawing.Size(542, 222);
            this.WizPageEntriesBinary.Style.Class = "";
            this.WizPageEntriesBinary.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseDown.Class = "";
            this.WizPageEntriesBinary.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.StyleMouseOver.Class = "";
            this.WizPageEntriesBinary.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesBinary.TabIndex = 10;
            // 
            // CheckNegOut
            // 
            this.CheckNegOut.AutoSize = true;
            this.CheckNegOut.Location = new System.Drawing.Point(111, 148);
            this.CheckNegOut.Name = "CheckNegOut";
            this.CheckNegOut.Size = new System.Drawing.Size(94, 17);
            this.CheckNegOut.TabIndex = 5;
            this.CheckNegOut.Text = "CheckNegOut";
            this.CheckNegOut.UseVisualStyleBackColor = true;
            this.CheckNegOut.Visible = false;
            // 
            // CheckNegIn
            // 
            this.CheckNegIn.AutoSize = true;
            this.CheckNegIn.Location = new System.Drawing.Point(111, 125);
            this.CheckNegIn.Name = "CheckNegIn";
            this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
            this.CheckNegIn.TabIndex = 5;
            this.CheckNegIn.Text = "CheckNegIn";
            this.CheckNegIn.UseVisualStyleBackColor = true;
            // 
            // LabelEntriesBinary
            // 
            this.LabelEntriesBinary.AutoSize = true;
            this.LabelEntriesBinary.Location = new System.Drawing.Point(102, 33);
            this.LabelEntriesBinary.Name = "LabelEntriesBinary";
            this.LabelEntriesBinary.Size = new System.Drawing.Size(174, 13);
            this.LabelEntriesBinary.TabIndex = 4;
            this.LabelEntriesBinary.Text = "---Wybierz numer wejścia binarnego";
            // 
            // EntriesBinary
            // 
            this.EntriesBinary.Count = 5;
            this.EntriesBinary.Location = new System.Drawing.Point(83, 49);
            this.EntriesBinary.Name = "EntriesBinary";
            this.EntriesBinary.Size = new System.Drawing.Size(257, 41);
            this.EntriesBinary.TabIndex = 0;
            // 
            // WizPageEntriesAnalog
            // 
            this.WizPageEntriesAnalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageEntriesAnalog.AntiAlias = false;
            this.WizPageEntriesAnalog.Controls.Add(this.CheckNegAnalogOut);
            this.WizPageEntriesAnalog.Controls.Add(this.LabelEntriesAnalog);
            this.WizPageEntriesAnalog.Controls.Add(this.EntriesAnalog);
            this.WizPageEntriesAnalog.Location = new System.Drawing.Point(7, 72);
            this.WizPageEntriesAnalog.Name = "WizPageEntriesAnalog";
            this.WizPageEntriesAnalog.PageDescription = "< Wizard step description >";
            this.WizPageEntriesAnalog.PageTitle = "< Wizard step title >";
            this.WizPageEntriesAnalog.Size = new System.Drawing.Size(542, 222);
            this.WizPageEntriesAnalog.Style.Class = "";
            this.WizPageEntriesAnalog.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.StyleMouseDown.Class = "";
            this.WizPageEntriesAnalog.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.StyleMouseOver.Class = "";
            this.WizPageEntriesAnalog.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageEntriesAnalog.TabIndex = 11;
            // 
            // CheckNegAnalogOut
            // 
            this.CheckNegAnalogOut.AutoSize = true;
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(105, 131);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(112, 17);
            this.CheckNegAnalogOut.TabIndex = 9;
            this.CheckNegAnalogOut.Text = "---Negacja wyjścia";
            this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
            // 
            // LabelEntriesAnalog
            // 
            this.LabelEntriesAnalog.AutoSize = true;
            this.LabelEntriesAnalog.Location = new System.Drawing.Point(102, 36);
            this.LabelEntriesAnalog.Name = "LabelEntriesAnalog";
            this.LabelEntriesAnalog.Size = new System.Drawing.Size(191, 13);
            this.LabelEntriesAnalog.TabIndex = 7;
            this.LabelEntriesAnalog.Text = "---Wybierz numer wejścia analogowego";
            // 
            // EntriesAnalog
            // 
            this.EntriesAnalog.Count = 2;
            this.EntriesAnalog.Location = new System.Drawing.Point(83, 52);
            this.EntriesAnalog.Name = "EntriesAnalog";
            this.EntriesAnalog.Size = new System.Drawing.Size(229, 41);
            this.EntriesAnalog.TabIndex = 6;
            // 
            // WizPageCompSensors
            // 
            this.WizPageCompSensors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WizPageCompSensors.AntiAlias = false;
            this.WizPageCompSensors.Controls.Add(this.comboBinaryAction1);
            this.WizPageCompSensors.Controls.Add(this.BtnAddSensor);
            this.WizPageCompSensors.Controls.Add(this.SensorsList);
            this.WizPageCompSensors.Location = new System.Drawing.Point(7, 72);
            this.WizPageCompSensors.Name = "WizPageCompSensors";
            this.WizPageCompSensors.PageDescription = "< Wizard step description >";
            this.WizPageCompSensors.PageTitle = "< Wizard step title >";
            this.WizPageCompSensors.Size = new System.Drawing.Size(542, 222);
            this.WizPageCompSensors.Style.Class = "";
            this.WizPageCompSensors.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.StyleMouseDown.Class = "";
            this.WizPageCompSensors.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.StyleMouseOver.Class = "";
            this.WizPageCompSensors.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.WizPageCompSensors.TabIndex = 12;
            // 
            // comboBinaryAction1
            // 
            this.comboBinaryAction1.DisplayMember = "Text";
            this.comboBinaryAction1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBinaryAction1.DropDownHeight = 150;
            this.comboBinaryAction1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBinaryAction1.FormattingEnabled = true;
            this.comboBinaryAction1.IntegralHeight = false;
            this.comboBinaryAction1.ItemHeight = 14;
            this.comboBinaryAction1.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.comboBinaryAction1.Location = new System.Drawing.Point(82, 187);
            this.comboBinaryAction1.MaxDropDownItems = 25;
            this.comboBinaryAction1.Name = "comboBinaryAction1";
            this.comboBinaryAction1.Size = new System.Drawing.Size(100, 20);
            this.comboBinaryAction1.Sorted = true;
            this.comboBinaryAction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBinaryAction1.TabIndex = 56;
            this.comboBinaryAction1.Visible = false;
            // 
            // BtnAddSensor
            // 
            this.BtnAddSensor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddSensor.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddSensor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAddSensor.Location = new System.Drawing.Point(397, 146);
            this.BtnAddSensor.Name = "BtnAddSensor";
            this.BtnAddSensor.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.BtnAddSensor.Size = new System.Drawing.Size(20, 20);
            this.BtnAddSensor.TabIndex = 55;
            this.BtnAddSensor.Text = "...";
            this.BtnAddSensor.Click += new System.EventHandler(this.BtnAddSensor_Click);
            // 
            // SensorsList
            // 
            this.SensorsList.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.SensorsList.AllowDrop = true;
            this.SensorsList.BackColor = System.Drawing.SystemColors.Window;
            this.SensorsList.BackgroundStyle.Class = "TreeBorderKey";
            this.SensorsList.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.SensorsList.DragDropEnabled = false;
            this.SensorsList.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.SensorsList.Location = new System.Drawing.Point(82, 9);
            this.SensorsList.Name = "SensorsList";
            this.SensorsList.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.SensorsList.NodesConnector = this.nodeConnector1;
            this.SensorsList.NodeStyle = this.elementStyle1;
            this.SensorsList.PathSeparator = ";";
            this.SensorsList.Size = new System.Drawing.Size(309, 157);
            this.SensorsList.Styles.Add(this.elementStyle1);
            this.SensorsList.TabIndex = 0;
            this.SensorsList.Text = "devSensorsList1";
            // 
            // node1
            // 
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // FWizSensorVT3XX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 352);
            this.Controls.Add(this.WizardSensor);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FWizSensorVT3XX";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FWizDevice";
            this.WizardSensor.ResumeLayout(false);
            this.WizardPageWelcome.ResumeLayout(false);
            this.WizPageSenPlace.ResumeLayout(false);
            this.WizPageSenPlace.PerformLayout();
            this.WizPageSenType.ResumeLayout(false);
            this.WizPageSenType.PerformLayout();
            this.WizPageEntriesBinary.ResumeLayout(false);
            this.WizPageEntriesBinary.PerformLayout();
            this.WizPageEntriesAnalog.ResumeLayout(false);
            this.WizPageEntriesAnalog.PerformLayout();
            this.WizPageCompSensors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
