using System.Drawing;
using Torlafen.Kernel;
using WebApiLibrary.Permissions;

namespace Torlafen.Plugins
{
    /// <summary>
    /// Describes one form of a module: the module and object ids, the unique name, the menu it is
    /// listed in (FormType), the grant object type tested against the user's grants, texts, how the
    /// main form opens it and the BradeZa client / user permissions it needs.
    /// Modules build it with 10 arguments (no permissions), 11 (client permission) or 12 (client
    /// and user permission).
    /// </summary>
    public class FormInfo
    {
        private readonly ClientPermission? mClientPermission;
        private readonly UserPermission? mUserPermission;

        public FormInfo(ushort idModule, ushort idForm, string uniqName, EFormType formType, EGrantObjType objectType,
            string title, string description, string menuItemName, EDialogType dialogType, Image image)
            : this(idModule, idForm, uniqName, formType, objectType, title, description, menuItemName, dialogType, image, null, null)
        {
        }

        public FormInfo(ushort idModule, ushort idForm, string uniqName, EFormType formType, EGrantObjType objectType,
            string title, string description, string menuItemName, EDialogType dialogType, Image image,
            ClientPermission clientPermission)
            : this(idModule, idForm, uniqName, formType, objectType, title, description, menuItemName, dialogType, image, clientPermission, null)
        {
        }

        public FormInfo(ushort idModule, ushort idForm, string uniqName, EFormType formType, EGrantObjType objectType,
            string title, string description, string menuItemName, EDialogType dialogType, Image image,
            ClientPermission? clientPermission, UserPermission? userPermission)
        {
            IdModule = (ERegisteredModules)idModule;
            IdForm = FormMessageArgs.GetId(idModule, idForm);
            IdObject = idForm;
            UniqName = uniqName;
            FormType = formType;
            ObjectType = objectType;
            Title = title;
            Description = description;
            MenuItemName = menuItemName;
            DialogType = dialogType;
            Image = image;
            mClientPermission = clientPermission;
            mUserPermission = userPermission;
        }

        /// <summary>Module the form belongs to (its key in AGS.Glob.ModuleList).</summary>
        public ERegisteredModules IdModule { get; private set; }

        /// <summary>Target id of the form in messages (FormMessageArgs.GetId of its module and form id), as MainForm.fcomm_OnFormMessage finds it.</summary>
        public uint IdForm { get; private set; }

        /// <summary>Id of the form as a grantable object (the user's form rights are keyed by it).</summary>
        public ushort IdObject { get; private set; }

        public string UniqName { get; private set; }

        public EFormType FormType { get; private set; }

        /// <summary>Bit mask tested against the user's grants.</summary>
        public EGrantObjType ObjectType { get; private set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>Menu text; a form with an empty one is not put in menus.</summary>
        public string MenuItemName { get; set; }

        public EDialogType DialogType { get; private set; }

        public Image Image { get; set; }

        /// <summary>Arguments handed to the form when it is opened by a message.</summary>
        public object Params { get; set; }

        /// <summary>Whether the form is open now.</summary>
        public bool IsOpen { get; set; }

        /// <summary>True when the form needs no client permission or the client holds it.</summary>
        public bool ClientHasPermission
        {
            get { return !mClientPermission.HasValue || BradeZaPermissions.Instance.TryIsPermitted(mClientPermission.Value); }
        }

        /// <summary>True when the form needs no user permission or the user holds it.</summary>
        public bool UserHasPermissionToForm
        {
            get { return !mUserPermission.HasValue || BradeZaPermissions.Instance.TryIsPermitted(mUserPermission.Value); }
        }

        public override string ToString()
        {
            return MenuItemName;
        }
    }
}
