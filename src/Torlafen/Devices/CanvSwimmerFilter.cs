using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
    /// <summary>
    /// Fuel swimmer filter of a sensor: the least or the greatest source value the swimmer can give
    /// and the number of measures averaged (params minSourceValue, maxSourceValue and
    /// measureCntToAvg, which the server's device configuration reads; the least value is used when
    /// both are set).
    /// </summary>
    public class CanvSwimmerFilter : UserControl, ILocalizable
    {
        private XmlSensorParams mParams = new XmlSensorParams();
        private CheckBox ChBMinSource;
        private CheckBox ChBMaxSource;
        private NumericUpDown NumMinSource;
        private NumericUpDown NumMaxSource;
        private Label LabelMeasureCnt;
        private NumericUpDown NumMeasureCnt;

        public CanvSwimmerFilter()
        {
            ChBMinSource = new CheckBox { Location = new Point(12, 14), Size = new Size(180, 20) };
            NumMinSource = new NumericUpDown { Location = new Point(200, 14), Size = new Size(90, 20), Maximum = int.MaxValue, Enabled = false };
            ChBMaxSource = new CheckBox { Location = new Point(12, 44), Size = new Size(180, 20) };
            NumMaxSource = new NumericUpDown { Location = new Point(200, 44), Size = new Size(90, 20), Maximum = int.MaxValue, Enabled = false };
            LabelMeasureCnt = new Label { Location = new Point(12, 76), Size = new Size(180, 20) };
            NumMeasureCnt = new NumericUpDown { Location = new Point(200, 74), Size = new Size(90, 20), Minimum = 1, Maximum = 1000, Value = 16 };
            ChBMinSource.CheckedChanged += (s, e) => NumMinSource.Enabled = ChBMinSource.Checked;
            ChBMaxSource.CheckedChanged += (s, e) => NumMaxSource.Enabled = ChBMaxSource.Checked;
            Controls.AddRange(new Control[] { ChBMinSource, NumMinSource, ChBMaxSource, NumMaxSource, LabelMeasureCnt, NumMeasureCnt });
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            ChBMinSource.Text = LC.Localizer["Devices.SwimmerMinSourceValue"];
            ChBMaxSource.Text = LC.Localizer["Devices.SwimmerMaxSourceValue"];
            LabelMeasureCnt.Text = LC.Localizer["Devices.SwimmerMeasureCntToAvg"];
        }

        /// <summary>
        /// Shows the filter of the sensor's params XML; a param that is missing leaves its box unchecked
        /// (the count then shows the server's default of 16).
        /// </summary>
        public void SetContent(string paramsXml)
        {
            mParams = string.IsNullOrEmpty(paramsXml) ? new XmlSensorParams() : new XmlSensorParams(paramsXml);
            int? min = mParams.GetMinSourceValue();
            int? max = mParams.GetMaxSourceValue();
            int? cnt = mParams.GetMeasureCntToAvgValue();
            ChBMinSource.Checked = min.HasValue && min.Value != -1;
            if (ChBMinSource.Checked)
                NumMinSource.Value = min.Value;
            ChBMaxSource.Checked = max.HasValue && max.Value != -1;
            if (ChBMaxSource.Checked)
                NumMaxSource.Value = max.Value;
            NumMeasureCnt.Value = cnt.HasValue && cnt.Value >= NumMeasureCnt.Minimum && cnt.Value <= NumMeasureCnt.Maximum ? cnt.Value : 16;
        }

        /// <summary>
        /// One of the two limits must be set for the filter to work.
        /// </summary>
        public bool CheckData()
        {
            if (!ChBMinSource.Checked && !ChBMaxSource.Checked)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.SwimmerNoSourceValue"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The sensor's params XML with the three filter params written again.
        /// </summary>
        public string MembersToXml()
        {
            return mParams.GetParamsXml(ChBMinSource.Checked ? (int?)NumMinSource.Value : null,
                ChBMaxSource.Checked ? (int?)NumMaxSource.Value : null, (int)NumMeasureCnt.Value);
        }
    }
}
