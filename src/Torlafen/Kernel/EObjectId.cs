namespace Torlafen.Kernel
{
    /// <summary>
    /// Grant object ids of the card-file modules and their forms. A module's id is its
    /// ERegisteredModules value (the host finds the module of a form by FormInfo.IdModule); a
    /// form's id is its number in Torlafen.CardFiles.ERegisteredForms or ERoadCardForms.
    /// </summary>
    public enum EObjectId : ushort
    {
        oidCardsModule = ERegisteredModules.modCardFiles,
        oidRoadCardModule = ERegisteredModules.SpecCardsMod,

        oidCardCarsForm = 1501,
        oidOrgUnitForm = 1502,
        oidPersonalCardForm = 1503,
        oidUserCardForm = 1504,
        oidTrailerCardForm = 1505,
        oidReservationCarsForm = 1506,
        oidMailRepForm = 1507,
        oidSolriniaForm = 1508,

        oidRoadCardForm = 10101,
        oidCostListForm = 10102,
        oidApprovalCostsForm = 10103,
    }
}
