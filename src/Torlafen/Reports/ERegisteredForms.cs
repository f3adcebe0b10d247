/*
 * Gives each registered report form a fixed ushort code; the codes run one apart from 4002 to
 * 4042, so no two members share a value.
 */
namespace Torlafen.Reports {
	public enum ERegisteredForms : ushort {
		/// <summary>
		/// Each value is explicit, so reordering or inserting members leaves every existing form's
		/// code unchanged.
		/// </summary>
		RSCP_KPO = 4002,
		RSCP_KPR = 4003,
		RSLT_PO = 4004,
		RSLU_PO = 4005,
		RZCP_PO = 4006,
		RZCP_PO_JO = 4007,
		RZCP_PR = 4008,
		RZZP_PO = 4009,
		RZZIP_PO = 4010,
		RZZPD_JO = 4011,
		RZZPD_PO = 4012,
		RDZPD_PO = 4013,
		RECP_PO = 4014,
		RDP_PR = 4015,
		RZMP_PR = 4016,
		RZMP_PO = 4017,
		RZZDA_PO = 4018,
		RSZDA_PO = 4019,
		ROK_OO = 4020,
		ROK_SO = 4021,
		ROK_SP = 4022,
		RFOCAC_PO = 4023,
		RFPS_PO = 4024,
		RZTZ_PO = 4025,
		RCPP_PO = 4026,
		RZTU_POL = 4027,
		FUELALL_POL = 4028,
		RTR_PR = 4029,
		LPG_POL = 4030,
		LPG_FL = 4031,
		SAFE_PO = 4032,
		ECO_PO = 4033,
		SAFE_WO = 4034,
		ECO_WO = 4035,
		SPEED_PP = 4036,
		SPEED_D = 4037,
		ROK_POO = 4038,
		SHIFTDET = 4039,
		RMPK_PO = 4040,
		RCO2_PO = 4041,
		Eco_Heavy = 4042
	}
}
