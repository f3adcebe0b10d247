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
        AbortAll = 99
    }
}
