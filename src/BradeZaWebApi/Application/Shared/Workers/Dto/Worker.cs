/*
 * A worker record with contact details, organizational unit and job position ids, a user-link flag
 * and an assigned vehicle, whose name and registration number read masked through Anonimizer while
 * masking is on.
 */
namespace BradeZaWebApi.Application.Shared.Workers.Dto
{
    using BradeZaWebAPIsrv.API.BaseObjects;

    using BradeZaWebApi.Application.Shared.Vehicles;

    public class Worker
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PhoneNumber { get; set; } 
        public string CellphoneNumber { get; set; }
        public string Email { get; set; }
        public bool FourDriverAccess { get; set; }
        public Vehicle AssignedVehicle { get; set; }
        public int OrganizationalUnitId { get; set; }
        public int JobPositionId { get; set; }
        public bool HasUserRelation { get; set; }
    }
}
