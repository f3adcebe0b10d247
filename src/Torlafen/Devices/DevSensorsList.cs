/*
 * Provides a two-column list of the sensors installed on one device, showing name and type with an
 * icon chosen by sensor type. RefreshSensors shows every sensor, while RefreshSensorsSpecial
 * filters by binary or non-binary kind and hides sensors already in a given used list. Both read
 * the device through BaseDevicesRead and clear the list when the id is negative or the read fails.
 * Each node's Tag holds its BaseSensor, which MainList and the Selected* properties read back, and
 * Add appends single sensors to the current rows.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using DevComponents.AdvTree;
using System.Data.SqlTypes;
using System.Drawing;
using Torlafen.CommonComp.Properties;

namespace Torlafen.Devices
{
    /// <summary>
    /// Implementuje listę wyboru "czujnika" dowolnego typu przypisanego do danego obiektu mobilnego
    /// </summary>
    public class DevSensorsList : DevComponents.AdvTree.AdvTree, Torlafen.LangTools.ILocalizable
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.AdvTree.ColumnHeader mColumnHdr1;
        private DevComponents.AdvTree.ColumnHeader mColumnHdr2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lista ikon dla poszczególnych rodzajów
        /// </summary>
        System.Windows.Forms.ImageList mSensorsImgList;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();                        
        }

        #region Konstruktory i inicjalizacja
        
        /// <summary>
        /// Columns are added before any rows can be filled. The icon list is built afterwards, and
        /// its order must match AssignIcon; it is the same 30-image order as in DevSensorsCombo.
        /// </summary>
        public DevSensorsList() 
        {
            InitializeComponent();            
            InitializeList();
            Localize();
            mSensorsImgList = new System.Windows.Forms.ImageList();
            mSensorsImgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            mSensorsImgList.ImageSize = new System.Drawing.Size(16, 16);
            mSensorsImgList.TransparentColor = System.Drawing.Color.Transparent;
            mSensorsImgList.Images.Add(Resources.Unknown16);//0
            mSensorsImgList.Images.Add(Resources.Fuel16);//1
            mSensorsImgList.Images.Add(Resources.SpeedTmp16);//2
            mSensorsImgList.Images.Add(Resources.SpeedMax16);//3
            mSensorsImgList.Images.Add(Resources.SpeedAvg16);//4
            mSensorsImgList.Images.Add(Resources.EngineSpeed16);//5
            mSensorsImgList.Images.Add(Resources.Temperature16);//6
            mSensorsImgList.Images.Add(Resources.Voltage16);//7
            mSensorsImgList.Images.Add(Resources.Location16);//8
            mSensorsImgList.Images.Add(Resources.Binary16);//9
            mSensorsImgList.Images.Add(Resources.Analog16);//10
            mSensorsImgList.Images.Add(Resources.Digital16);//11
            mSensorsImgList.Images.Add(Resources.Pulse16);//12
            mSensorsImgList.Images.Add(Resources.Pressure16);//13
            mSensorsImgList.Images.Add(Resources.Humidity16);//14
            mSensorsImgList.Images.Add(Resources.ElectricCurrent16);//15
            mSensorsImgList.Images.Add(Resources.Ignition16);//16
            mSensorsImgList.Images.Add(Resources.Distance16);//17
            mSensorsImgList.Images.Add(Resources.Move16);//18
            mSensorsImgList.Images.Add(Resources.Move01_16);//19
            mSensorsImgList.Images.Add(Resources.Direction16);//20     
            mSensorsImgList.Images.Add(Resources.VisibleSatellites16);//21       
            mSensorsImgList.Images.Add(Resources.GSMLevel16);//22
            mSensorsImgList.Images.Add(Resources.RFID16);//23
            mSensorsImgList.Images.Add(Resources.Sum16);//24
            mSensorsImgList.Images.Add(Resources.Average16);//25
            // Index 26 repeats the engine speed image that is also held at index 5.
            mSensorsImgList.Images.Add(Resources.EngineSpeed16);//26
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Counter16);//27
            mSensorsImgList.Images.Add(Resources.Freqency16);//28
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Acceleration16);//29


            ImageList = mSensorsImgList;
        }

        public void Localize()
        {

        }

        #endregion

        #region Metody i właściwości

        /// <summary>
        /// Zwraca listę czujników ze wszystkich pozycji listy
        /// </summary>
        public System.Collections.Generic.List<BaseSensor> MainList
        {
            get
            {
                // Builds a fresh list on each read, in row order, skipping rows without a
                // BaseSensor Tag. Adding to or removing from the returned list does not change the
                // rows.
                List<BaseSensor> lst = new List<BaseSensor>();
                foreach (Node item in Nodes)
                {
                    BaseSensor sensor = item.Tag as BaseSensor;
                    if (sensor != null)
                        lst.Add(sensor);
                }
                return lst;
            }
        }

        /// <summary>
        /// Pobiera id zaznaczonego czujnika
        /// </summary>
        public SqlInt32 SelectedSensorID
        {
            get
            {
                // Returns Null when nothing is selected or when the selected row carries no
                // sensor.
                if (SelectedIndex < 0)
                    return SqlInt32.Null;
                BaseSensor selected = SelectedNode.Tag as BaseSensor;
                if (selected != null)
                    return selected.IdSensor;
                return SqlInt32.Null;
            }
        }

        /// <summary>
        /// Pobiera / ustawia wybranh rodzaj czujnika
        /// </summary>
        public SensorTypes SelectedSensorType
        {
            get
            {
                // stBinaryEvent also stands for 'no selection' and 'no sensor on the row', so a
                // caller cannot tell these cases from a real binary event sensor.
                if (SelectedIndex < 0)
                    return SensorTypes.stBinaryEvent;
                BaseSensor selected = SelectedNode.Tag as BaseSensor;
                if (selected != null)
                    return (SensorTypes)selected.TypeGlobalID.Value;
                return SensorTypes.stBinaryEvent;
            }
        }

        /// <summary>
        /// Odświeża listę zainstalowanych czujników na podstawie id obiektu mobilnego  - wypełnienie całościowe
        /// </summary>
        /// <param name="devID">id obiektu</param>
        public void RefreshSensors(int devID)
        {
            // A negative id empties the list without querying, and a failed Read also empties it,
            // so rows from a previous device never remain.
            if (devID < 0)
            {
                Nodes.Clear();
                return;
            }
            
            BaseDevicesRead rDevice = new BaseDevicesRead();

            if (rDevice.Read(devID))
            {
                // Rows keep the order of SensorsList; no sorting is applied here.
                FillRows(rDevice.SensorsList);
            }
            else
                Nodes.Clear();
        }

        /// <summary>
        /// Odświeża listę zainstalowanych czujników na podstawie id obiektu mobilnego - specjalne wypełnienie
        /// </summary>
        /// <param name="devID">id obiektu</param>
        /// <param name="usedSensors">czujniki używane (nie pokazywane na liście dostępnych)</param>
        /// <param name="binary">true - binarne false- analogowe</param>
        /// <param name="all">wszystkie</param>
        public void RefreshSensorsSpecial(int devID, List<BaseSensor> usedSensors, bool binary, bool all)
        {
            if (devID < 0)
            {
                Nodes.Clear();
                return;
            }

            BaseDevicesRead rDevice = new BaseDevicesRead();

            if (rDevice.Read(devID))
            {
                // The four-parameter FillRows decides from binary, all and usedSensors which
                // sensors appear.
                FillRows(rDevice.SensorsList, usedSensors, binary, all);
            }
            else
                Nodes.Clear();
        }

        /// <summary>
        /// Zwraca indeks ikony dla globalnego identyfikatora rodzaju czujnika
        /// </summary>
        /// <param name="globalID">globalny identyfikator rodzaju czujnika</param>
        /// <returns>indeks ikony na liście obrazków</returns>
        public int AssignIcon(int globalID)
        {
            // Uses the same mapping as DevSensorsCombo.AssignIcon: 1001 gives 26 and 27 gives 29,
            // while an unlisted id such as 18 is used unchanged as the index.
            if (globalID == 24) //raport stat
                return 6;
            if (globalID == 2000) //Za mniejsza cisnienie i predkosc jest sygnalizowana kolizja
                return 24;
            if (globalID == 2001) //Za mniejsze obroty i predkosc jest sygnalizowane zatrzymanie
                return 25;
            if (globalID == 2002) //Bezpiecznik
                return 9;
            if (globalID == 500) //BezpiecznikPokrywaSilnika
                return 10;
            if (globalID == 1000) //Cisnienie wlewu paliwa - ilosc paliwa
                return 1; 
            if (globalID == 1001) //ArcusStan
                return 26;
            if (globalID == 25) //Licznik motogodzin
                return 27;
            if (globalID == 26) //Licznik zdarzen
                return 28;
            if (globalID == 27) //Licznik rozruchow
                return 29;
            if (globalID == 1002) //Ilość rozruchów wyciąg 
                return 2;
            if (globalID == 1003) //Wspolczynnik obciazenia silnika
                return 1;
            return globalID;  
        }

        private void FillRows(List<BaseSensor> lista, List<BaseSensor> usedSensors, bool binary, bool all)
        {
            // Clears first, so each call replaces the rows rather than adding to them.
            Nodes.Clear();
            // With binary true, only binary sensors that are not in usedSensors are shown, and all
            // is ignored. Compound sensors and type id 8 are not excluded in this branch.
            if (binary) 
            {
                foreach (BaseSensor item in lista)
                {
                    if (SensorUsed(item.IdSensor, usedSensors) == false)
                    {
                        if (BaseSensor.SensorIsBinary((SensorTypes)item.TypeGlobalID.Value) == true)
                        {
                            Node nowy = new Node();
                            nowy.Text = item.PlaceName;
                            nowy.Tag = item;

                            nowy.ImageIndex = AssignIcon((int)item.TypeGlobalID);

                            Nodes.Add(nowy);

                            nowy.Cells.Add(new Cell(item.TypeName));
                        }
                    }
                }               
            }
            else
            {
                // Otherwise a sensor is shown when it is non-binary, or of any kind if all is
                // true, and it must also not be compound, have a type id other than 8, and not be
                // in usedSensors. For example, with all false a binary sensor is dropped, while
                // with all true it is kept unless it is in usedSensors.
                foreach (BaseSensor item in lista)
                {
                    if ((all == true) || (BaseSensor.SensorIsBinary((SensorTypes)item.TypeGlobalID.Value) == false))
                    {
                        if ((BaseSensor.SensorIsCompound((SensorTypes)item.TypeGlobalID.Value) == false) && (item.TypeGlobalID.Value != 8))
                        {
                            if (SensorUsed(item.IdSensor, usedSensors) == false)
                            {
                                Node nowy = new Node();
                                nowy.Text = item.PlaceName;
                                nowy.Tag = item;

                                nowy.ImageIndex = AssignIcon((int)item.TypeGlobalID);

                                Nodes.Add(nowy);

                                nowy.Cells.Add(new Cell(item.TypeName));
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Unfiltered fill used by RefreshSensors. Each row gets the same name text, sensor Tag,
        /// icon and type cell as in the filtered fill.
        /// </summary>
        private void FillRows(List<BaseSensor> lista)
        {
            Nodes.Clear();
            foreach (BaseSensor item in lista)
            {
                Node nowy = new Node();
                nowy.Text = item.PlaceName;
                nowy.Tag = item;

                nowy.ImageIndex = AssignIcon((int)item.TypeGlobalID);

                Nodes.Add(nowy);

                nowy.Cells.Add(new Cell(item.TypeName));
            }
        }

        /// <summary>
        /// Appends one row for the sensor without clearing or checking for duplicates, so adding
        /// the same sensor twice shows it twice.
        /// </summary>
        public void Add(BaseSensor s)
        {
            Node nowy = new Node();
            nowy.Text = s.PlaceName;
            nowy.Tag = s;
            nowy.ImageIndex = AssignIcon((int)s.TypeGlobalID);
            Nodes.Add(nowy);
            nowy.Cells.Add(new Cell(s.TypeName));
        }

        /// <summary>
        /// Compares with SqlInt32 equality and tests IsTrue, so a Null id on either side never
        /// counts as a match and such a sensor is always treated as unused. usedSensors must not be
        /// null; an empty list makes every sensor unused.
        /// </summary>
        public bool SensorUsed(SqlInt32 id, List<BaseSensor> usedSensors)
        {
            foreach (BaseSensor item in usedSensors)
            {
                if ((item.IdSensor == id).IsTrue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates two fixed 150-pixel columns for name and type. Unlike in DevSensorsCombo, no
        /// header click handler is attached, so clicking a header does not sort the rows.
        /// </summary>
        public void InitializeList()
        {
            mColumnHdr1 = new DevComponents.AdvTree.ColumnHeader();
            mColumnHdr2 = new DevComponents.AdvTree.ColumnHeader();            
            Columns.Add(mColumnHdr1);
            Columns.Add(mColumnHdr2);

            mColumnHdr1.Name = "mColumnHdr1";
            mColumnHdr1.Text = "Nazwa";
            mColumnHdr1.Width.Absolute = 150;
            mColumnHdr1.Width.AutoSize = false;

            mColumnHdr2.Name = "mColumnHdr2";
            mColumnHdr2.Text = "Rodzaj";
            mColumnHdr2.Width.Absolute = 150;
            mColumnHdr2.Width.AutoSize = false;            
        }

        #endregion
    }
}
