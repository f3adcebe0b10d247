/*
 * Event data types for tree objects: TreeObjectEventArgs carries an object and whether it is a
 * group, TreeObjectCheckedEventArgs adds its checked flag, and TreeObjectCollectionEventArgs
 * carries only an integer id.
 */
using System;

namespace Torlafen.CommonComp.TreeControls
{
    public class TreeObjectCheckedEventArgs : TreeObjectEventArgs
    {
        public bool Checked { get; private set; }

        public TreeObjectCheckedEventArgs(ITreeObject treeObject, bool checkState, bool isGroup)
            : base(treeObject, isGroup) 
        {
            Checked = checkState;
        }
    }

    public class TreeObjectCollectionEventArgs : EventArgs
    {
        public int Id { get; private set; }

        public TreeObjectCollectionEventArgs(int id) { Id = id; }
    }

    public class TreeObjectEventArgs : EventArgs
    {
        public ITreeObject TreeObject { get; private set; }
        public bool IsGroup { get; private set; }

        public TreeObjectEventArgs(ITreeObject treeObject, bool isGroup)
        {
            TreeObject = treeObject;
            IsGroup = isGroup;
        }
    }
}
