/*
 * Builds the XPTable column set for the status form's content table. CreateColumns lists factory
 * methods in a fixed order, each paired with a flag saying whether the column may be shown. It
 * runs each factory and passes the new column to AddColumn. AddColumn applies the stored user
 * width and visibility for that form and position, then the caller's restriction, then width
 * bounds and permission checks keyed on the column's Name. It appends the result to
 * Settings.ColumnModel. Both the on-screen order and the lookup of stored settings depend on a
 * column's position in that list.
 */
using System;
using System.Collections.Generic;
using XPTable.Models;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.ResData;

namespace Torlafen.Status
{
    /// <summary>
    /// Adds nothing to TextColumn and only passes header text and width to it. The four tachograph
    /// day-time columns are built as this type.
    /// </summary>
    internal class TachoColumn : TextColumn
    {
        public TachoColumn(string text, int width)
            : base(text, width) { }
    }

    /// <summary>
    /// A class holding settings about column visibility
    /// </summary>
    internal class ColumnsVisibilitySettings
    {
        /// <summary>
        /// Visibility setting for column with fuel data
        /// </summary>
        public bool IsFuelColumnVisible { get; set; }

        /// <summary>
        /// Visibility setting for column with rotation data
        /// </summary>
        public bool IsRotationColumnVisible { get; set; }

        /// <summary>
        /// Visibility setting for column with RFID data
        /// </summary>
        public bool IsRFIDColumnVisible { get; set; }
    }

    /// <summary>
    /// A class used for settings of content table in status form
    /// </summary>
    internal class StatusContentTableSettings
    {
        /// <summary>
        /// Creates Visibility up front, so CreateColumns can read its flags without a null check.
        /// All three flags start false, so the rotation, fuel and RFID columns end up hidden unless
        /// a caller sets them to true.
        /// </summary>
        public StatusContentTableSettings()
        {
            Visibility = new ColumnsVisibilitySettings();
        }

        /// <summary>
        /// Form id that AddColumn passes, together with the column index, to look up the user's
        /// stored column settings.
        /// </summary>
        public uint IdForm { get; set; }

        /// <summary>
        /// A collection of table columns
        /// </summary>
        public ColumnModel ColumnModel { get; set; }

        /// <summary>
        /// Column visibility settings
        /// </summary>
        public ColumnsVisibilitySettings Visibility { get; set; }
    }

    /// <summary>
    /// A class which contains logic regarding managing content table in status form
    /// </summary>
    internal class StatusContentTableManager
    {
        /// <summary>
        /// These names are assigned to Column.Name by some factory methods, so AddColumn can
        /// recognise those columns. Columns whose factory sets no Name keep a null Name and skip
        /// every name-based rule.
        /// </summary>
        public const string ColumnSentGeo = "ColumnSentGeo";
        public const string ColumnEtoll = "ColumnEtoll";
        public const string ColumnLastMeasureDate = "ColumnLastMeasureDate";
        public const string ColumnPosition = "ColumnPosition";
        public const string ColumnTachoStateSlot1 = "ColumnTachoStateSlot1";
        public const string ColumnTachoIDCardSlot1 = "ColumnTachoIDCardSlot1";
        public const string ColumnTachoSlot1DriveDayTime = "ColumnTachoSlot1DriveDayTime";
        public const string ColumnTachoSlot1WorkDayTime = "ColumnTachoSlot1WorkDayTime";
        public const string ColumnTachoSlot1ReadyDayTime = "ColumnTachoSlot1ReadyDayTime";
        public const string ColumnTachoSlot1RestDayTime = "ColumnTachoSlot1RestDayTime";
        public const string ColumnNetworkType = "ColumnNetworkType";

        /// <summary>
        /// May be null; CreateColumns then returns without adding anything.
        /// </summary>
        private StatusContentTableSettings Settings { get; set; }

        /// <summary>
        /// Pairs a column factory with a visibility cap. When CanColumnBeVisible is false, the
        /// column is forced hidden even if the stored user settings say it is visible.
        /// </summary>
        private class ColumnCreator
        {
            public Func<Column> CreateColumnFnc { get; private set; }
            public bool CanColumnBeVisible { get; private set; }

            public ColumnCreator(Func<Column> createColumnFnc, bool canColumnBeVisible = true)
            {
                CreateColumnFnc = createColumnFnc;
                CanColumnBeVisible = canColumnBeVisible;
            }
        }

