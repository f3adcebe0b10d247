/*
 * Pairs an existing worker RFID's current values with replacement apply date, expire date and
 * type, so one object carries both the old and new state.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
	/// <summary>
	/// Класс используемый для обновления RFID метки
	/// </summary>
	internal class UpdatedWorkerRfid : WorkerRfid
	{
		public DateTime NewApplyDate { get; set; }
		public DateTime? NewExpireDate { get; set; }
		public RfidType NewRfidType { get; set; }

		public UpdatedWorkerRfid(WorkerRfid rfid, DateTime newApplyDate, DateTime? newExpireDate, 
            RfidType newRfidType, int? IdCountry)
		{
			ApplyDate = rfid.ApplyDate;
            ExpireDate = rfid.ExpireDate;
			IdWorker = rfid.IdWorker;
			Rfid = rfid.Rfid;
			RfidText = rfid.RfidText;
			RfidType = rfid.RfidType;
            // The country id comes from the argument, not from the source rfid.
            this.IdCountry = IdCountry;

			NewApplyDate = newApplyDate;
			NewExpireDate = newExpireDate;
			NewRfidType = newRfidType;
		}

		public override string GetValueAndTypeString(RfidTypesCache typesCache)
		{
			// The label pairs the unchanged RfidText with the name of the new type, not the old
			// one.
			return String.Format("{0} ({1})", RfidText, typesCache.GetName(NewRfidType));
		}
	}

}
