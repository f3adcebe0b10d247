namespace Torlafen.FuelAgregationDefs
{
    /// <summary>
    /// Grade of a fuel change (FuelChange.accepted, FuelChangeDesc.accepted, TINYINT).
    /// acfc0..acfc4 are the grades the aggregation server gives a change description, worst to
    /// best, and index its decision matrix; acfc0 is the failed grade, so Bad, NoRefill and the
    /// discard names of the reports are the same value. Checked is a change a user accepted (the
    /// reports' accept names); Undefined and None are changes no one has graded yet.
    /// </summary>
    public enum AcceptFuelChange
    {
        acfc0 = 0,
        Bad = acfc0,
        NoRefill = acfc0,
        Discard = acfc0,
        discarted = acfc0,
        NotOwnerAction = acfc0,
        acfc1 = 1,
        acfc2 = 2,
        acfc3 = 3,
        acfc4 = 4,
        Checked = 5,
        Accept = Checked,
        accepted = Checked,
        Automatic = Checked,
        Undefined = 6,
        None = 7,
    }
}
