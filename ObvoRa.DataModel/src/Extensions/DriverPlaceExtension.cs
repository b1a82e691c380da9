/*
 * Maps driver place records between the business object DriverPlace and two storage shapes:
 * DriverPlaceEntity and the lighter DriverPlaceLightDto. The list overloads apply the single-item
 * mappings element by element. On the way to storage, the GNSS position is flattened into three
 * separate columns. On the way back, it is rebuilt only when all three columns are present. Both
 * read paths build a DriverCardNumber and pass it with the card id through SetRelatedDriver,
 * rather than setting those fields directly.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataAccess.Entities;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Extensions
{
	public static class DriverPlaceExtension
	{
		public static DriverPlaceEntity ConvertToEntity(this DriverPlace driverPlace)
		{
			var driverPlaceEntity = new DriverPlaceEntity
			{
				DriverPlaceEntityId = driverPlace.PlaceId,
				NationCode = driverPlace.NationCode,
				EntryType = (int)driverPlace.EntryType,
				StartTime = driverPlace.StartTime,
				EndTime = driverPlace.EndTime,
				OdometerValue = driverPlace.OdometerValue,
				DriverCardEntityId = driverPlace.DriverCardId,
				IsDeleted = driverPlace.IsDeleted
			};

			// Without a GNSS place, the three GNSS columns are not assigned on the new entity.
			if (driverPlace.GnssPlace != null)
			{
				driverPlaceEntity.GnssTimeStamp = driverPlace.GnssPlace.TimeStamp;
				driverPlaceEntity.GnssLatitude = driverPlace.GnssPlace.Latitude;
				driverPlaceEntity.GnssLongitude = driverPlace.GnssPlace.Longitude;
			}

			return driverPlaceEntity;
		}

		public static DriverPlace ConvertToBusinessObject(this DriverPlaceEntity entity)
		{
			// DriverId and the card number come from entity.DriverCard, so that navigation must be
			// loaded; a null DriverCard throws NullReferenceException here.
			var driverPlace = new DriverPlace
			{
				PlaceId = entity.DriverPlaceEntityId,
				NationCode = entity.NationCode,
				EntryType = (DriverPlace.PlaceEntryType)entity.EntryType,
				StartTime = entity.StartTime.Truncate(),
				OdometerValue = entity.OdometerValue,
				EndTime = entity.EndTime.Truncate(),
				DriverId = entity.DriverCard.DriverEntityId,
				IsDeleted = entity.IsDeleted,
				Modified = entity.Modified
			};

			var driverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber,
				entity.DriverCard.CardIssuingNationCode);
			driverPlace.SetRelatedDriver(driverCardNumber, entity.DriverCardEntityId);


			// A partly filled position, such as a timestamp and latitude with no longitude, yields
			// no GnssPlace at all.
			if (entity.GnssTimeStamp != null && entity.GnssLatitude != null && entity.GnssLongitude != null)
			{
				driverPlace.GnssPlace = new GnssPlaceRecord(entity.GnssLatitude.Value,
					entity.GnssLongitude.Value,
					entity.GnssTimeStamp.Value);
			}

			return driverPlace;
		}

		public static DriverPlace ConvertToBusinessObject(this DriverPlaceLightDto entity)
		{
			// Unlike the entity path, this path fills neither DriverId nor IsDeleted from the
			// light DTO, and EntryType already has the business type, so no cast is needed.
			var driverPlace = new DriverPlace
			{
				PlaceId = entity.PlaceId,
				NationCode = entity.NationCode,
				EntryType = entity.EntryType,
				StartTime = entity.StartTime.Truncate(),
				OdometerValue = entity.OdometerValue,
				EndTime = entity.EndTime.Truncate(),
				Modified = entity.Modified
			};

			var driverCardNumber = new DriverCardNumber(entity.DriverCardNumber, entity.CardIssuingNationCode);
			driverPlace.SetRelatedDriver(driverCardNumber, entity.DriverCardId);


			if (entity.GnssTimeStamp != null && entity.GnssLatitude != null && entity.GnssLongitude != null)
			{
				driverPlace.GnssPlace = new GnssPlaceRecord(entity.GnssLatitude.Value,
					entity.GnssLongitude.Value,
					entity.GnssTimeStamp.Value);
			}

			return driverPlace;
		}

		/// <summary>
		/// Select keeps input order, so the output list lines up item by item with the input; an
		/// empty collection gives an empty list.
		/// </summary>
		public static List<DriverPlaceEntity> ConvertToEntity(this ICollection<DriverPlace> driverPlaces)
		{
			return driverPlaces.Select(driverActivity => driverActivity.ConvertToEntity()).ToList();
		}

		public static List<DriverPlace> ConvertToBusinessObject(this List<DriverPlaceLightDto> entity)
		{
			return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
		}

		public static List<DriverPlace> ConvertToBusinessObject(this List<DriverPlaceEntity> entity)
		{
			return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
		}
	}
}
