/*
 * Provides a drop-down tree listing the sensors installed on one device, with each row showing
 * name, type and input index and an icon chosen by sensor type. The constructor builds the columns
 * and then the icon list. RefreshSensors reads the device through BaseDevicesRead, sorts its
 * sensors by name and hands them to FillComboRows, which stores each BaseSensor in its node's Tag.
 * The Selected* properties read that Tag back from the selected node, and each time the popup
 * opens the drop-down is resized to the number of rows, capped by the screen height.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Collections;
using Torlafen.LangTools;
using System.ComponentModel;
using DevComponents.AdvTree;
using Torlafen.DataTypes;
using System.Data.SqlTypes;
using System.Drawing;
using Torlafen.CommonComp.Properties;

namespace Torlafen.Devices
{
    /// <summary>
    /// Implementuje listę wyboru "czujnika" dowolnego typu przypisanego do danego obiektu mobilnego
    /// </summary>
    public class DevSensorsCombo : DevComponents.DotNetBar.Controls.ComboTree, ILocalizable
    {
        #region Zmienne

        /// <summary>
        /// Pozycja kolumny po której sortowane są dane
        /// </summary>
        private int SortColumn;

        /// <summary>
        /// Headers for the name, type and input columns, created and wired in InitializeCombo.
        /// </summary>
        private DevComponents.AdvTree.ColumnHeader mColumnHdr1;
        private DevComponents.AdvTree.ColumnHeader mColumnHdr3;
        private DevComponents.AdvTree.ColumnHeader mColumnHdr4;

        #endregion

        /// <summary>
        /// Lista ikon dla poszczególnych rodzajów
        /// </summary>
        System.Windows.Forms.ImageList mSensorsImgList;

        #region Konstruktory i inicjalizacja

        /// <summary>
        /// The order of images is the index contract for AssignIcon: a sensor type id is either
        /// remapped there or used directly as the index, so inserting or moving an image shifts
        /// every icon after it. The list holds 30 images, indices 0 to 29.
        /// </summary>
        public DevSensorsCombo() 
        {
            InitializeComponent();            
            InitializeCombo();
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
            // Index 26 repeats the engine speed image held at index 5, so types that AssignIcon
            // maps to 26 show the same picture.
            mSensorsImgList.Images.Add(Resources.EngineSpeed16);//26
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Counter16);//27
            mSensorsImgList.Images.Add(Resources.Freqency16);//28
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Acceleration16);//29

            // Assigning the list to the control is what lets node ImageIndex values resolve to
            // images.
            ImageList = mSensorsImgList;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks PopupOpen so the drop-down height is recomputed every time it opens, picking up
        /// any change in the row count.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PopupOpen += new EventHandler(CB_PopupOpen);
        }

        public void Localize()
        {

        }

        /// <summary>
        /// Id czujnika
        /// </summary>
        public SqlInt32 SelectedSensorID
        {
            get
            {
                // With nothing selected, SelectedNode is not consulted. A node whose Tag is not a
                // BaseSensor also yields Null.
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
                // stBinaryEvent is returned both when nothing is selected and when the node
                // carries no sensor, so it cannot be told apart from a real binary event sensor.
                if (SelectedIndex < 0)
                    return SensorTypes.stBinaryEvent;
                BaseSensor selected = SelectedNode.Tag as BaseSensor;
                if (selected != null)
                    return (SensorTypes)selected.TypeGlobalID.Value;
                return SensorTypes.stBinaryEvent;
            }
        }

        public string SelectedSensorName
        {
            get
            {
                if (SelectedIndex < 0)
                    return string.Empty;
                BaseSensor selected = SelectedNode.Tag as BaseSensor;
                if (selected == null)
                    return string.Empty;
                return selected.PlaceName;
            }
        }

        #endregion

        #region Metody i właściwości        

        private void CB_PopupOpen(object sender, EventArgs e)
        {
            // Allows 19 pixels per row plus 40, so 10 rows give 230. If that exceeds the screen
            // height the drop-down is set 20 pixels short of the screen, so 60 rows (1180) on a
            // 1080-pixel screen give 1060.
            int maxHeight = Nodes.Count * 19 + 40;
            Control parentWindow = this as Control;
            if (parentWindow != null)
            {
                Screen scr = Screen.FromControl(parentWindow);
                if (scr.Bounds.Height < maxHeight)
                    maxHeight = scr.Bounds.Height - 20;
            }
            DropDownHeight = maxHeight;
        }

        /// <summary>
        /// Odświeża listę zainstalowanych czujników na podstawie id obiektu mobilnego  - wypełnienie całościowe
        /// </summary>
        /// <param name="devID">id obiektu</param>
        public void RefreshSensors(int devID)
        {
            BaseDevicesRead rDevice = new BaseDevicesRead();

            // Sensors are ordered by PlaceName before filling. If Read returns false, the existing
            // rows are left unchanged.
            if (rDevice.Read(devID))
            {
                FillComboRows(from x in rDevice.SensorsList
                              orderby x.PlaceName
                              select x);
            }
        }

        /// <summary>
        /// Maps a sensor type id to an index into the image list built in the constructor. Listed
        /// ids get a fixed index: 24 gives 6, and 1000 and 1003 both give 1. Any other id is used
        /// as its own index, so 7 gives 7.
        /// </summary>
        public int AssignIcon(int globalID)
        {	
			if (globalID == 24) 
				return 6;
			if (globalID == 2000) 
				return 24;
			if (globalID == 2001) 
				return 25;
			if (globalID == 2002) 
				return 9;
			if (globalID == 500) 
				return 10;
			if (globalID == 1000) 
				return 1; 
			if (globalID == 1001) 
				return 26;
			if (globalID == 25) 
				return 27;
			if (globalID == 26) 
				return 28;
			if (globalID == 27) 
				return 29;
			if (globalID == 1002) 
				return 2;
            if (globalID == 1003)
                return 1;
            return globalID;
        }

        private void FillComboRows(IEnumerable<BaseSensor> lista)
        {
            // Widens the drop-down to 360 pixels when the control is narrower, which leaves room
            // for the three columns whose fixed widths add up to 330. Otherwise the width is reset
            // to 0.
            if (Width < 360)
                DropDownWidth = 360;
            else
                DropDownWidth = 0;

            // Clearing first makes each refresh replace the rows instead of adding to them.
            Nodes.Clear();
            foreach (BaseSensor item in lista)
            {
                Node nowy = new Node();      
                nowy.Text = item.PlaceName;
                // The Tag is what the Selected* properties read back from the chosen node.
                nowy.Tag = item;

                nowy.ImageIndex = AssignIcon((int)item.TypeGlobalID);

                nowy.Cells.Add(new Cell(item.TypeName));
                // Cells follow the column order name, type, input. A negative DevInIndex such as
                // -1 shows as '-', while 3 shows as '3'.
                nowy.Cells.Add(new Cell(item.DevInIndex >= 0 ? item.DevInIndex.ToString() : "-"));

                Nodes.Add(nowy);
            }
        }

        /// <summary>
        /// All three headers share this handler, so clicking any header sorts the rows by that
        /// column.
        /// </summary>
        private void ColumnHeaderClick(object sender, EventArgs e)
        {
            ((DevComponents.AdvTree.ColumnHeader)sender).Sort();
        }

        public void InitializeCombo()
        {
            mColumnHdr1 = new DevComponents.AdvTree.ColumnHeader();
            mColumnHdr3 = new DevComponents.AdvTree.ColumnHeader();
            mColumnHdr4 = new DevComponents.AdvTree.ColumnHeader();
            Columns.Add(mColumnHdr1);
            Columns.Add(mColumnHdr3);
            Columns.Add(mColumnHdr4);

            mColumnHdr1.Name = "mColumnHdr1";
            mColumnHdr1.Text = "Nazwa";
            mColumnHdr1.Width.Absolute = 180;
            mColumnHdr1.Width.AutoSize = false;
            mColumnHdr1.Click += new EventHandler(ColumnHeaderClick);

            mColumnHdr3.Name = "mColumnHdr3";
            mColumnHdr3.Text = "Rodzaj";
            mColumnHdr3.Width.Absolute = 100;
            mColumnHdr3.Width.AutoSize = false;
            mColumnHdr3.Click += new EventHandler(ColumnHeaderClick);

            mColumnHdr4.Name = "mColumnHdr4";
            mColumnHdr4.Text = "Wejście";
            mColumnHdr4.Width.Absolute = 50;
            mColumnHdr4.Width.AutoSize = false;
            mColumnHdr4.Click += new EventHandler(ColumnHeaderClick);

            // Users may not drag columns into a new order, which keeps the headers matching the
            // order in which FillComboRows adds cells.
            base.AdvTree.ExpandWidth = 5;
            base.AdvTree.AllowUserToReorderColumns = false;
        }

        #endregion

        private System.ComponentModel.IContainer components;
    }
}
