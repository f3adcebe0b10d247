/*
 * Builds the concrete CostDto for a CostType, and can also fill one from a CSV row holding number,
 * SAP description and FK account.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;

    public class CostFactoryDto
    {
        public CostDto CreateCost(CostType type)
        {
            switch (type)
            {
                case CostType.Psp: return new PspDto();
                case CostType.Order: return new OrderDto();
                case CostType.Mpk: return new CostCentreDto();

                // Any CostType other than Psp, Order or Mpk is rejected with an ArgumentException.
                default:
                    throw new ArgumentException();
            }
        }

        public CostDto CreateFromCsv(string[] fields, CostType type)
        {
            // A row with more or fewer than three fields throws before any object is created, and
            // a null array fails here on Length.
            if (fields.Length != 3)
            {
                throw new ArgumentException("Tablica musi mieć rozmiar równy 3.");
            }

            CostDto dto = this.CreateCost(type);
            dto.Number = fields[0];
            dto.SapDescription = fields[1];
            dto.FkAccount = fields[2];
            return dto;
        }
    }
}
