namespace Torlafen.DataTypes
{
    /// <summary>
    /// Order document kinds.
    /// </summary>
    public enum OrderDocTypes
    {
        // DeliveryDocuments.idOrderType: 1 a plain (e-mail) order, 2 a telephone order, 3 the
        // third kind (text "Email", in the diagnosis base "telephone, planned"), 4 out of plan
        // (the reports' SQL counts 2 as telephone and 4 as out of plan).
        DocIn = 1,
        EMailOrder = DocIn,
        Order = DocIn,
        TelephoneOrder = 2,
        Phone = TelephoneOrder,
        ServiceOrder = 3,
        Email = ServiceOrder,
        NoPlanOrder = 4,
    }
}
