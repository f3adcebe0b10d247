/*
 * Shows a user's permissions as a two-level checkbox tree and turns the ticks back into an update
 * request. RefreshPermissions rebuilds the tree from the groups read from the API and tags each
 * permission node with its record. GetPermissionsFromUI later compares each tick with the
 * IsGranted value on that tag, so it needs a tree filled by RefreshPermissions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BradeZaWebApi.Application.Shared.UserPermissions;
using BradeZaWebApi.Presentation.Http.UserPermissions;

namespace Torlafen.CardFiles.Users
{
    /// <summary>
    /// The user's additional permissions from the web API as a tree: a group, under it its
    /// permissions, ticked when granted. In the edit style the ticks can be changed;
    /// GetPermissionsFromUI gives the permissions ticked and unticked since they were read.
    /// </summary>
    public class TabPermissionsFromAPI : UserControl
    {
        private readonly TreeView Tree = new TreeView();
        private bool mIsEditStyle;

        public TabPermissionsFromAPI()
        {
            Tree.Dock = DockStyle.Fill;
            Tree.CheckBoxes = true;
            // Cancels every tick change outside the edit style. On group nodes, which carry no
            // Tag, it cancels them always.
            Tree.BeforeCheck += (s, e) => e.Cancel = !mIsEditStyle || e.Node.Tag == null;
            Controls.Add(Tree);
        }

        public bool IsEditStyle
        {
            get { return mIsEditStyle; }
            set { mIsEditStyle = value; }
        }

        public void RefreshPermissions(IList<AvailablePermissionsGroupDto> groups)
        {
            Tree.BeginUpdate();
            Tree.Nodes.Clear();
            // A null group list, or a null permission list, gives an empty tree or an empty group
            // rather than an error.
            foreach (AvailablePermissionsGroupDto group in groups ?? new List<AvailablePermissionsGroupDto>())
            {
                TreeNode g = Tree.Nodes.Add(group.Description);
                foreach (AvailablePermissionDto p in group.Permissions ?? new List<AvailablePermissionDto>())
                {
                    // Falls back to the permission's name when it has no description.
                    TreeNode n = g.Nodes.Add(string.IsNullOrEmpty(p.Description) ? p.Name : p.Description);
                    n.Tag = p;
                    n.Checked = p.IsGranted;
                }
            }
            Tree.ExpandAll();
            Tree.EndUpdate();
        }

        public UpdateUserPermissionsRequest GetPermissionsFromUI(int idDbUser)
        {
            UpdateUserPermissionsRequest request = new UpdateUserPermissionsRequest { IdDbUser = idDbUser,
                PermissionsToAdd = new List<UserPermissionDto>(), PermissionsToRemove = new List<UserPermissionDto>() };
            // Visits only second-level nodes, so every node here is a permission whose Tag holds
            // its record.
            foreach (TreeNode n in Tree.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()))
            {
                AvailablePermissionDto p = (AvailablePermissionDto)n.Tag;
                // A tick that differs from the granted state read at refresh goes to the add or
                // remove list. Unchanged nodes go to neither, so with no edits both lists are
                // empty.
                if (n.Checked && !p.IsGranted)
                    request.PermissionsToAdd.Add(new UserPermissionDto { Id = p.Id, Name = p.Name });
                else if (!n.Checked && p.IsGranted)
                    request.PermissionsToRemove.Add(new UserPermissionDto { Id = p.Id, Name = p.Name });
            }
            return request;
        }
    }
}
