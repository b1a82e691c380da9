/*
 * Maps out-of-scope periods between business objects and storage shapes. One pair of methods
 * round-trips a user-modified period, copying its id, start, end and IsModifiedByUser flag. The
 * other set ties a period to a driver card: it converts to DriverOutOfScopeEntity, and back from
 * either that entity or OutOfScopeLightDto. The card-linked reads create a DriverCardNumber and
 * hand it, with the card id, to SetRelatedDriver. The list overloads map element by element in
 * input order.
 */
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;

namespace ObvoRa.DataModel.Extensions
{
	public static class OutOfScopesExtensions
	{
		public static UserModifiedOutOfScopeEntity ConvertToUserModifiedEntity(this OutOfScope outOfScope)
		{
			return new UserModifiedOutOfScopeEntity
			{
				UserModifiedOutOfScopeEntityId = outOfScope.OutOfScopeId,
				StartTime = outOfScope.StartTime,
				EndTime = outOfScope.EndTime,
				IsModifiedByUser = outOfScope.IsModifiedByUser
			};
		}

		public static OutOfScope ConvertToBusinessObject(this UserModifiedOutOfScopeEntity entity)
		{
			return new OutOfScope
			{
				OutOfScopeId = entity.UserModifiedOutOfScopeEntityId,
				StartTime = entity.StartTime,
				EndTime = entity.EndTime,
				IsModifiedByUser = entity.IsModifiedByUser
			};
		}

		public static DriverOutOfScopeEntity ConvertToEntity(this RelatedOutOfScope outOfScope)
		{
			var outOfScopeId = outOfScope.OutOfScopeId;
			var driverCardId = outOfScope.DriverCardId;
			// Only the card id is written; this entity does not store the card number or DriverId
			// held by the business object.
			return new DriverOutOfScopeEntity
			{
				DriverOutOfScopeEntityId = outOfScopeId,
				StartTime = outOfScope.StartTime,
				EndTime = outOfScope.EndTime,
				DriverCardEntityId = driverCardId
			};
		}

		public static RelatedOutOfScope ConvertToBusinessObject(this DriverOutOfScopeEntity entity)
		{
			var outOfScope = new RelatedOutOfScope
			{
				OutOfScopeId = entity.DriverOutOfScopeEntityId,
				StartTime = entity.StartTime,
				EndTime = entity.EndTime
			};

			// The card number and nation code come from the DriverCard navigation, so it has to be
			// loaded; DriverId is not set on this path.
			var driverCardNumber = new DriverCardNumber(entity.DriverCard.CardNumber,
				entity.DriverCard.CardIssuingNationCode);
			outOfScope.SetRelatedDriver(driverCardNumber, entity.DriverCardEntityId);


			return outOfScope;
		}

		public static RelatedOutOfScope ConvertToBusinessObject(this OutOfScopeLightDto entity)
		{
			var outOfScope = new RelatedOutOfScope
			{
				OutOfScopeId = entity.OutOfScopeId,
				StartTime = entity.StartTime,
				EndTime = entity.EndTime,
				DriverId = entity.DriverId
			};

			// The DTO carries the card number and nation code as flat fields, so no navigation is
			// needed, and DriverId above comes straight from it.
			var driverCardNumber = new DriverCardNumber(entity.DriverCardNumber,
				entity.CardIssuingNationCode);
			outOfScope.SetRelatedDriver(driverCardNumber, entity.DriverCardId);


			return outOfScope;
		}

		public static List<DriverOutOfScopeEntity> ConvertToEntity(this ICollection<RelatedOutOfScope> outOfScopes)
		{
			return outOfScopes.Select(driverActivity => driverActivity.ConvertToEntity()).ToList();
		}

		public static List<RelatedOutOfScope> ConvertToBusinessObject(this List<DriverOutOfScopeEntity> entity)
		{
			return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
		}

		public static List<RelatedOutOfScope> ConvertToBusinessObject(this List<OutOfScopeLightDto> entity)
		{
			return entity.Select(activityEntity => activityEntity.ConvertToBusinessObject()).ToList();
		}
	}
}
