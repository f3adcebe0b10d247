/*
 * Event data that carries a single tree object, exposed as OrganizationUnit and set once in the
 * constructor.
 */
using System;

namespace Torlafen.CommonComp.TreeControls
{
    public class OrganizationUnitTreeObjectEventArgs : EventArgs
    {
        public ITreeObject OrganizationUnit { get; private set; }

        public OrganizationUnitTreeObjectEventArgs(ITreeObject organizationUnit)
        {
            OrganizationUnit = organizationUnit;
        }
    }
}
