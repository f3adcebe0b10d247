/*
 * Event data that carries one tree object, exposed as Worker and set once in the constructor.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.CommonComp.TreeControls
{
    public class WorkerTreeObjectEventArgs : EventArgs
    {
        public ITreeObject Worker { get; private set; }

        public WorkerTreeObjectEventArgs(ITreeObject worker) { Worker = worker; }
    }
}
