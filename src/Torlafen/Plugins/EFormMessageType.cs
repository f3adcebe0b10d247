using System;
using System.Windows.Forms;

namespace Torlafen.Plugins
{
  /// <summary>
  /// Enumerator of type action from engine.
  /// </summary>
  public enum EFormMessageType
  {
    /// <summary>
    /// Type of message is unknown.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// Set content is message from engine to plugin to set IContextContainer as content for plugin.
    /// </summary>
    SetContent,
    /// <summary>
    /// ContentNotify message is from engine to plugin to inform about other instance of plugin.
    /// </summary>
    ContentNotify,
    /// <summary>
    /// RefreshContent message is to request refreshing of content, for example if was changed setting of content or some data.
    /// </summary>
    RefreshContent,

    // Messages the modules send to each other and to the main form.
    ActivateForm = 4,
    AddChildForm = 5,
    AddForm = 6,
    AsyncGenericPlugin = 7,
    BubbleMessage = 8,
    CallMethodID = 9,
    CloseFormAndInvoke = 10,
    Command = 11,
    CommandStart = 12,
    Config = 13,
    ConfigurationChanged = 14,
    ContextMessage = OpenForm, // a report row's context-menu item (ReportContent.OpenReport) sends Open
    CreateForm = 16,
    DataChange = 17,
    DataMessage = 18,
    DoFormParams = 19,
    DrawAttention = 20,
    EFormMessageEvent = 21,
    ExecForm = 22,
    ExecuteForm = 23,
    FMG_Command = 24,
    FORM_ACTION = 25,
    FormMapLayers = 26,
    FormOpen = 27,
    FormSelectionChange = 28,
    FormShow = 29,
    Generic = 30,
    Goto = 31,
    ID = 32,
    LoadNewForm = 33,
    MODIFICATION = 34,
    MajorContentNotify = 35,
    ModalWindow = 36,
    ModifyOrAdd = 37,
    MsgToNewWindow = FMG_Command, // the vehicle card's items (FCardCars.Navigation) send FMG_Command
    NewForm = 39,
    NewFormA = 40,
    News_UpdateData = 41,
    OpenForm = 42,
    Open = OpenForm,
    OPEN_FORM = OpenForm,
    eOpenForm = OpenForm,
    OpParams = 43,
    OpenFormById = 44,
    Processing = 45,
    ProgramMessage = 46,
    RefreshData = 47,
    ReqQuiet = 48,
    Request = 49,
    RunForm = 50,
    Select = 51,
    SelectRecordOnForm = 52,
    Selected = 53,
    Send = 54,
    SendToMap = 55,
    SetParams = 56,
    ShowCardFileKey = 57,
    ShowForm = 58,
    ShowMessage = 59,
    ShowObject = FMG_Command,
    StartForm = 61,
    StartForm1 = 62,
    SynchrOldObjectReuse = 63,
    TransferId = 64,
    TransmitIdent = 65,
    UserDefinedMsg1 = 66,
    UserMessage = 67,
    WindowLowering = 68,
  }

}
