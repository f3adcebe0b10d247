using System;
using System.Collections.Generic;
using System.Drawing;

namespace Torlafen.CommonComp.TreeControls
{
    /// <summary>The objects (or groups) a grouped tree shows, with their icons and change events.</summary>
    public interface ITreeObjectsCollection
    {
        Image ActiveObjectIcon { get; }

        Image ArchivedObjectIcon { get; }

        IEnumerable<ITreeObject> Objects { get; }

        event EventHandler<TreeObjectCollectionEventArgs> ObjectAdded;

        event EventHandler<TreeObjectCollectionEventArgs> ObjectUpdated;

        event EventHandler<TreeObjectCollectionEventArgs> ObjectRemoved;
    }
}
