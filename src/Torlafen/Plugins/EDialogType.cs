namespace Torlafen.Plugins
{
    /// <summary>
    /// How the main form opens a module form (MainForm.RunFromFormInfo): docked in the dock panel
    /// (the names the modules give their DockContent windows), as a modal dialog or as a child
    /// window (the names of their plain non-modal Forms).
    /// </summary>
    public enum EDialogType
    {
        Single = 0,
        None = Single,
        DESTINATION_EMBEDDED = Single,
        dtConfig = Single,
        ModuleForm = Single,
        NoDialog = Single,
        Regular = Single,
        Docked = Single,
        PermanentControl = Single,
        NotDialog = Single,
        CRUD = Single,
        DlgAcceptReject = Single,
        NonModal = Single,
        NoModal = Single,
        Modal = 1,
        Submit = Modal,
        Report = Modal,
        Child = 2,
        Multiple = Child,
        Window = Child,
    }
}
