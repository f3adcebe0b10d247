/*
 * Shows a dialog that edits a caller's IList in place: a list box mirrors the collection, the
 * property grid edits whichever item is selected, the Add button offers one sub-button per
 * configured item type and Remove takes out the selected item. Assigning Collection takes a
 * snapshot of its members and refills the list, and Cancel rebuilds the collection from that
 * snapshot, destroying objects added since. ItemTypes must be set before Add can create anything,
 * because each sub-button's Tag indexes that array. Four events report creation, destruction,
 * addition and removal, and bool and DateTime properties are shown through configurable texts and
 * a format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CommonComp
{   
    /// <summary>
    /// Implements ILocalizable through Localize, which the constructor calls once the controls
    /// exist.
    /// </summary>
    public class AdvCollectionEditor : Form, ILocalizable
    {
        /// <summary>
        /// Signature shared by the four events below; instance is the collection item concerned.
        /// </summary>
        public delegate void InstanceEventHandler(object sender, object instance);        
        /// <summary>
        /// Raised from CreateInstance right after a new item is built and before it enters the list
        /// or the collection, so handlers can set initial values.
        /// </summary>
        public event InstanceEventHandler InstanceCreated;
        /// <summary>
        /// Raised from DestroyInstance before the item is disposed; during Cancel this happens only
        /// for items absent from the snapshot.
        /// </summary>
        public event InstanceEventHandler DestroyingInstance;
        /// <summary>
        /// Raised after Remove takes an item out, and during Cancel for each destroyed item.
        /// </summary>
        public event InstanceEventHandler ItemRemoved;
        /// <summary>
        /// Raised after Add stores a new item, and during Cancel once for every snapshot item
        /// copied back, including items that never left.
        /// </summary>
        public event InstanceEventHandler ItemAdded;
        
        /// <summary>
        /// Texts shown in the grid for true and false values; when parsing, only an exact match of
        /// the true text becomes true.
        /// </summary>
        private string mTextTrue = "Wł.";
        private string mTextFalse = "Wył.";
        /// <summary>
        /// Custom format for displaying DateTime properties; with the default a value shows only
        /// its time of day, e.g. 14:05:09.
        /// </summary>
        private string mDateTimeFormat = "HH:mm:ss";

        #region Fields
        /// <summary>
        /// The caller's list, edited directly, so every add or remove is visible to the owner at
        /// once.
        /// </summary>
        IList mCollection = null;
        /// <summary>
        /// Snapshot of the collection's members used by Cancel. It holds the same object
        /// references, so Cancel restores which items are present but not property values changed
        /// in the grid.
        /// </summary>
        ArrayList mBackupList = null;
        /// <summary>
        /// Types offered by Add; each sub-button's Tag is its position in this array.
        /// </summary>
        Type[] mItemTypes = null;
        bool mReadOnly = false;
        #endregion // Fields

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private OkCancelLogo okCancelLogo1;
        private BevelLine BLineItems;
        private BevelLine BLineProperty;
        private AdvPropertyGrid APropertyGrid;
        private ListBox LBoxItems;
        private ButtonX BtnAdd;
        private ButtonX BtnRemove;
        #endregion // Controls

        #region Constructors
        public AdvCollectionEditor()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it writes texts into the created controls.
            Localize();
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Wejściowa kolekcja, której elementy chcemy edytować
        /// </summary>
        public IList Collection
        {
            get
            {
                return (this.mCollection);
            }
            set
            {
                // value must not be null, since the ArrayList constructor throws on null;
                // RefreshContent then reloads the list and selects its first item.
                this.mCollection = value;
                this.mBackupList = new ArrayList(value);
                RefreshContent();
            }
        }
        /// <summary>
        /// Typy obiektów, które mogą znaleźć się w tabeli.
        /// Typy te są wykorzystywane do wyświetlenia tekstów na przyciskach 'Add'.
        /// </summary>
        public Type[] ItemTypes
        {
            get
            {
                return this.mItemTypes;
            }
            set
            {
                this.mItemTypes = value;
                // A null or empty array makes RefreshAvailableTypes throw ArgumentNullException.
                RefreshAvailableTypes(mItemTypes);
            }
        }

        public string TextTrue
        {
            get
            {
                return this.mTextTrue;
            }
            set
            {
                this.mTextTrue = value;
            }
        }

        public string TextFalse
        {
            get
            {
                return this.mTextFalse;
            }
            set
            {
                this.mTextFalse = value;
            }
        }
        
        public string DateTimeFormat
        {
            get
            {
                return this.mDateTimeFormat;
            }
            set
            {
                this.mDateTimeFormat = value;
            }
        }

        /// <summary>
        /// Flaga do trybu tylko do odczytu. Domyślnie wyłączona.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return this.mReadOnly;
            }
            set
            {
                // Disables Add, Remove and the grid together. Remove's state is recomputed with
                // this flag after every change, so it stays off; Add's state is set only here.
                this.mReadOnly = value;
                this.BtnAdd.Enabled = !this.mReadOnly;
                this.BtnRemove.Enabled = !this.mReadOnly;
                this.APropertyGrid.Enabled = !this.mReadOnly;
            }
        }

        #endregion // Properties
        #region Methods

        public void Localize()
        {
            // Without a localizer the designer's default texts remain.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["AlarmMod.FAdvCollEditTitle"];
                this.BLineItems.Text = LC.Localizer["AlarmMod.FAdvBLineItems"];
                this.BLineProperty.Text = LC.Localizer["AlarmMod.FAdvBLineProperty"];
                this.BtnRemove.Text = LC.Localizer["AlarmMod.FAdvBtnRemove"];
                this.BtnAdd.Text = LC.Localizer["AlarmMod.FAdvBtnAdd"];
            }
        }

        #region Virtuals
        /// <summary>
        /// Odświeża zawartość tabelek i stan przycisków.
        /// </summary>
        protected virtual void RefreshContent()
        {
            
            // BeginUpdate and EndUpdate suppress repainting while the list is rebuilt.
            this.LBoxItems.BeginUpdate();
            this.LBoxItems.Items.Clear();
            // A null collection leaves the list empty and Remove disabled.
            if (this.mCollection != null)
            {
                foreach (object item in this.mCollection)
                {
                    LBoxItems.Items.Add(item);
                }
            }
            if (this.LBoxItems.Items.Count > 0)
            {
                // Selecting the first item raises SelectedIndexChanged, which puts that item into
                // the property grid.
                this.LBoxItems.SelectedIndex = 0;
            }
            this.LBoxItems.EndUpdate();
            // Remove is usable only with a selection and outside read-only mode; the same rule is
            // reapplied after each add, remove and selection change.
            BtnRemove.Enabled = ((LBoxItems.SelectedItem != null) && !mReadOnly);
        }
        /// <summary>
        /// Odświeża zawartość przycisków 'Add' - w wyniku działania metody lista przycisków zostanie ustawiona
        /// na podstawie wejściowej tablicy typów.
        /// W wyniku działania metody na przycisku AddButton znajdzie się lista podrzędnych przycisków - przycisk
        /// na każdy element "types".
        /// </summary>
        /// <param name="types">Tablica typów obiektów, które mogą znaleźć się na liście</param>
        protected virtual void RefreshAvailableTypes(Type[] types)
        {
            // Both null and an empty array are rejected with ArgumentNullException.
            if ((types == null)||(types.Length == 0))
            {
                throw(new ArgumentNullException());
            }            
            this.BtnAdd.SubItems.Clear();
            for (int i = 0; i < types.Length; i++)
            {
                // A throwaway instance of each type is built only to get the button caption from
                // its ToString; true allows a non-public parameterless constructor. It bypasses
                // CreateInstance, so InstanceCreated is not raised for it.
                object obj = Activator.CreateInstance(types[i], true);
                // The sub-button's name is the type's short name and its text is the instance's
                // ToString.
                ButtonItem bi = new ButtonItem(types[i].Name, obj.ToString());
                bi.Click += new EventHandler(this.NewItem_Click);                
                // The Tag is the index into the array, which NewItem_Click uses to look the type
                // up in mItemTypes.
                bi.Tag = i;
                this.BtnAdd.SubItems.Add(bi);              
                obj = null;                            
            }            
        }
        /// <summary>
        /// Na podstawie typu indeksatora "Item" określa typ obiektów
        /// z przekazanej kolekcji.
        /// </summary>
        protected virtual Type GetItemType(IList coll)
        {
            // Finds the public indexer named Item taking one int and returns its type; a List<Foo>
            // yields Foo, an ArrayList yields object.
            return (coll.GetType().GetProperty("Item", new System.Type[] { typeof(System.Int32) }).PropertyType);
        }
        /// <summary>
        /// Tworzy instancję wskazanego typu, wywołuje metodę OnInstanceCreated i zwraca
        /// uzyskany obiekt. Ta sama metoda powinna być używana do tworzenia wszystkich
        /// obiektów (jest w niej miejsce na wywołanie dodatkowych metod inicjujących wartości
        /// obiektu).
        /// </summary>
        /// <param name="itemType">Typ tworzonego obiektu</param>
        /// <returns>Obiekt</returns>
        protected virtual object CreateInstance(Type itemType)
        {
            // Every item created through Add passes here, so InstanceCreated fires before it is
            // shown or stored.
            object obj = Activator.CreateInstance(itemType, true);
            this.OnInstanceCreated(obj);
            return (obj);
        }
        /// <summary>
        /// Niszczenie obiektu.
        /// </summary>
        protected virtual void DestroyInstance(object instance)
        {
            // Handlers receive the object before Dispose runs, while it is still usable.
            this.OnDestroyingInstance(instance);
            if (instance is IDisposable)
            {
                ((IDisposable)instance).Dispose();
            }
            instance = null;            
        }

        /// <summary>
        /// Uruchomienie zdarzenia DestroyingInstance.
        /// </summary>
        protected virtual void OnDestroyingInstance(object instance)
        {
            // Checks for subscribers first, since invoking a null event delegate would throw.
            if (this.DestroyingInstance != null)
            {
                this.DestroyingInstance(this, instance);
            }
        }
        /// <summary>
        /// Uruchomienie zdarzenia InstanceCreated.
        /// </summary>
        protected virtual void OnInstanceCreated(object instance)
        {
            if (this.InstanceCreated != null)
            {
                this.InstanceCreated(this, instance);
            }
        }
        /// <summary>
        /// Uruchomienie zdarzenia ItemRemoved.
        /// </summary>
        protected virtual void OnItemRemoved(Object item)
        {
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved(this, item);
            }
        }
        /// <summary>
        /// Uruchomienie zdarzenia ItemAdded.
        /// </summary>
        protected virtual void OnItemAdded(Object Item)
        {
            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, Item);
            }
        }
        #endregion
        /// <summary>
        /// Przywraca zawartość listy source do tablicy dest. Usuwa z tablicy obiekty, które
        /// nie są obecne na liście źródłowej.
        /// </summary>
        private void UndoChanges(IList source, IList dest)
        {
            // For each item in dest that source lacks, judged by Contains and so by Equals, raises
            // DestroyingInstance, disposes it and raises ItemRemoved. Example: snapshot [A, B] and
            // collection [A, C] give C destroyed and removed, then the collection cleared and A
            // and B added back with two ItemAdded events.
            foreach (object item in dest)
            {
                if (!source.Contains(item))
                {
                    this.DestroyInstance(item);
                    this.OnItemRemoved(item);
                }
            }
            // Clear raises no events; the copy that follows restores the snapshot's order.
            dest.Clear();
            CopyItems(source, dest);
        }
        /// <summary>
        /// Kopiuje elementy z tablicy source do tablicy dest. Wywołuje przy tym zdarzenie
        /// ItemAdded.
        /// </summary>
        private void CopyItems(IList source, IList dest)
        {
            foreach (object item in source)
            {
                // Raises ItemAdded after each single addition, in source order.
                dest.Add(item);
                this.OnItemAdded(item);
            }
        }

        #region Virtuals
        /// <summary>
        /// <see cref="DevComponents.DotNetBar.AdvPropertyGrid" />
        /// </summary>
        protected virtual void OnConvertFromStringToPropertyValue(object sender, ConvertValueEventArgs e)
        {
            // Typed text is parsed with Convert.ToDateTime using the current culture; a parse
            // failure marks the value as not converted instead of throwing.
            if (e.PropertyDescriptor.PropertyType == typeof(DateTime))
            {
                try
                {
                    e.TypedValue = Convert.ToDateTime(e.StringValue);
                    e.IsConverted = true;
                }
                catch (Exception)
                {
                    e.IsConverted = false;
                }
            }
            if (e.PropertyDescriptor.PropertyType == typeof(bool))
            {
                // Only an exact, case-sensitive match of the true text gives true; any other text,
                // including a typo, gives false, so bool input always counts as converted.
                if (e.StringValue == this.mTextTrue)
                {
                    e.TypedValue = true;
                }
                else
                {
                    e.TypedValue = false;
                }
                e.IsConverted = true;
            }            
        }
        /// <summary>
        /// <see cref="DevComponents.DotNetBar.AdvPropertyGrid" />
        /// </summary>
        protected virtual void OnConvertPropertyValueToString(object sender, ConvertValueEventArgs e)
        {
            if (e.PropertyDescriptor.PropertyType == typeof(DateTime))
            {
                // Formatted with DateTimeFormat; with the default only hours, minutes and seconds
                // appear.
                e.StringValue = ((DateTime)e.TypedValue).ToString(this.mDateTimeFormat);
                e.IsConverted = true;
            }
            if (e.PropertyDescriptor.PropertyType == typeof(bool))
            {
                // Shows TextTrue or TextFalse instead of the framework's True and False.
                if ((bool)e.TypedValue == true)
                {
                    e.StringValue = this.mTextTrue;
                }
                else
                {
                    e.StringValue = this.mTextFalse;
                }
                e.IsConverted = true;
            }
        }
        /// <summary>
        /// <see cref="DevComponents.DotNetBar.AdvPropertyGrid" />
        /// </summary>
        protected virtual void OnProvidePropertyValueList(object sender, PropertyValueListEventArgs e)
        {
        }
        /// <summary>
        /// <see cref="DevComponents.DotNetBar.AdvPropertyGrid" />
        /// </summary>
        protected virtual void OnPrepareErrorSuperTooltip(object sender, PropertyErrorTooltipEventArgs e)
        {
        }
        #endregion
        #endregion // Methods
        #region Events
        private void APropertyGrid_PropertyValueChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to a change of Name. Removing and reinserting the selected item at the
            // same index makes the list show its new text, and reselecting it puts it back into
            // the grid.
            if (e.PropertyName == "Name")
            {                
                this.LBoxItems.BeginUpdate();
                object oldValue = this.LBoxItems.SelectedItem;
                int oldItem = LBoxItems.SelectedIndex;
                this.LBoxItems.Items.Remove(oldValue);
                this.LBoxItems.Items.Insert(oldItem, oldValue);
                this.LBoxItems.SelectedIndex = oldItem;
                this.LBoxItems.Refresh();
                this.LBoxItems.EndUpdate();
            }
        }
        private void NewItem_Click(object sender, EventArgs e)
        {
            ButtonItem index = sender as ButtonItem;
            // Ignores senders that are not tagged sub-buttons and does nothing until a Collection
            // is assigned.
            if ((index == null)||(index.Tag == null)||(this.mCollection == null))
            {
                return;
            }
            this.LBoxItems.BeginUpdate();

                // The Tag indexes mItemTypes, so the array must be the one the sub-buttons were
                // built from.
                object newObject = this.CreateInstance(this.mItemTypes[(int)index.Tag]);            
                int CurrentNewItem = this.LBoxItems.Items.Add(newObject);
                // Selecting the new item shows it in the grid before it is stored in the
                // collection.
                this.LBoxItems.SelectedIndex = CurrentNewItem;
                this.mCollection.Add(newObject);
                OnItemAdded(newObject);
            
            this.LBoxItems.EndUpdate();
            BtnRemove.Enabled = ((LBoxItems.SelectedItem != null) && !mReadOnly);
        }
        private void BtnRemove_Click(object sender, EventArgs e)
        {            
            // The object leaves the list and the collection but is not destroyed, so Cancel can
            // put an original item back from the snapshot.
            object obj = LBoxItems.SelectedItem;
            if (obj == null)
            {
                return;
            }            
            this.LBoxItems.BeginUpdate();
            LBoxItems.Items.Remove(obj);
            mCollection.Remove(obj);
            OnItemRemoved(obj);            
            this.LBoxItems.EndUpdate();
            BtnRemove.Enabled = ((LBoxItems.SelectedItem != null) && !mReadOnly);
        }
        private void LBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips reassignment when the grid already shows this item.
            if (APropertyGrid.SelectedObject != LBoxItems.SelectedItem)
            {
                APropertyGrid.SelectedObject = LBoxItems.SelectedItem;
            }                        
            BtnRemove.Enabled = ((LBoxItems.SelectedItem != null) && !mReadOnly);
        }
        /// <summary>
        /// Implementacja przycisku 'Cancel'. Przywraca zawartość początkową kolekcji.
        /// </summary>
        private void okCancelLogo1_ClickCancel(object sender, EventArgs e)
        {            
            // Edits go straight into the collection, so cancelling has to roll membership back to
            // the snapshot.
            this.UndoChanges(this.mBackupList, this.mCollection);
        }
        private void AdvCollectionEditor_Load(object sender, EventArgs e)
        {
            // Lets the help panel's colours follow the style manager like the buttons.
            APropertyGrid.HelpPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
        }
        #endregion // Events   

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
        /// Builds the list on the left, the property grid on the right, Add and Remove under the
        /// list and OK/Cancel docked at the bottom. The grid's conversion and change events and the
        /// list's selection event are wired here; BtnAdd gets no Click handler, since its
        /// sub-buttons carry NewItem_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new OkCancelLogo();
            this.BLineItems = new BevelLine();
            this.BLineProperty = new BevelLine();
            this.APropertyGrid = new AdvPropertyGrid();
            this.LBoxItems = new ListBox();
            this.BtnAdd = new ButtonX();
            this.BtnRemove = new ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.APropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = DockStyle.Bottom;
            this.okCancelLogo1.Location = new Point(0, 341);
            this.okCancelLogo1.MinimumSize = new Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new Size(590, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickCancel += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickCancel);
            // 
            // BLineItems
            // 
            this.BLineItems.Angle = 90;
            this.BLineItems.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BLineItems.ForeColor = Color.DarkBlue;
            this.BLineItems.Location = new Point(12, 2);
            this.BLineItems.Name = "BLineItems";
            this.BLineItems.Size = new Size(193, 19);
            this.BLineItems.TabIndex = 1;
            this.BLineItems.Text = "bevelLine1";
            // 
            // BLineProperty
            // 
            this.BLineProperty.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.BLineProperty.Angle = 90;
            this.BLineProperty.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.BLineProperty.ForeColor = Color.DarkBlue;
            this.BLineProperty.Location = new Point(221, 2);
            this.BLineProperty.Name = "BLineProperty";
            this.BLineProperty.Size = new Size(357, 19);
            this.BLineProperty.TabIndex = 2;
            this.BLineProperty.Text = "bevelLine2";
            // 
            // APropertyGrid
            // 
            this.APropertyGrid.GridLinesColor = Color.LightGray;
            this.APropertyGrid.HelpType = ePropertyGridHelpType.Panel;
            this.APropertyGrid.Location = new Point(221, 23);
            this.APropertyGrid.Name = "APropertyGrid";
            this.APropertyGrid.Size = new Size(356, 309);
            this.APropertyGrid.TabIndex = 3;
            this.APropertyGrid.Text = "advPropertyGrid1";
            this.APropertyGrid.ToolbarVisible = false;
            this.APropertyGrid.PropertyValueChanged += new PropertyChangedEventHandler(this.APropertyGrid_PropertyValueChanged);
            this.APropertyGrid.ConvertPropertyValueToString += new ConvertValueEventHandler(this.OnConvertPropertyValueToString);
            this.APropertyGrid.PrepareErrorSuperTooltip += new PropertyErrorTooltipEventHandler(this.OnPrepareErrorSuperTooltip);
            this.APropertyGrid.ConvertFromStringToPropertyValue += new ConvertValueEventHandler(this.OnConvertFromStringToPropertyValue);
            this.APropertyGrid.ProvidePropertyValueList += new PropertyValueListEventHandler(this.OnProvidePropertyValueList);
            // 
            // LBoxItems
            // 
            this.LBoxItems.FormattingEnabled = true;
            this.LBoxItems.Location = new Point(12, 23);
            this.LBoxItems.Name = "LBoxItems";
            this.LBoxItems.Size = new Size(193, 277);
            this.LBoxItems.TabIndex = 4;
            this.LBoxItems.SelectedIndexChanged += new EventHandler(this.LBoxItems_SelectedIndexChanged);
            // 
            // BtnAdd
            // 
            this.BtnAdd.AccessibleRole = AccessibleRole.PushButton;
            this.BtnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.BtnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            this.BtnAdd.Location = new Point(12, 309);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new Size(75, 23);
            this.BtnAdd.Style = eDotNetBarStyle.StyleManagerControlled;
            this.BtnAdd.TabIndex = 5;
            this.BtnAdd.Text = "Dodaj";
            // 
            // BtnRemove
            // 
            this.BtnRemove.AccessibleRole = AccessibleRole.PushButton;
            this.BtnRemove.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.BtnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.BtnRemove.Location = new Point(130, 309);
            this.BtnRemove.Name = "BtnRemove";
            this.BtnRemove.Size = new Size(75, 23);
            this.BtnRemove.Style = eDotNetBarStyle.StyleManagerControlled;
            this.BtnRemove.TabIndex = 6;
            this.BtnRemove.Text = "Usuń";
            this.BtnRemove.Click += new EventHandler(this.BtnRemove_Click);
            // 
            // AdvCollectionEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(590, 389);
            this.Controls.Add(this.BtnRemove);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.LBoxItems);
            this.Controls.Add(this.APropertyGrid);
            this.Controls.Add(this.BLineProperty);
            this.Controls.Add(this.BLineItems);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvCollectionEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edytor kolekcji";
            this.Load += new EventHandler(this.AdvCollectionEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.APropertyGrid)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
