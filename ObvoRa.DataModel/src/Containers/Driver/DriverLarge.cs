using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Vehicle;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Large version of driver.
	/// </summary>
	public class DriverLarge : IIdentifiable<DriverLarge, Driver>, ICloneable
	{
		#region Properties

		/// <summary>
		/// Driver
		/// </summary>
		public Driver Driver { get; set; }

		/// <summary>
		/// Driver activities.
		/// </summary>
		public List<RelatedDriverActivity> DriverActivities { get; set; }

		/// <summary>
		/// Places of driver vehicle operations.
		/// </summary>
		public List<DriverPlace> DriverPlaces { get; set; }

		/// <summary>
		/// Vehicle card reader activities.
		/// </summary>
		public List<DriverCardActivity> DriverCardActivities { get; set; }

		/// <summary>
		/// Drivers out of scope.
		/// </summary>
		public List<RelatedOutOfScope> DriverOutOfScopes { get; set; }

		/// <summary>
		/// Usages of the vehicle (fragmented).
		/// </summary>
		public List<VehiclesUsed> VehiclesUsed { get; set; }

		/// <summary>
		/// Related faults.
		/// </summary>
		public List<VehicleFault> Faults { get; set; }

		/// <summary>
		/// Related events.
		/// </summary>
		public List<VehicleEvent> Events { get; set; }

		/// <summary>
		/// GNSS.
		/// </summary>
		public List<DriverGnssPlaceRecord> GnssPlaceRecords { get; set; }
		#endregion
		#region Public methods

		/// <summary>
		/// Compares this instance with other instance by value.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool EqualsId( DriverLarge other )
		{
			// Delegates to Driver.EqualsId; a null Driver on this instance, or a null argument,
			// throws.
			return Driver.EqualsId( other.Driver );
		}

		/// <summary>
		/// Gets id of this instance.
		/// </summary>
		/// <returns></returns>
		public Driver GetId()
		{
			// The wrapped Driver itself serves as the identity of this record.
			return Driver;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		public object Clone()
		{
			// The copy is shallow: the Driver and all the activity, place, fault and event lists
			// are shared with the source, so changing a list through the clone also changes the
			// original.
			return ( DriverLarge )MemberwiseClone();
		}

		/// <summary>
		/// Clones object.
		/// </summary>
		/// <returns></returns>
		public DriverLarge CloneObject()
		{
			// This is the typed form of Clone and is just as shallow.
			return ( DriverLarge )Clone();
		}
		#endregion
	}
}
