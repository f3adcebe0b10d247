namespace Torlafen.DataTypes
{
    /// <summary>
    /// System aggregation kinds: the idAggregateValue of the rows AggregationValues is seeded with
    /// (db/025: 1 moving vehicle, 2 vehicle work, 3 effective work, 4 in area), as the reports
    /// (@idRouteAgg 1, @idWorkMoAgg 2, @idWorkEffAgg 3) and AggregateValues number them; the names
    /// callers read one kind by stand for one number.
    /// </summary>
    public enum SystemAgregation
    {
        AGGR_NONE = 0,
        // Moving vehicle: the routes (the server's distance counter, the reports' work when a
        // vehicle has no work aggregation of its own).
        RouteSTD = 1,
        Amount = RouteSTD,
        Distance = RouteSTD,
        Ignition = RouteSTD,
        Input = RouteSTD,
        StatistObject = RouteSTD,
        // Vehicle work (the work on the object; the server's work-time counter).
        WORK_TIME = 2,
        WorkTime = WORK_TIME,
        Work = WORK_TIME,
        Time = WORK_TIME,
        Manual = WORK_TIME,
        MotionStatus = WORK_TIME,
        MoveObject = WORK_TIME,
        // Effective work.
        Effective = 3,
        ApparatOpt = Effective,
        EngineWorks = Effective,
        Motohours = Effective,
        // In area: the entries and exits of areas.
        ExitAreas = 4,
    }
}
