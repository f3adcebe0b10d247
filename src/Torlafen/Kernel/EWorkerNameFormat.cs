namespace Torlafen.Kernel
{
    /// <summary>
    /// How a worker's name is written (AGS.GetWorkerName, WorkerCacheObj.FormatName, IWorker.GetName).
    /// The formatters know FirstNameLastName, LastNameFirstName and Acronym; any other value falls
    /// back to first name then last name. The second names are other parts' spellings of the same
    /// formats.
    /// </summary>
    public enum EWorkerNameFormat
    {
        FirstNameLastName = 0,
        FirstLast = FirstNameLastName,
        FirstnameLastname = FirstNameLastName,
        Full = FirstNameLastName,
        LastNameFirstName = 1,
        LastFirstName = LastNameFirstName,
        Reverted = LastNameFirstName,
        Acronym = 2,
        Surname = 3,
        LastNameSurname = 4,
        LastNameFirstInitial = 5,
        FIRST_LAST_MID = 6,
        CardLayout = 7,
    }
}
