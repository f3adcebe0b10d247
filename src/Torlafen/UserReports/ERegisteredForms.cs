/*
 * Gives registered forms fixed 16-bit codes, split over two enums whose numbers do not overlap.
 */
namespace Torlafen.UserReports
{
    /// <summary>
    /// The 28 members run without gaps from 8001 to 8028, so each code is distinct and fits in a
    /// ushort.
    /// </summary>
    public enum ERegisteredForms : ushort
    {
        RSDP_PO = 8001,
        RDPP_ARS = 8002,
        SYLETEC_R1 = 8003,
        SYLETEC_R2 = 8004,
        SYLETEC_R3 = 8005,
        RDSLPM_PO = 8006,
        RLOKZD_PO = 8007,
        RLOKZDM_PO = 8008,
        RDZPD_POD = 8009,
        RZZPMT_PO = 8010,
        PPWOK_PO = 8011,
        EVNEREX3 = 8012,
        RD_ARS = 8013,
        RDTP_PO = 8014,
        RD_PO = 8015,
        PRDM1 = 8016,
        LORDALIN = 8017,
        COUNTRY = 8018,
        JPJS_WO = 8019,
        JPJS_W = 8020,
        TANK_GS = 8021,
        ZT_PO = 8022,
        ECO_CUP = 8023,
        RPA = 8024,
        ZPDUD = 8025,
        RZPUR = 8026,
        DEALLIMIT = 8027,
        RZPP_ME = 8028
    }

    /// <summary>
    /// This set starts at 8101, well above the first enum's last code, 8028.
    /// </summary>
    public enum ERegisteredForms2 : ushort
    {
        EPP_PO = 8101,
    }
}
