/*
 * Shows the status of event aggregations for the current database in a docked window, with a
 * toolbar to refresh, recalculate, delete, toggle archived items and filter. SetGrants must run
 * before InitContent, because InitContent reads mAccessGranted and, while it is still false,
 * neither subscribes to status messages nor enables the diagnostic view. Status messages arrive on
 * the diagnostic connection, are moved to the UI thread, are filtered by aggregation type and
 * database name, and are then handed to EventStatusContent. The content reports the selected item
 * back through RefreshStatus, which updates the status bar and the button states.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using FentaTo.Communication;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ResData;

using Shared.Communication3;

using Resources = Torlafen.ResData.Properties.Resources;


namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class FEventAggStatus : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares one FormInfo through the Info property.
        /// </summary>
        private static FormInfo mFormInfo; 
        private EventStatusContent mContent;
        private bool mAccessGranted;
        /// <summary>
        /// The selected aggregation, set only by RefreshStatus; recalc, delete and EnableButtons
        /// read it and do nothing with it when it is null.
        /// </summary>
        private EventCondition mActItem;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemRefresh;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private FuelStatusBar StatusBar;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.ButtonItem BItemRecalc;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemArchived;
        private DevComponents.DotNetBar.TextBoxItem TBoxFilter;

        
        /// <summary>
        /// Localize and ChangeColors touch the toolbar items, so they must run after
        /// InitializeComponent has created them.
        /// </summary>
        public FEventAggStatus()
        {
            InitializeComponent();            
            Localize();
            ChangeColors();            
        }


        public void Localize()
        {
            // With no localizer, the title and hints keep their designer values.
            if (LC.Localizer != null)
            {
                
                this.Text = LC.Localizer["Service.FEventAggStatusTitle"];
                AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
                AddHint(BItemRefresh, LC.Localizer["Service.BItemRefreshTitle"], "", LC.Localizer["Service.BItemRefreshHint"]);
                AddHint(BItemRecalc, LC.Localizer["Service.RecalcTitleHint"], "", LC.Localizer["Service.EventRecalcHint"]);
                AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["Service.EventBtnDelHint"]);
                AddHint(BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);                                
                AddHint(TBoxFilter, LC.Localizer["Service.FilterTitle"], "", LC.Localizer["Service.FilterHint"]);
            }
        }


        public bool InitContent()
        {
            this.Icon = Resources.Diagram;
            // The content is created here and not in the constructor, so every handler that uses
            // mContent depends on InitContent having run first.
            mContent = new EventStatusContent(this);
            mContent.InitContent();
            mContent.Show(this.DocPanel);

            // Placeholder shown until an item with a refresh time is selected; RefreshStatus
            // writes the same text.
            StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";

            if (AGS.DiagConn != null && mAccessGranted)
            {
                // The handler is attached before the view is enabled, and it stays attached even
                // when enabling fails; OnFormClosed detaches it either way.
                AGS.DiagConn.AggregStatusMessageEvent += OnAggregStatusChange;

                if (!AGS.DiagConn.EnabledDiagnosticViewT(true, ViewType.EvntAggs, null))
                {
                    StatusBar.LabelStatus.Text = LC.Localizer["Service.ConnectionFail"];
                    StatusBar.LabelStateIcon.Image = Resources.NoAccess16;
                }
                else
                {
                    StatusBar.LabelStatus.Text = LC.Localizer["Service.ConnectionOK"];
                    StatusBar.LabelStateIcon.Image = Resources.Hyperlink16;
                }                  
            }              
            // No item is selected yet, so recalc and delete start disabled; refresh still follows
            // the access flag.
            EnableButtons(false);
            return true;
        }


        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (AGS.DiagConn != null)
            {
                // Detaching first means this form no longer counts as a listener when the
                // connection is asked below.
                AGS.DiagConn.AggregStatusMessageEvent -= OnAggregStatusChange;
                
                // The view is disabled only when the connection reports no remaining listener, so
                // other subscribers keep receiving messages.
                if (!AGS.DiagConn.IsAggregStatusListened)
                {
                    AGS.DiagConn.EnabledDiagnosticViewT(false, ViewType.EvntAggs, null);
                }
            }

            base.OnFormClosed(e);
        }


        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);

            // Selection changes are ignored; a reload happens only for edits to the four card
            // files listed below.
            if (reason != ERefreshReason.RefrReasonSelectionChange &&
                reason != ERefreshReason.RefrReasonSelectionSystem)
            {
                if (param.CardFile == CardFiles.EventCondition ||
                    param.CardFile == CardFiles.DistCity ||
                    param.CardFile == CardFiles.Params ||
                    param.CardFile == CardFiles.FuelType)
                {
                   RefreshContent();
                }
            }            
        }        


        #region IFormPlugin members

        public override bool SetGrants(EUserRightLevel level)
        {
            // These four levels deny access; any other level sets mAccessGranted to true. The
            // method returns true in both cases.
            if (level == EUserRightLevel.RightLevelEditAdmin ||
                level == EUserRightLevel.RightLevelRead ||
                level == EUserRightLevel.RightLevelUser ||
                level == EUserRightLevel.RightLevelDevelop)
            {
                mAccessGranted = false;
            }
            else
            {
                mAccessGranted = true;
            }

            return true;
        }

        #endregion


        #region public methods
        
        internal void RefreshStatus(EventCondition agg)
        {
            mActItem = agg;

            if (agg != null)
            {
                // Pads the id to five digits, for example 42 gives "#00042"; ids above 99999 print
                // in full.
                StatusBar.LabelIndex.Text = string.Format("#{0:00000}", agg.IdEventCondition.Value);
                if (agg.RefreshTime.HasValue)
                {
                    StatusBar.LabelLastDate.Text = agg.RefreshTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";
                }

                EnableButtons(true);
            }
            else
            {
                StatusBar.LabelIndex.Text = string.Format("#{0:00000}", 0); 
                StatusBar.LabelLastDate.Text = "....-..-.. ..:..:..";

                EnableButtons(false);
            }
        }

        #endregion

        #region private methods


        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FEventAggStatus");
        }       
        
        private void OnBtnRefreshClick(object sender, EventArgs e)
        {
            RefreshContent();
        }

        private void OnRecalcClick(object sender, EventArgs e)
        {
            if (mActItem == null)
                return;

            // The dialog gets the selected aggregation's id, start time and stop time, and
            // InitContent must run after these are set and before the modal ShowDialog.
            FRecalcEvent rec = new FRecalcEvent();
            rec.IdAggregation = mActItem.IdEventCondition.Value;
            rec.StartTime = mActItem.StartTime.Value;
            rec.StopTime = mActItem.StopTime;
            rec.InitContent();
            rec.ShowDialog();
        }

        private void OnBtnDelClick(object sender, EventArgs e)
        {
            if (mActItem == null)
                return;

            // Only an explicit Yes continues; No or closing the box leaves the aggregation
            // untouched.
            if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgDelEventAggregQuery"], LC.Localizer["Service.MsgTitleEventAggregation"],
                          MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;

            int id = mActItem.IdEventCondition.Value;
            
            // The view and the server notice are updated only when removal from storage succeeds;
            // on failure nothing else changes.
            if (BaseEventAggData.RemoveAggregation(id))
            {
                mContent.RemoveAggregation(id);
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.EventCondition, ModTypes.Delete, id, AGS.ApplicationToken),
                                    typeof(MSG_CardFileMsgReply));
            }
        }

        private void OnBtnArchivedClick(object sender, EventArgs e)
        {
            // The image shows the mode now in effect, and the reload then applies it to the list.
            mContent.Archived = !mContent.Archived;
            if (mContent.Archived)
            {
                BItemArchived.Image = Resources.Archive16;
            }
            else
            {
                BItemArchived.Image = Resources.ViewArchive16;
            }

            RefreshContent();
        }

        private void OnFilterTextChanged(object sender, EventArgs e)
        {
            // Short input clears the filter, so "ab" shows every item and "abc" filters by that
            // text.
            if (TBoxFilter.Text.Length < 3)
            {
                mContent.FilterChange("");
                return;
            }

            mContent.FilterChange(TBoxFilter.Text);
        }


        /// <summary>
        /// Matches the handler's signature so BeginInvoke can call it again on the UI thread.
        /// </summary>
        private delegate void NewMsgDelegate(DevDataType type, object statusData);
        private void OnAggregStatusChange(DevDataType type, object statusData)
        {
            if (InvokeRequired)
            {
                // Single messages are filtered here, before marshaling, so unrelated ones are
                // never posted to the UI thread; lists are marshaled whole and filtered item by
                // item below.
                if (statusData is MSG_AggregObjSatus)
                {
                    MSG_AggregObjSatus status = (MSG_AggregObjSatus)statusData;
                    if (status.AggregType != AggregationModules.Event)
                        return;
                    if (!status.S_BaseName.Equals(AGS.CurrentDBName, StringComparison.CurrentCultureIgnoreCase))
                        return;
                }

                BeginInvoke(new NewMsgDelegate(OnAggregStatusChange), new object[] { type, statusData });
                return;
            }

            // A single message that arrives on the UI thread without passing through the branch
            // above reaches the content unfiltered.
            if (statusData is MSG_AggregObjSatus)
            {
                mContent.RefreshStatus((MSG_AggregObjSatus)statusData);
                return;
            }
                
            // Any payload that is not a single status message is cast to a message list, so
            // another type throws InvalidCastException.
            List<MSG_AggregObjSatus> list =  (MsgList<MSG_AggregObjSatus>)statusData;
            foreach (MSG_AggregObjSatus obj in list)
            {
                // Keeps only event aggregations whose database name matches the current one,
                // ignoring case.
                if (obj.AggregType == AggregationModules.Event &&
                    obj.S_BaseName.Equals(AGS.CurrentDBName, StringComparison.CurrentCultureIgnoreCase))
                    mContent.RefreshStatus(obj);
            }
        }



        /// <summary>
        /// Listeners are notified before SetupContent starts and after it returns, and the progress
        /// bar runs for the same span.
        /// </summary>
        private void RefreshContent()
        {
            if (ContentNotify != null)   ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.NotifyRefreshBegin));
            StatusBar.ProgressBar.Start();

            mContent.SetupContent();

            if (ContentNotify != null)   ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.NotifyRefreshEnd));
            StatusBar.ProgressBar.Stop(true);
        }


        private void EnableButtons(bool enabled)
        {
            // Refresh depends only on access, not on whether an item is selected.
            BItemRefresh.Enabled = mAccessGranted;
            bool enable = mAccessGranted && enabled && mActItem != null;
            if (mActItem != null)
            {
                // An item that is switched off can still be deleted but not recalculated.
                enable = enable && !mActItem.Off.Value;
            }
            BItemRecalc.Enabled = enable;          
            BItemDel.Enabled = mAccessGranted && enabled && mActItem != null;
        }

        
        private void ChangeColors()
        {
            // Replaces the FStatus16 image the designer puts on every button; the archived button
            // starts at ViewArchive16, matching the non-archived mode in OnBtnArchivedClick.
            BItemRecalc.Image = Properties.Resources.Recalculate16;
            BItemDel.Image = Resources.Delete16;
            BItemHelp.Image = Resources.Info16;
            BItemRefresh.Image = Resources.Generate16;

            BItemArchived.Image = Resources.ViewArchive16;
        }

        #endregion        

        #region IFormPlugin members

        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        public System.Drawing.Icon FormIcon { get { return this.Icon; } }
        /// <summary>
        /// No form images are supplied; callers receive null.
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }

        public override ContentNotifyArgs ActState
        {
            get
            {
                // This form reports no content state.
                return null;
            }
        }
        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar in display order (refresh, recalc, delete, archived, filter, help),
        /// binds F5 to refresh, and docks the panel to fill the space between the toolbar and the
        /// status bar.
        /// </summary>
        private void InitializeComponent()
        {
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.BItemRecalc = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemArchived = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.StatusBar = new FuelStatusBar();
            this.TBoxFilter = new DevComponents.DotNetBar.TextBoxItem();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.AntiAlias = true;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemRefresh,
            this.BItemRecalc,
            this.BItemDel,
            this.BItemArchived,
            this.TBoxFilter,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(718, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 1;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemRefresh
            // 
            this.BItemRefresh.GlobalName = "StatusBItemRefresh";
            this.BItemRefresh.Image = Properties.Resources.FStatus16;
            this.BItemRefresh.Name = "BItemRefresh";
            this.BItemRefresh.Shortcuts.Add(DevComponents.DotNetBar.eShortcut.F5);
            this.BItemRefresh.Click += new System.EventHandler(this.OnBtnRefreshClick);
            // 
            // BItemRecalc
            // 
            this.BItemRecalc.Image = Properties.Resources.FStatus16;
            this.BItemRecalc.Name = "BItemRecalc";
            this.BItemRecalc.Click += new System.EventHandler(this.OnRecalcClick);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = Properties.Resources.FStatus16;
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Click += new System.EventHandler(this.OnBtnDelClick);
            // 
            // BItemArchived
            // 
            this.BItemArchived.Image = Properties.Resources.FStatus16;
            this.BItemArchived.Name = "BItemArchived";
            this.BItemArchived.Text = "buttonItem1";
            this.BItemArchived.Click += new System.EventHandler(this.OnBtnArchivedClick);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = Properties.Resources.FStatus16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Click += new System.EventHandler(this.OnBtnHelpClick);
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 270D;
            this.DocPanel.DockRightPortion = 270D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.DocPanel.Location = new System.Drawing.Point(0, 25);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(718, 463);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DocPanel.Skin = dockPanelSkin1;
            this.DocPanel.TabIndex = 4;
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // StatusBar
            // 
            this.StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusBar.Location = new System.Drawing.Point(0, 488);
            this.StatusBar.MinimumSize = new System.Drawing.Size(100, 25);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Size = new System.Drawing.Size(718, 25);
            this.StatusBar.TabIndex = 2;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.BeginGroup = true;
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.TextBoxWidth = 96;
            this.TBoxFilter.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
            // 
            // FEventAggStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(718, 513);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.ToolBar);
            this.Name = "FEventAggStatus";
            this.Text = "FEventAggStatus";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
