/*
 * Describes who drove a vehicle between Start and Stop. IdWorker and Rfid are nullable, so a
 * driver may have no worker id or no tag.
 */
using System;
using BradeZa.Worker;
using Torlafen.DataTypes;

namespace BradeZa.Vehicle
{
    public interface IVehicleDriver
    {
        int? IdWorker { get; }
        IWorker Worker { get; }
        string FirstName { get; }
        string LastName { get; }
        long? Rfid { get; }
        string GetDescription();
        EDriverSourceType AssignMethod { get; }
        DateTime Start { get; }
        DateTime Stop { get; }
    }
}
