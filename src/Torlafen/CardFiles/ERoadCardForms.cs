/*
 * Road card form identifiers with explicit ushort values 10101 through 10103.
 */
namespace Torlafen.CardFiles {
    // Forms ids
    public enum ERoadCardForms : ushort {
        FormRoadCards = 10101,
        FormCostList = 10102,
        FormApprovalCosts = 10103,
    }
}
