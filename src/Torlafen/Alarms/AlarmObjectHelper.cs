/*
 * Shows org units and their vehicles in a tree and keeps a list of alarm relations (allow,
 * inhibit, inhibit downward), each attached to one vehicle or one org unit. Each node's icon is
 * marked with the relation the node ends up with. That relation is the node's own entry if it has
 * one; otherwise it is inherited from the owning or parent org units through AllowToObject and
 * GetParrentAllow. SetObjects and SetRelation change the list and then repaint: ClearSelection
 * first resets every icon, then MarkObjects offsets icons by +4 or +8. Those offsets land in the
 * allow and disable copies that MakeOtherIcons appends to the image list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.CommonComp;
using System.Windows.Forms;
using Torlafen.ResData.Properties;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Drawing;
using FentaTo;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    class AlarmObjectHelper: ObjectTreeViewHelper
    {
        /// <summary>
        /// Entries matched by IdMeasureObject for vehicle nodes or IdOwner for org unit nodes; the
        /// unused id of an entry created here is -1.
        /// </summary>
        List<AlarmObject> mObjects = new List<AlarmObject>();

        public AlarmObjectHelper()
        {
            // The Car image must be in the list before MakeOtherIcons runs, because that method
            // copies images 0 to 3 into marked variants and AddMeasureObject draws vehicles with
            // index 3.
            mImages.Images.Add(Resources.Car);
            MakeOtherIcons();
        }

        /// <summary>
        /// A null list leaves no entries. The entries are copied into the helper's own list, so
        /// adding to or removing from the caller's list later has no effect here.
        /// </summary>
        public void SetObjects(List<AlarmObject> objs)
        {
            mObjects.Clear();
            if (objs != null)
                mObjects.AddRange(objs);

            // Icons must be reset before marking, because MarkObjects adds to the current image
            // index instead of setting it.
            ClearSelection();
            MarkObjects();
        }

        /// <summary>
        /// NoRelation (0xff) stands for "no relation" throughout this class and is also returned when
        /// nothing is selected.
        /// </summary>
        public EAlarmRelation GetCurrentRelation()
        {
            // Resolves the relation the same way the icons are chosen, so a node without its own
            // entry reports what it inherits from its org units.
            TreeObjectItem toi = this.SelectedObject;
            if (toi == null)
            {
                return EAlarmRelation.NoRelation;
            }

            return AllowToObject(toi.Index, toi.Type);
        }
        
        public void SetRelation(EAlarmRelation allow)
        {
            TreeObjectItem toi = this.SelectedObject;
            if (toi == null)
            {
                return;
            }

            AlarmObject obj = null;
            // Only the selected node's own entry is looked for here; inherited relations are never
            // edited, and a new entry is added instead.
            foreach (AlarmObject ao in mObjects)
            {
                if (  ((toi.Type == CardFiles.MeasureObject) && (ao.IdMeasureObject == toi.Index)) ||
                      ((toi.Type == CardFiles.OrgUnit) && (ao.IdOwner == toi.Index))  )
                {
                    obj = ao;
                    break;
                }
            }

            switch(allow)
            {
                case EAlarmRelation.Inhibit_down:
                    {
                        // Downward inhibiting applies only to org units. For a vehicle the call
                        // returns here without changing the list or repainting.
                        if (toi.Type == CardFiles.MeasureObject)
                        {
                            return;
                        }
                     
                        if (obj != null)
                        {
                            obj.Relation = EAlarmRelation.Inhibit_down;
                        }
                        else
                        {
                            AlarmObject ao = new AlarmObject();
                            ao.IdMeasureObject = (toi.Type == CardFiles.MeasureObject) ? toi.Index : -1;
                            ao.IdOwner = (toi.Type == CardFiles.OrgUnit) ? toi.Index : -1;
                            ao.Relation = allow;
                            mObjects.Add(ao);
                        }
                        break;
                    }


                case EAlarmRelation.Allow:
                    {
                        if (obj != null)
                        {
                            obj.Relation = EAlarmRelation.Allow;
                        }
                        else
                        {
                            AlarmObject ao = new AlarmObject();
                            ao.IdMeasureObject = (toi.Type == CardFiles.MeasureObject) ? toi.Index : -1;
                            ao.IdOwner = (toi.Type == CardFiles.OrgUnit) ? toi.Index : -1;
                            ao.Relation = allow;
                            mObjects.Add(ao);
                        }
                        break;
                    }

                case EAlarmRelation.Inhibit:
                    {
                        if (obj != null)
                        {
                            obj.Relation = EAlarmRelation.Inhibit;
                        }
                        else
                        {
                            AlarmObject ao = new AlarmObject();
                            ao.IdMeasureObject = (toi.Type == CardFiles.MeasureObject) ? toi.Index : -1;
                            ao.IdOwner = (toi.Type == CardFiles.OrgUnit) ? toi.Index : -1;
                            ao.Relation = allow;
                            mObjects.Add(ao);
                        }
                        break;
                    }

                // NoRelation removes the node's own entry, so the node falls back to what it inherits
                // from its parents.
                case EAlarmRelation.NoRelation:
                    {
                        if (obj != null)
                        {
                            mObjects.Remove(obj);
                        }
                        break;
                    }
            }

            // Repaints the whole tree, since one change can alter what every node below the
            // selected one inherits.
            ClearSelection(); 
            MarkObjects();
        }

        /// <summary>
        /// Called for an org unit node to append that unit's vehicles, sorted by name. Archived
        /// vehicles appear only when mShowArchived is set, and non-archived ones are skipped when
        /// mOnlyArchived is set. Without the vehicle cache nothing is added.
        /// </summary>
        protected override void AddOtherObjects(TreeNode parent, int idOwner)
        {
            MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, default(CacheRefreshType)) as MeasureObjectsCache;
            if (moc == null)
            { return; }

            IEnumerable<MeasureObjectObj> arrMO = moc.GetVehiclesFromOrganizationUnit(idOwner);
            foreach (MeasureObjectObj mo in arrMO.OrderBy(x => x.Name))
            {
                if (mo.IsArchived && (!mShowArchived))
                { continue; }

                if ((!mo.IsArchived) && mOnlyArchived)
                { continue; }
                AddMeasureObject(mo, parent);
            }
        }

        private void AddMeasureObject(MeasureObjectObj mo, TreeNode parent)
        {
            int imgType = 3;// Car.
            TreeObjectItem toi = new TreeObjectItem(mo, CardFiles.MeasureObject);
            this.AddTreeItem(toi, parent, imgType, mo.IsArchived);
        }

        /// <summary>
        /// Walks every node in pre-order and offsets its icon: +4 for Allow or Inhibit_down, +8 for
        /// Inhibit, and nothing for NoRelation. For example, a car icon 3 becomes 7 when allowed or
        /// 11 when inhibited.
        /// </summary>
        private void MarkObjects()
        {
            if (mObjects.Count == 0)
            { return; }

            if (mTree.Nodes.Count == 0)
            { return; }

            bool indirAllow = false; 
            // Special case: when the only entry is Inhibit_down on an org unit that has no parent,
            // every node gets the +4 icon without resolving relations one by one.
            if(mObjects.Count == 1)
            {
                AlarmObject ao = mObjects[0];
                if(ao.Relation == EAlarmRelation.Inhibit_down)
                {
                    if(ao.IdOwner != -1)
                    {
                        OrgUnitObj ou = (AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache).GetItem(ao.IdOwner);
                        indirAllow = !ou.Parent.HasValue;
                    }
                }
            }

            TreeNode node = mTree.Nodes[0];
            while (node != null)
            {
                TreeObjectItem toi = node.Tag as TreeObjectItem;
                if (indirAllow)
                {
                    node.ImageIndex += 4;
                    node.SelectedImageIndex += 4;
                }
                else
                {
                    EAlarmRelation res = AllowToObject(toi.Index, toi.Type);
                    switch (res)
                    {
                        case EAlarmRelation.Allow:
                        case EAlarmRelation.Inhibit_down:
                            {
                                node.ImageIndex += 4;
                                node.SelectedImageIndex += 4;
                                break;
                            }

                        case EAlarmRelation.Inhibit:
                            {
                                node.ImageIndex += 8;
                                node.SelectedImageIndex += 8;
                                break;
                            }
                    }
                }

                // Goes to the first child if there is one. Otherwise it goes to the next sibling,
                // climbing through parents until one has a next sibling; the walk ends after the
                // last top-level node.
                if (node.Nodes.Count > 0)
                {
                    node = node.Nodes[0];
                }
                else
                {
                    TreeNode tmp = node.NextNode;
                    while (tmp == null)
                    {
                        node = node.Parent;
                        if (node == null)
                        { break; }
                        tmp = node.NextNode;
                    }
                    node = tmp;
                }
            }
        }

        /// <summary>
        /// The node's own entry wins. Only when it has none is the relation resolved through the
        /// owner chain.
        /// </summary>
        private EAlarmRelation AllowToObject(int idObj, CardFiles type)
        {
            AlarmObject ao = null;
            foreach (AlarmObject mo in mObjects)
            {
                if (  ((type == CardFiles.MeasureObject) && (mo.IdMeasureObject == idObj)) ||
                      ((type == CardFiles.OrgUnit) && (mo.IdOwner == idObj))  )
                {
                    ao = mo;
                    break;
                }
            }

            if (ao != null)
            {
                return ao.Relation;
            }

            return GetParrentAllow(idObj, type);
        }

        /// <summary>
        /// Looks one level up: from a vehicle to its owning unit, or from a unit to its parent,
        /// with -1 at the top. It takes that level's entry, or recurses further up when there is
        /// none. The chain ends with NoRelation when a cache or item is missing or the top is
        /// passed.
        /// </summary>
        private EAlarmRelation GetParrentAllow(int idObj, CardFiles type)
        {
            if (type == CardFiles.MeasureObject)
            {
                MeasureObjectsCache moc = AGS.CacheMgr.GetCache(CardFiles.MeasureObject, default(CacheRefreshType)) as MeasureObjectsCache;
                if (moc == null)
                { return EAlarmRelation.NoRelation; }
                MeasureObjectObj mo = moc.TryGetItem(idObj);
                if(mo == null)
                { return EAlarmRelation.NoRelation; }
                idObj = mo.IdOwner;
            }
            else
            {
                OrgUnitCache ouc = AGS.CacheMgr.GetCache(CardFiles.OrgUnit, default(CacheRefreshType)) as OrgUnitCache;
                if (ouc == null)
                { return EAlarmRelation.NoRelation; }

                OrgUnitObj ou = ouc.TryGetItem(idObj);
                if (ou == null)
                { return EAlarmRelation.NoRelation; }

                if (ou.Parent.HasValue)
                {
                   idObj = ou.Parent.Value;
                }
                else
                {
                    idObj = -1;
                }
            }

            EAlarmRelation ret = EAlarmRelation.NoRelation;
            if (idObj != -1)
            {
                foreach (AlarmObject mo in mObjects)
                {
                    if (mo.IdOwner == idObj)
                    {
                        ret = mo.Relation;
                        break;
                    }
                }
              
                if (ret == EAlarmRelation.NoRelation)
                {
                    ret = GetParrentAllow(idObj, CardFiles.OrgUnit);
                }
            }

            // When the caller asks about an org unit, an inherited Allow becomes NoRelation, so
            // Allow reaches only vehicles owned directly by the allowed unit. Example: P has
            // Allow, and its child U has no entry; a vehicle in U gets NoRelation, because the
            // recursive call for U turns P's Allow into NoRelation. Inhibit and Inhibit_down pass
            // down through every level.
            switch (ret)
            {
                case EAlarmRelation.Allow:
                    {
                        if (type == CardFiles.OrgUnit)
                        {
                            ret = EAlarmRelation.NoRelation;
                        }
                        break;
                    }

                case EAlarmRelation.Inhibit:
                    {
                        break;
                    }
                case EAlarmRelation.Inhibit_down:
                    {
                        break;
                    }
                case EAlarmRelation.NoRelation:
                    {
                        break;
                    }
            }

            return ret;
        }

        /// <summary>
        /// Undoes MarkObjects with the same pre-order walk by removing the +8 and then the +4
        /// offset. For example, 11 becomes 3 and 6 becomes 2, while an unmarked 3 stays 3. The
        /// selected image is then reset to match.
        /// </summary>
        private void ClearSelection()
        {
            if (mTree.Nodes.Count == 0)
            { return; }

            TreeNode node = mTree.Nodes[0];
            while (node != null)
            {
                TreeObjectItem toi = node.Tag as TreeObjectItem;

                if (node.ImageIndex > 7)
                {
                    node.ImageIndex -= 8;
                }
                if (node.ImageIndex > 3)
                {
                    node.ImageIndex -= 4;
                }

                node.SelectedImageIndex = node.ImageIndex;

                if (node.Nodes.Count > 0)
                {
                    node = node.Nodes[0];
                }
                else
                {
                    TreeNode tmp = node.NextNode;
                    while (tmp == null)
                    {
                        node = node.Parent;
                        if (node == null)
                        { break; }
                        tmp = node.NextNode;
                    }
                    node = tmp;
                }
            }
        }

        /// <summary>
        /// Appends images in a fixed order: 4 to 7 are copies of 0 to 3 with the OK overlay, and 8
        /// to 11 are copies with the DeleteGrey overlay. This is what makes the +4 and +8 offsets
        /// in MarkObjects point at the right picture. Image 2 is copied without an overlay in both
        /// sets.
        /// </summary>
        private void MakeOtherIcons()
        {
            Rectangle srcRect = new Rectangle(0, 0, 16, 16);
            // The whole 16x16 overlay is scaled into a 12x12 area in the lower-left part of the
            // icon.
            Rectangle rectOver = new Rectangle(0, 4, 12, 12);

            // "Allow" icons
            Bitmap bmp = new Bitmap(mImages.Images[0]);
            Graphics.FromImage(bmp).DrawImage(Resources.OK16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);

            bmp = new Bitmap(mImages.Images[1]);
            Graphics.FromImage(bmp).DrawImage(Resources.OK16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);

            mImages.Images.Add(mImages.Images[2]);

            bmp = new Bitmap(mImages.Images[3]);
            Graphics.FromImage(bmp).DrawImage(Resources.OK16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);

            // "Disable" icons
            bmp = new Bitmap(mImages.Images[0]);
            Graphics.FromImage(bmp).DrawImage(Resources.DeleteGrey16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);

            bmp = new Bitmap(mImages.Images[1]);
            Graphics.FromImage(bmp).DrawImage(Resources.DeleteGrey16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);

            mImages.Images.Add(mImages.Images[2]);

            bmp = new Bitmap(mImages.Images[3]);
            Graphics.FromImage(bmp).DrawImage(Resources.DeleteGrey16, rectOver, srcRect, GraphicsUnit.Pixel);
            mImages.Images.Add(bmp);
        }

        /// <summary>
        /// Returns the helper's own list, not a copy, so callers see and can change the current
        /// entries.
        /// </summary>
        public List<AlarmObject> Objects
        {
            get { return mObjects; }
        }
    }
}
