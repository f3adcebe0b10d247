namespace Torlafen.Plugins
{
    /// <summary>
    /// Delegat pro obsluhu udalosti.
    /// </summary>
    public delegate void ContentNotifyHandler(System.Windows.Forms.Form sender, ContentNotifyArgs args);

    /// <summary>
    /// Enumerator obsahujici typy informaci, ktere mohou byt odeslany/prijmuty prostrednictvim <b> ContentNotifyArgs </b>
    /// doplnek-(RefreshContent)-comunication api.
    /// </summary>
    public enum EContentNotifyType
    {
        /// <summary>
        /// Neznamy notify.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Udalost vyvolavana na modulu pred nacitanim.
        /// </summary>
        StartLoad,
        /// <summary>
        /// Udalost vyvolavana na modulu po nacitani.
        /// </summary>
        StopLoad,        
        /// <summary>
        /// Udalost vyvolavana na modulu, pokud je prerusena operace.
        /// </summary>
        BreakLoad,        
        /// <summary>
        /// Udalost vyvolavana na modulu, pokud je obnoven.
        /// </summary>
        Refresh,
        /// <summary>
        /// Udalost vyvolavana nad modulem, pokud je smazan.
        /// </summary>
        Clear,        
        /// <summary>
        /// Udalost vyvolavana na modulu po nacteni prislusneho kusu dat.
        /// </summary>
        Step,
        /// <summary>
        /// Udalost vyvolavana na modulu po nacteni prislusneho kusu dat.
        /// </summary>
        Info,        
        /// <summary>
        /// Pri aktivaci hlavni instance formulare.
        /// </summary>
        FormActivate,
        /// <summary>
        /// Pri deaktivaci hlavni instance formulare.
        /// </summary>
        FormDeactivate,
        /// <summary>
        /// Pri zavreni hlavni instance formulare.
        /// </summary>
        FormClosed,

        /// <summary>
        /// Zmena nastaveni v My reports menu. Jsou pouzity statiky v MyReportsHosting
        /// </summary>
        MyRepChanged,

        /// <summary>
        /// AbortAll has an explicit value of 99, away from the sequential values above, so members
        /// added after MyRepChanged do not collide with it. Never renumber the existing members,
        /// because handlers compare against these exact values.
        /// </summary>
        AbortAll = 99,

        // Notifications the modules send, numbered from 100 so that none meets AbortAll.
        Cleared = Clear,
        Activity = 100,
        AddCont = 101,
        BeforeRefresh = 102,
        Begin = 103,
        BeginListRefresh = 104,
        Busy = 105,
        CNT_Content = 106,
        CleanNotification = 107,
        ClearContent = 108,
        Closing = 109,
        Completed = 110,
        ContentChanged = 111,
        ContentCleared = 112,
        ContentDelete = 113,
        ContentLoadBegin = 114,
        ContentLoadEnd = 115,
        ContentLoaded = 116,
        ContentLoading = 117,
        ContentNotifyFail = 118,
        ContentNumberSet = 119,
        ContentSet = 120,
        ContentShow = 121,
        ContentUpdated = 122,
        ContentUpdating = 123,
        Contractors = 124,
        CountChanged = 125,
        countChanged = CountChanged,
        DataChanged = 126,
        DataRefresh = 127,
        DataSelectionChanged = 128,
        DeleteContFull = 129,
        Done = 130,
        Empty = 131,
        EnableContFull = 132,
        End = 133,
        EndGenerate = 134,
        EndListRefresh = 135,
        EndProcess = 136,
        Error = 137,
        Fail = 138,
        Failure = 139,
        FillStart = 140,
        Filter = 141,
        Filtered = 142,
        Finish = 143,
        Finnish = Finish,
        Finished = 144,
        InfoEnd = 145,
        InfoRun = 146,
        Loaded = 147,
        Loading = 148,
        ModuleClosed = 149,
        ModuleOpened = 150,
        NewList = 151,
        NoActivity = 152,
        NoData = 153,
        Normal = 154,
        NormalMode = 155,
        Nothing = 156,
        Notification = 157,
        NotifyRefreshBegin = 158,
        NotifyRefreshEnd = 159,
        ObjectCount = 160,
        ObjectsCount = ObjectCount,
        ObjectCountChange = 161,
        OpenForm = 162,
        PostClearContent = 163,
        PostSetContent = 164,
        PreSetContent = 165,
        Progress = 166,
        ProgressIncrement = 167,
        ProgressInvisible = 168,
        ProgressVisible = 169,
        Read = 170,
        Ready = 171,
        RecheckFormSize = 172,
        RecordChanged = 173,
        RefreshCompleted = 174,
        RefreshContent = 175,
        ReportFailed = 176,
        ReportFinished = 177,
        ReportGenerating = 178,
        Request = 179,
        SelectContent = 180,
        Selected = 181,
        SelectedItem = 182,
        Start = 183,
        StartActive = 184,
        StartContentNotify = 185,
        StartGenerate = 186,
        StartProcess = 187,
        StartProgress = 188,
        StartWork = 189,
        Starting = 190,
        State = 191,
        StopActive = 192,
        StopContentNotify = 193,
        StopProgress = 194,
        StopWork = 195,
        SuccessNotification = 196,
        TotalCount = 197,
        TotalRecords = 198,
        Wait = 199,
        WorkerAll = 200,
        WorkerSelected = 201,
    }
}

namespace Torlafen.Plugins
{
    /// <summary>
    /// What a module form reports to the main form (IContentNotify.OnContentNotify): the kind of
    /// notification, the current index, and either an object count or a message text.
    /// </summary>
    public class ContentNotifyArgs : System.EventArgs
    {
        public ContentNotifyArgs(int index, EContentNotifyType notifyType)
        {
            Index = index;
            NotifyType = notifyType;
        }

        public ContentNotifyArgs(int index, EContentNotifyType notifyType, int objectCount)
            : this(index, notifyType)
        {
            ObjectCount = objectCount;
        }

        public ContentNotifyArgs(int index, EContentNotifyType notifyType, string message)
            : this(index, notifyType)
        {
            Message = message;
        }

        public int Index { get; private set; }

        public EContentNotifyType NotifyType { get; private set; }

        public int ObjectCount { get; private set; }

        public string Message { get; private set; }
    }
}