        public StatusContentTableManager(StatusContentTableSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Method in which columns for table are created.
        /// </summary>
        public void CreateColumns()
        {
            // With no settings there is no form id, model or visibility flags to work with, so the
            // table is left as it is.
            if (Settings == null)
            {
                return;
            }

            // The order of this list is the column order in the table. It is also the index used
            // to fetch stored user settings, so inserting or moving a creator makes every later
            // column read another column's saved width and visibility.
            var creatorList = new List<ColumnCreator>();

            creatorList.Add(new ColumnCreator(CreateStateColumn));
            creatorList.Add(new ColumnCreator(CreateSentGeoColumn));
            creatorList.Add(new ColumnCreator(CreateEtollColumn));
            creatorList.Add(new ColumnCreator(CreateNetworkTypeColumn));
            creatorList.Add(new ColumnCreator(CreateMONameColumn));
            creatorList.Add(new ColumnCreator(CreateOrgUnitColumn));
            creatorList.Add(new ColumnCreator(CreateLastMeasureDateColumn));
            creatorList.Add(new ColumnCreator(CreatePositionColumn));
            creatorList.Add(new ColumnCreator(CreateIgnitionColumn));
            creatorList.Add(new ColumnCreator(CreateSpeedColumn));
            // The rotation, fuel and RFID flags are read once, here. Changing Settings.Visibility
            // after CreateColumns has run has no effect on the columns already built.
            creatorList.Add(new ColumnCreator(CreateEngineSpeedColumn, Settings.Visibility.IsRotationColumnVisible));
            creatorList.Add(new ColumnCreator(CreateFuelColumn, Settings.Visibility.IsFuelColumnVisible));
            creatorList.Add(new ColumnCreator(CreateEventsColumn));
            creatorList.Add(new ColumnCreator(CreateRFIDColumn, Settings.Visibility.IsRFIDColumnVisible));
            creatorList.Add(new ColumnCreator(CreateVoltageColumn));
            creatorList.Add(new ColumnCreator(CreateSatelitesColumn));
            creatorList.Add(new ColumnCreator(CreateGSMLevelColumn));
            creatorList.Add(new ColumnCreator(CreateCounterStateColumn));
            creatorList.Add(new ColumnCreator(CreateTemperatureColumn));
            creatorList.Add(new ColumnCreator(CreateTachoStateSlot1Column));
            creatorList.Add(new ColumnCreator(CreateTachoIDCardSlot1Column));
            creatorList.Add(new ColumnCreator(CreateTachoSlot1DriveDayTimeColumn));
            creatorList.Add(new ColumnCreator(CreateTachoSlot1WorkDayTimeColumn));
            creatorList.Add(new ColumnCreator(CreateTachoSlot1ReadyDayTimeColumn));
            creatorList.Add(new ColumnCreator(CreateTachoSlot1RestDayTimeColumn));

            var index = 0;

            foreach (var columnCreator in creatorList)
            {
                // Each factory builds a new Column, and the post-increment gives the first column
                // index 0, the second 1, and so on.
                AddColumn(Settings.IdForm, columnCreator.CreateColumnFnc.Invoke(), index++, columnCreator.CanColumnBeVisible);
            }
        }

        /// <summary>
        /// The steps run in a fixed order, and each later step can override an earlier one. First
        /// the stored width and visibility, then the caller's cap, then name-based width bounds,
        /// then permissions. For example, a stored SentGeo width of 120 passes the first step and
        /// is then reset to 35.
        /// </summary>
        private void AddColumn(uint idForm, Column col, int colIndex, bool canBeVisible = true)
        {
            // Apply settings from user file. If there are not any user settings,
            // the method won't do anything.
            ApplyUserSettings(idForm, col, colIndex);

            // We need to restrict column visibility here again. 
            // If WebApi provides data for column which will be visible for user, but 
            // caller doesn't allow this to be visible, it won't be visible. Otherwise
            // it will be visible.
            RestrictColumnVisibility(col, canBeVisible);

            // Name is null for columns such as speed, fuel or voltage, whose factory sets none.
            // Those columns keep whatever the first two steps decided.
            if (col.Name != null)
            {
                // A stored width above 80 is pulled back to 35, the width the SentGeo factory
                // creates. A width of exactly 80 is kept.
                if (col.Name.Equals(ColumnSentGeo) && col.Width > 80)
                {
                    col.Width = 35;
                }

                // Same bound as SentGeo: widths above 80 fall back to the factory width of 35.
                if (col.Name.Equals(ColumnNetworkType) && col.Width > 80)
                {
                    col.Width = 35;
                }

                // The factory creates this column 67 wide. Without stored settings this raises it
                // to 70, and a stored 50 also becomes 70.
                if (col.Name.Equals(ColumnLastMeasureDate) && col.Width < 70)
                {
                    col.Width = 70;
                }

                // Here the minimum check and the new value differ: a width below 140 jumps to 190,
                // the factory width. For example, a stored 100 becomes 190, while a stored 150 is
                // kept.
                if (col.Name.Equals(ColumnPosition) && col.Width < 140)
                {
                    col.Width = 190;
                }

                // IsHidden is assigned in both directions, but Visible is only ever forced off.
                // When the permission is granted, visibility stays as the earlier steps left it.
                if (col.Name.Equals(ColumnSentGeo))
                {
                    // Check if the user has the necessary permission
                    col.IsHidden = !WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(
                                                WebApiLibrary.Permissions.ClientPermission.SendGeofences);

                    if (col.IsHidden)
                    {
                        col.Visible = false;
                    }
                }

                // The permission is queried for every named column, though only the six tachograph
                // columns below use the result.
                var tachographPermission = WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(
                                                WebApiLibrary.Permissions.ClientPermission.Tachograph);

                // All six tachograph columns share one permission. Without it, each is marked
                // hidden and made invisible, whatever the stored settings say.
                if (col.Name.Equals(ColumnTachoStateSlot1)
                    || col.Name.Equals(ColumnTachoIDCardSlot1)
                    || col.Name.Equals(ColumnTachoSlot1DriveDayTime)
                    || col.Name.Equals(ColumnTachoSlot1WorkDayTime)
                    || col.Name.Equals(ColumnTachoSlot1ReadyDayTime)
                    || col.Name.Equals(ColumnTachoSlot1RestDayTime))
                {
                    col.IsHidden = !tachographPermission;
                    if (col.IsHidden)
                    {
                        col.Visible = false;
                    }
                }
            }
            // Appending here keeps the table order equal to the creator list order in
            // CreateColumns.
            Settings.ColumnModel.Columns.Add(col);
        }

        /// <summary>
        /// When the lookup returns null, for example because nothing has been saved for this form
        /// and index, the column keeps its factory width and visibility. A stored Visible value can
        /// turn a column on as well as off; RestrictColumnVisibility runs afterwards to cap it.
        /// </summary>
        private void ApplyUserSettings(uint idForm, Column col, int colIndex)
        {
            var gridColSetting = AGS.TableColSettings.GetColumnSettings(idForm, colIndex);
            if (gridColSetting != null)
            {
                col.Width = gridColSetting.Width;
                col.Visible = gridColSetting.Visible;
            }
        }

        /// <summary>
        /// Only ever lowers visibility. A column that is already invisible stays invisible even
        /// when canBeVisible is true.
        /// </summary>
        private void RestrictColumnVisibility(Column col, bool canBeVisible)
        {
            if (col.Visible && !canBeVisible)
            {
                col.Visible = false;
            }
        }

        /// <summary>
        /// Image-only cell (DrawText is false), 25 wide and centred. It has no Name, so no width or
        /// permission rule applies to it.
        /// </summary>
        private static Column CreateStateColumn()
        {
            ImageColumn imgCol = new ImageColumn(LC.Localizer["StatusMod.ColStType"], 25);
            imgCol.Alignment = ColumnAlignment.Center;
            imgCol.DrawText = false;
            imgCol.Sortable = true;
            return imgCol;
        }

        private static Column CreateMONameColumn()
        {
            TextColumn gps = new TextColumn(LC.Localizer["StatusMod.ColStName"], 170);
            gps.Alignment = ColumnAlignment.Left;
            gps.Sortable = true;
            // Text in this column uses the GTextRenderer with left-aligned, vertically centred
            // text, instead of the plain TextColumn rendering.
            gps.Renderer = new GTextRenderer(GTextWrapMode.DotsAndInCell);
            gps.Renderer.LineAlignment = RowAlignment.Center;
            gps.Renderer.Alignment = ColumnAlignment.Left;

            return gps;
        }

        private static Column CreateOrgUnitColumn()
        {
            TextColumn gps = new TextColumn(LC.Localizer["StatusMod.ColOwnerName"], 80);
            gps.Alignment = ColumnAlignment.Left;
            gps.Sortable = true;

            return gps;
        }

        private static Column CreateLastMeasureDateColumn()
        {
            // Created at 67, which AddColumn always raises to at least 70. The format string shows
            // a 24-hour time with seconds.
            UTCColumn gps = new UTCColumn(LC.Localizer["StatusMod.ColStDate"], 67);
            gps.Sortable = true;
            gps.Alignment = ColumnAlignment.Center;
            gps.Format = "yyyy-MM-dd HH:mm:ss";
            gps.Name = ColumnLastMeasureDate;
            return gps;
        }

        private static Column CreatePositionColumn()
        {
            TextColumn gps = new TextColumn(LC.Localizer["StatusMod.ColStPosition"], 190);
            gps.Alignment = ColumnAlignment.Left;
            // The position column is the only text column here created non-sortable.
            gps.Sortable = false;
            gps.Name = ColumnPosition;
            gps.Renderer = new GTextRenderer(GTextWrapMode.DotsAndInCell);
            gps.Renderer.LineAlignment = RowAlignment.Center;
            gps.Renderer.Alignment = ColumnAlignment.Left;
            return gps;
        }

        private static Column CreateIgnitionColumn()
        {
            ImageColumn imgCol = new ImageColumn(LC.Localizer["StatusMod.ColStIgnition"], 25);
            imgCol.Alignment = ColumnAlignment.Center;
            imgCol.DrawText = false;
            imgCol.Sortable = true;
            return imgCol;
        }

        private static Column CreateSpeedColumn()
        {
            // The header text gets a trailing space appended. The same is done for engine speed,
            // fuel, voltage, satellites, GSM level and counter, but not for temperature.
            TextColumn speed = new TextColumn(LC.Localizer["StatusMod.ColStSpeed"] + " ", 70);
            speed.Sortable = true;
            speed.Alignment = ColumnAlignment.Right;
            return speed;
        }

        private static Column CreateEngineSpeedColumn()
        {
            TextColumn engineSpeed = new TextColumn(LC.Localizer["StatusMod.ColStEngSpeed"] + " ", 60);
            engineSpeed.Sortable = true;
            engineSpeed.Alignment = ColumnAlignment.Right;
            return engineSpeed;
        }

        private static Column CreateFuelColumn()
        {
            TextColumn fuel = new TextColumn(LC.Localizer["StatusMod.ColStFuel"] + " ", 60);
            fuel.Sortable = true;
            fuel.Alignment = ColumnAlignment.Right;
            return fuel;
        }

        private static Column CreateEventsColumn()
        {
            ImageColumn col = new ImageColumn(LC.Localizer["StatusMod.ColStEvents"], 150);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Left;
            // Cells are drawn by BinnaryImgCellRenderer created with 28 and 16, with the image
            // column's own text drawing turned off.
            col.Renderer = new BinnaryImgCellRenderer(28, 16);
            col.DrawText = false;
            return col;
        }

        private static Column CreateRFIDColumn()
        {
            // An ImageColumn that is given a GTextRenderer and is not sortable. AddColumn only
            // shows it when IsRFIDColumnVisible was true.
            ImageColumn rfidcol = new ImageColumn(LC.Localizer["StatusMod.ColStRFID"], 100);
            rfidcol.Sortable = false;
            rfidcol.Renderer = new GTextRenderer(GTextWrapMode.DotsAndInCell);
            rfidcol.Renderer.LineAlignment = RowAlignment.Center;

            return rfidcol;
        }

        private static Column CreateVoltageColumn()
        {
            TextColumn col = new TextColumn(LC.Localizer["StatusMod.ColStVoltage"] + " ", 60);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;

            return col;
        }

        private static Column CreateSatelitesColumn()
        {
            TextColumn col = new TextColumn(LC.Localizer["StatusMod.ColStSatelites"] + " ", 60);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            return col;
        }

        private static Column CreateGSMLevelColumn()
        {
            TextColumn col = new TextColumn(LC.Localizer["StatusMod.ColStGSMLevel"] + " ", 60);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            return col;
        }

        private static Column CreateCounterStateColumn()
        {
            TextColumn col = new TextColumn(LC.Localizer["StatusMod.ColStCounter"] + " ", 60);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            return col;
        }

        private static Column CreateTemperatureColumn()
        {
            TextColumn col = new TextColumn(LC.Localizer["StatusMod.ColStTemperature"], 60);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            return col;
        }

        private static Column CreateTachoStateSlot1Column()
        {
            // Named so that AddColumn can hide it when the tachograph permission is missing.
            var imgCol = new ImageColumn(LC.Localizer["StatusMod.ColTachoStateSlot1"], 60);
            imgCol.Alignment = ColumnAlignment.Center;
            imgCol.DrawText = false;
            imgCol.Sortable = true;
            imgCol.Name = ColumnTachoStateSlot1;
            return imgCol;
        }

        private static Column CreateTachoIDCardSlot1Column()
        {
            var col = new TextColumn(LC.Localizer["StatusMod.ColTachoIDCardSlot1"], 90);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Center;
            col.Name = ColumnTachoIDCardSlot1;
            return col;
        }

        /// <summary>
        /// The rest column is the only one of the four tachograph time columns with ImageOnRight
        /// set to false. All four are 40 wide and each uses its own resource image.
        /// </summary>
        private static Column CreateTachoSlot1RestDayTimeColumn()
        {
            var col = new TachoColumn(LC.Localizer["StatusMod.TachographRest"], 40);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            col.ImageOnRight = false;
            col.Image = Torlafen.ResData.Properties.Resources.tacho3;
            col.Name = ColumnTachoSlot1RestDayTime;
            return col;
        }

        private static Column CreateTachoSlot1WorkDayTimeColumn()
        {
            var col = new TachoColumn(LC.Localizer["StatusMod.TachographWork"], 40);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            col.ImageOnRight = true;
            col.Image = Torlafen.ResData.Properties.Resources.tacho2;
            col.Name = ColumnTachoSlot1WorkDayTime;
            return col;
        }

        private static Column CreateTachoSlot1ReadyDayTimeColumn()
        {
            var col = new TachoColumn(LC.Localizer["StatusMod.TachographPOA"], 40);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            col.ImageOnRight = true;
            col.Image = Torlafen.ResData.Properties.Resources.tachoReady;
            col.Name = ColumnTachoSlot1ReadyDayTime;
            return col;
        }

        private static Column CreateTachoSlot1DriveDayTimeColumn()
        {
            var col = new TachoColumn(LC.Localizer["StatusMod.TachographDrive"], 40);
            col.Sortable = true;
            col.Alignment = ColumnAlignment.Right;
            col.ImageOnRight = true;
            col.Image = Torlafen.ResData.Properties.Resources.tacho1;
            col.Name = ColumnTachoSlot1DriveDayTime;
            return col;
        }

        /// <summary>
        /// Created 35 wide, the width AddColumn falls back to when a stored width is above 80.
        /// Whether it shows is decided later by the SendGeofences permission.
        /// </summary>
        private static Column CreateSentGeoColumn()
        {
            ImageColumn imgCol = new ImageColumn(LC.Localizer["StatusMod.ColSentGeo"], 35);
            imgCol.Alignment = ColumnAlignment.Center;
            imgCol.DrawText = false;
            imgCol.Sortable = true;
            imgCol.Name = ColumnSentGeo;
            return imgCol;
        }

        private static Column CreateEtollColumn()
        {
            // Named, but AddColumn has no width or permission rule for this name, so only stored
            // settings affect it.
            ImageColumn imgCol = new ImageColumn(LC.Localizer["StatusMod.ColumnEtoll"], 35);
            imgCol.Alignment = ColumnAlignment.Center;
            imgCol.DrawText = false;
            imgCol.Sortable = true;
            imgCol.Name = ColumnEtoll;
            return imgCol;
        }
        
        private static Column CreateNetworkTypeColumn()
        {
            // A TextColumn, unlike the image-based SentGeo and Etoll columns beside it, and
            // bounded the same way as SentGeo by AddColumn.
            TextColumn networkTypeColumn = new TextColumn(LC.Localizer["StatusMod.ColumnNetworkType"], 35);
            networkTypeColumn.Alignment = ColumnAlignment.Center;
            networkTypeColumn.Sortable = true;
            networkTypeColumn.Name = ColumnNetworkType;
            return networkTypeColumn;
        }
    }
}
