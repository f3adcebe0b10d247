namespace Torlafen.Plugins
{
    /// <summary>
    /// Kind of a module form: the main form's menu it is listed in (MainForm.InsertFromList). The
    /// menus are flags, as 016 registers them ((EFormType)0x1 in Card files, 0x40 in Service), in
    /// the order of InsertFromList's cases; Regular and ftComponent name no menu, so
    /// Regular | AccountingForm lists a card file under Cardfiles and ftMap | ftComponent a map
    /// component under Maps; the report-usage statistics (Data) and the Statistics the reports
    /// panel lists are reports. The kinds other code tells apart (Manual, Link, Chart...) take
    /// the bits above the menus.
    /// </summary>
    [System.Flags]
    public enum EFormType
    {
        Regular = 0,
        ftComponent = Regular,
        AccountingForm = 0x1,
        DockingForm = AccountingForm,
        Cardfiles = AccountingForm,
        Standalone = AccountingForm,
        Frameable = AccountingForm,
        ftMap = 0x2,
        Full = ftMap,
        Maps = ftMap,
        Administration = 0x4,
        Configuration = Administration,
        Report = 0x8,
        MdiForm = Report,
        ftRep = Report,
        ReportForm = Report,
        StdReport = Report,
        Reports = Report,
        Data = Report,
        Statistics = Report,
        Tools = 0x10,
        Generic = Tools,
        View = Tools,
        Tabular = 0x20,
        Status = Tabular,
        MDIChild = Tabular,
        SingleForm = 0x40,
        Service = SingleForm,
        FormFromFileSystem = 0x80,
        Form = FormFromFileSystem,
        Analisys = FormFromFileSystem,
        Tacho = 0x100,
        RoadCardForm = 0x200,
        RoadCards = RoadCardForm,
        AlarmReport = 0x400,
        Chart = 0x800,
        DataReport = 0x2000,
        GraphReport = 0x4000,
        Link = 0x8000,
        Manual = 0x10000,
        Modal = 0x20000,
    }
}
