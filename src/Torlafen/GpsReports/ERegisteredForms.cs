namespace Torlafen.GpsReports
{
    public enum ERegisteredForms : ushort
    {
        /// <summary>
        /// The values are the form IDs under which reports are registered; they must stay unique
        /// and fixed, because other code may store or compare them.
        /// </summary>
        RZTP_JO = 4501,     //raport zdarzeń
        RZTP_PO = 4502,     //raport zdarzeń	
        RZTP_PR = 4503,     //raport zdarzeń
        RSLOT_PO = 4504,    //raport szczegółowy
        RSLPO_PO = 4505,    //raport szczegółowy
        RZT_ZZ_PO = 4506,   //zestawienie zdarzeń
        RST_ZZ_PO = 4507,   //szczegół zestawienia zdarzeń
        RSPGPS_PO = 4508,   //raport zbiorczy
        RASL_PO_JO = 4509,  //raport stanu obiektow
        RSLOT_N = 4510,     //raport nocleg
        RSLOT_WO = 4511     //raport robocza noc	
    }
}
