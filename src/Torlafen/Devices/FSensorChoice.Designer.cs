namespace Torlafen.Devices
{
    partial class FSensorChoice
    {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.SensorsList = new Torlafen.Devices.DevSensorsList();
            this.node1 = new DevComponents.AdvTree.Node();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).BeginInit();
            this.SuspendLayout();
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 172);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(307, 48);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            this.SensorsList.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.SensorsList.AllowDrop = true;
            this.SensorsList.BackColor = System.Drawing.SystemColors.Window;
            this.SensorsList.BackgroundStyle.Class = "TreeBorderKey";
            this.SensorsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SensorsList.DragDropEnabled = false;
            this.SensorsList.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.SensorsList.Location = new System.Drawing.Point(0, 0);
            this.SensorsList.Name = "SensorsList";
            this.SensorsList.Nodes.AddRange(new DevComponents.AdvTree.Node[] {
            this.node1});
            this.SensorsList.NodesConnector = this.nodeConnector1;
            this.SensorsList.NodeStyle = this.elementStyle1;
            this.SensorsList.PathSeparator = ";";
            this.SensorsList.Size = new System.Drawing.Size(307, 172);
            this.SensorsList.Styles.Add(this.elementStyle1);
            this.SensorsList.TabIndex = 2;
            this.SensorsList.Text = "devSensorsList1";
            this.SensorsList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SensorsList_MouseDoubleClick);
            this.node1.Expanded = true;
            this.node1.Name = "node1";
            this.node1.Text = "node1";
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            this.elementStyle1.Class = "";
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 220);
            this.Controls.Add(this.SensorsList);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FSensorChoice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FSensorChoice1";
            this.Load += new System.EventHandler(this.FSensorChoice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SensorsList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private CommonComp.OkCancelLogo okCancelLogo1;
        private DevSensorsList SensorsList;
        private DevComponents.AdvTree.Node node1;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
    }
}
