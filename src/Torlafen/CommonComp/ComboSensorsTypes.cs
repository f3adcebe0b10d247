/*
 * Fills a drop-down with sensor types from the shared sensor type cache, shows each with a
 * 16-pixel icon, and reports the chosen type's GlobalID. FillImgList builds the image list once at
 * construction, and AssignIcon maps a GlobalID to a position in that list. Both RefreshCombo
 * overloads wrap each cached SensorTypeObj in a ComboItem that carries its name, its icon index
 * and the object itself as Tag. The items are sorted by name before being added, and
 * GetSelectedGlobalID later reads the GlobalID back from the Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;



namespace Torlafen.CommonComp
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class ComboSensorsTypes : ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Owned by this control and installed as its Images list in FillImgList. An item's
        /// ImageIndex is a position in this list.
        /// </summary>
        ImageList mSensorsImgList = new ImageList();
        public ComboSensorsTypes()
        {
            InitializeComponent();
            FillImgList();
        }
        /// <summary>
        /// Registers the control with the given container first, so it is disposed together with
        /// that container.
        /// </summary>
        public ComboSensorsTypes(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            FillImgList();
        }
        /// <summary>
        /// The order of the Add calls fixes each image's index, starting at 0 with Unknown16.
        /// AssignIcon depends on that order, so inserting or removing an image shifts every later
        /// index.
        /// </summary>
        private void FillImgList()
        {
            mSensorsImgList.ColorDepth = ColorDepth.Depth32Bit;
            mSensorsImgList.ImageSize = new System.Drawing.Size(16, 16);
            mSensorsImgList.TransparentColor = System.Drawing.Color.Transparent;
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Unknown16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Fuel16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.SpeedTmp16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.SpeedMax16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.SpeedAvg16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.EngineSpeed16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Temperature16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Voltage16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Location16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Binary16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Analog16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Digital16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Pulse16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Pressure16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Humidity16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.ElectricCurrent16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Ignition16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Distance16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Move16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Move01_16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Direction16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.VisibleSatellites16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.GSMLevel16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.RFID16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Sum16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Average16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.EngineSpeed16);
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Counter16);
            mSensorsImgList.Images.Add(Torlafen.CommonComp.Properties.Resources.Freqency16);
            mSensorsImgList.Images.Add(Torlafen.ResData.Properties.Resources.Acceleration16);
            Images = mSensorsImgList;
        }
        /// <summary>
        /// Returns a fixed index for the GlobalIDs listed here and otherwise uses the GlobalID
        /// itself as the index. For example, 2000 gives 24 and 1003 gives 1, while an unlisted ID
        /// such as 3 becomes index 3.
        /// </summary>
        public int AssignIcon(int globalID)
        {
            if (globalID == 24) return 6;
            if (globalID == 2000) return 24;
            if (globalID == 2001) return 25;
            if (globalID == 2002) return 9;
            if (globalID == 500) return 10;
            if (globalID == 1000) return 1;
            if (globalID == 1001) return 26;
            if (globalID == 25) return 27;
            if (globalID == 26) return 28;
            if (globalID == 27) return 29;
            if (globalID == 1002) return 2;
            if (globalID == 1003) return 1;
            return globalID;
        }
        public void RefreshCombo()
        {
            // Clears before looking up the cache, so when no SensorTypeCache is available the list
            // ends up empty.
            Items.Clear();
            SensorTypeCache types = AGS.CacheMgr.GetCache(CardFiles.sen_Types) as SensorTypeCache;
            if (types == null)
            {
                return;
            }
            List<ComboItem> list = new List<ComboItem>();
            foreach (SensorTypeObj type in types.Items)
            {
                ComboItem item = new ComboItem();
                item.Tag = type;
                // The icon index comes from AssignIcon, so it stays correct only while the image
                // list keeps its order.
                item.ImageIndex = AssignIcon(type.GlobalID);
                item.Text = type.Name;
                list.Add(item);
            }
            // Sorting the collected items before a single AddRange orders the list by display
            // name, whatever the cache order was.
            list.Sort(CompareByName);
            Items.AddRange(list.ToArray());
        }
        /// <summary>
        /// Works like RefreshCombo but keeps only types whose GlobalID, cast to SensorTypes,
        /// appears in the given list. An empty list yields an empty combo.
        /// </summary>
        public void RefreshCombo(List<SensorTypes> list)
        {
            Items.Clear();
            SensorTypeCache types = AGS.CacheMgr.GetCache(CardFiles.sen_Types) as SensorTypeCache;
            if (types == null)
            {
                return;
            }
            List<ComboItem> comList = new List<ComboItem>();
            foreach (SensorTypeObj type in types.Items)
            {
                if (list.IndexOf((SensorTypes)type.GlobalID) >= 0)
                {
                    ComboItem item = new ComboItem();
                    item.Tag = type;
                    item.ImageIndex = AssignIcon(type.GlobalID);
                    item.Text = type.Name;
                    comList.Add(item);
                }
            }
            comList.Sort(CompareByName);
            Items.AddRange(comList.ToArray());
        }
        /// <summary>
        /// Uses string.CompareTo, which is culture-sensitive, so the order follows the current
        /// culture's rules.
        /// </summary>
        static int CompareByName(ComboItem a, ComboItem b)
        {
            return a.Text.CompareTo(b.Text);
        }
        public string GetSelectedName()
        {
            return (SelectedItem as ComboItem).Text;

        }
        /// <summary>
        /// Gives -1 when nothing is selected or when the selected item's Tag is not a
        /// SensorTypeObj.
        /// </summary>
        public int GetSelectedGlobalID()
        {
            ComboItem item = SelectedItem as ComboItem;
            if (item == null)
            {
                return -1;
            }
            SensorTypeObj obj = item.Tag as SensorTypeObj;
            if (obj != null)
            {
                return obj.GlobalID;
            }            
            return -1;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MaxDropDownItems = 14;
            this.ResumeLayout(false);
        }
    }
}
