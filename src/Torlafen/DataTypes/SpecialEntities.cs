namespace Torlafen.DataTypes
{
    /// <summary>
    /// Ids of the entities of type EntityTypes.SpecEntity that stand for a whole set
    /// (the whole company, all vehicles, all units, all workers).
    /// </summary>
    public enum SpecialEntities
    {
        AllCompany = 1,
        AllMObjets = 2,
        AllUnits = 3,
        AllWorkers = 4
    }
}
