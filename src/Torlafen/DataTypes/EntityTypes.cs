namespace Torlafen.DataTypes
{
    /// <summary>
    /// Entity types of the organisation tree, as ScheduleEntities.entityType stores them:
    /// 1 unit, 2 worker, 3 machine (the organizer's queries), 4 the whole company (FWizShift),
    /// whose tree root is the special entity SpecialEntities.AllCompany.
    /// </summary>
    public enum EntityTypes
    {
        Undefined = 0,
        Owner = 1,
        OrgUnit = Owner,
        OrganizationalUnit = Owner,
        Worker = 2,
        MObject = 3,
        Vehicle = MObject,
        Company = 4,
        SpecEntity = Company,
        SuperRoot = Company,
    }
}
