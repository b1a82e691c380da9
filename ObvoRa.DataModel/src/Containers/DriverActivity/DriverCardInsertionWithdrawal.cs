using System;
using ObvoRa.DataModel.Containers.DriverActivity.Abstracts;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.DriverActivity
{
	/// <summary>
	/// Card insertion and withdrawal event: the holder's names, card type, number, nation and
	/// expiry, which slot it went in, odometer readings, and the vehicle and time of the card's
	/// previous withdrawal.
	/// </summary>
	public class DriverCardInsertionWithdrawal : BaseEvent
	{
		#region enums
		/// <summary>
		/// Members take their integer values from their order, Reserved = 0 up to Rfu = 8, so
		/// reordering them changes any stored or mapped numbers.
		/// </summary>
		public enum EquipmentType
		{
			Reserved,
			DriverCard,
			WorkshopCard,
			ControlCard,
			CompanyCard,
			ManufacturingCard,
			VehicleUnit,
			MotionSensor,
			Rfu,
		}

		public enum InputFlag
		{
			NoEntry,
			ManualEntries,
		}

		public enum SlotNumber
		{
			DriverSlot,
			CoDriverSlot,
		}
		#endregion


		public override EventType EventType => EventType.DriverCardInsertionWithdrawal;

		public string CardHolderSurneme { get; set; }
		public string CardHolderFirstNames { get; set; }
		public EquipmentType CardType { get; set; }
		public int CardIssuingNationCode { get; set; }
		public DriverCardNumber CardNumber { get; set; }
		public DateTime CardExpiryDate { get; set; }
		/// <summary>
		/// Aliases for the base StartTime and EndTime, so setting insertion or withdrawal time also
		/// changes the event's span.
		/// </summary>
		public DateTime CardInsertionTime
		{
			get { return StartTime; }
			set { StartTime = value; }
		}
		public DateTime CardWithdrawalTime
		{
			get { return EndTime; }
			set { EndTime = value; }
		}
		public DateTime VehicleOdometerMidnightDate { get; set; }
		public int VehicleOdometerValueMidnight { get; set; }
		public int VehicleOdometerValueAtInsertion { get; set; }
		public int VehicleOdometerValueAtWithdrawal { get; set; }
		public SlotNumber CardSlotNumber { get; set; }

		public VehicleRegistrationNumber PrevVehicleRegistrationNumber { get; set; }
		public int PrevVehicleRegistrationNationCode { get; set; }
		public DateTime PrevCardWithdrawalTime { get; set; }
		public InputFlag ManualImputFlag { get; set; }
	}
}
