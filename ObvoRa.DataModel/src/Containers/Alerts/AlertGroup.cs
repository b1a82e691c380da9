/*
 * Defines a base that counts alerts, with one empty subclass per alert category and state. The
 * concrete type alone tells groups apart. ContentEquals treats two groups as equal only when their
 * counts match and their runtime types are exactly the same.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
	using System;
	using ObvoRa.DataModel.Interfaces;

	public abstract class AlertGroup : IAlertGroup, IContentComparable<IAlertGroup>
	{
		public int Count { get; set; }

		public bool ContentEquals(IAlertGroup other)
		{
			if (this.Count != other.Count) { return false; }

			// GetType compares the exact runtime type. For example, an Approach group and an
			// Expired group with a Count of 3 each are not equal.
			return this.GetType() == other.GetType();
		}
	}

	/// <summary>
	/// Every subclass below adds no members, so its type is the only thing ContentEquals can use to
	/// tell it apart from another group with the same count.
	/// </summary>
	public class AlertGroupAustriaDeclarationExpireApproach : AlertGroup { }

	public class AlertGroupAustriaDeclarationExpireExpired : AlertGroup { }

	public class AlertGroupCheckupExpired : AlertGroup { }

	public class AlertGroupDriverCardExpireApproach : AlertGroup { }

	public class AlertGroupDriverCardExpireExpired : AlertGroup { }

	public class AlertGroupDriverCardReadingApproach : AlertGroup { }

	public class AlertGroupDriverCardReadingExpired : AlertGroup { }

	public class AlertGroupFranceDeclarationExpireApproach : AlertGroup { }

	public class AlertGroupFranceDeclarationExpireExpired : AlertGroup { }

	public class AlertGroupGermanyDeclarationExpireApproach : AlertGroup { }

	public class AlertGroupGermanyDeclarationExpireExpired : AlertGroup { }

	public class AlertGroupImiDeclarationExpireApproach : AlertGroup { }

	public class AlertGroupImiDeclarationExpireExpired : AlertGroup { }

	public class AlertGroupUserApproach : AlertGroup { }

	public class AlertGroupUserExpired : AlertGroup { }

	public class AlertGroupVehicleCalibrationApproach : AlertGroup { }

	public class AlertGroupVehicleCalibrationExpired : AlertGroup { }

	public class AlertGroupVehicleCardReadingApproach : AlertGroup { }

	public class AlertGroupVehicleCardReadingExpired : AlertGroup { }

	public class AlertGroupVehicleCheckupApproach : AlertGroup { }

	public class AlertGroupVehicleInsuranceValidityDateApproach : AlertGroup { }

	public class AlertGroupVehicleInsurenceExpired : AlertGroup { }
}
