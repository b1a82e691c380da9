/*
 * Groups the eight additional rates a driver contract carries and copies them as one set. The
 * constructor fills every slot with a default instance, so no slot starts out null. Clone
 * deep-copies each rate so edits on the copy do not reach the original. The two Copy overloads
 * clone the same way but change only the bonus, reward and EU work entries: one scales them by a
 * factor, the other can zero the bonus and reward amounts and, separately, the EU work entry.
 */
using System;
using ObvoRa.DataAccess.Entities;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Containers.Driver
{
	public class DriverAdditionalRates : ICloneable
	{
		#region Properties

		public DriverDuty50AdditionalRate Duty50Rate { get; set; }

		public DriverDuty100AdditionalRate Duty100Rate { get; set; }

		public DriverNightHoursAdditionalRate NightHoursRate { get; set; }

		public DriverBonusAdditionalRate BonusRate { get; set; }

		public DriverRewardAdditionalRate RewardRate { get; set; }

		public DriverTasksOvertimeAdditionalRate TasksOvertimeRate { get; set; }

		public DriverDrivingHoursAdditionalRate DrivingHoursRate { get; set; }

		public DriverEuWorkAdditionalData EuWorkRate { get; set; }

		#endregion

		#region Ctor

		public DriverAdditionalRates()
		{
			// load default fields
			Duty50Rate = new DriverDuty50AdditionalRate();
			Duty100Rate = new DriverDuty100AdditionalRate();
			NightHoursRate = new DriverNightHoursAdditionalRate();
			BonusRate = new DriverBonusAdditionalRate();
			RewardRate = new DriverRewardAdditionalRate();
			TasksOvertimeRate = new DriverTasksOvertimeAdditionalRate();
			DrivingHoursRate = new DriverDrivingHoursAdditionalRate();
			EuWorkRate = new DriverEuWorkAdditionalData();
		}

		#endregion

		#region Methods

		/// <summary>
		/// MemberwiseClone copies only the references, so each rate is then replaced by its own
		/// Clone; without this step the copy and the original would share and change the same rate
		/// objects.
		/// </summary>
		public object Clone()
		{
			var clone = (DriverAdditionalRates)MemberwiseClone();
			clone.Duty50Rate = (DriverDuty50AdditionalRate)Duty50Rate.Clone();
			clone.Duty100Rate = (DriverDuty100AdditionalRate)Duty100Rate.Clone();
			clone.NightHoursRate = (DriverNightHoursAdditionalRate)NightHoursRate.Clone();
			clone.BonusRate = (DriverBonusAdditionalRate)BonusRate.Clone();
			clone.RewardRate = (DriverRewardAdditionalRate)RewardRate.Clone();
			clone.TasksOvertimeRate = (DriverTasksOvertimeAdditionalRate)TasksOvertimeRate.Clone();
			clone.DrivingHoursRate = (DriverDrivingHoursAdditionalRate)DrivingHoursRate.Clone();
			clone.EuWorkRate = (DriverEuWorkAdditionalData)EuWorkRate.Clone();

			return clone;
		}

		/// <summary>
		/// Bonus and reward amounts are multiplied by rate and rounded to two decimals, e.g. rate
		/// 0.5 turns 200 into 100, while null amounts stay null. EuWorkRate receives the same
		/// factor through its own Copy. The other five rates are plain clones.
		/// </summary>
		public DriverAdditionalRates Copy(decimal rate)
		{
			var cloneAdditionalRates = (DriverAdditionalRates)MemberwiseClone();
			cloneAdditionalRates.Duty50Rate = (DriverDuty50AdditionalRate)Duty50Rate.Clone();
			cloneAdditionalRates.Duty100Rate = (DriverDuty100AdditionalRate)Duty100Rate.Clone();
			cloneAdditionalRates.NightHoursRate = (DriverNightHoursAdditionalRate)NightHoursRate.Clone();
			cloneAdditionalRates.BonusRate = (DriverBonusAdditionalRate)BonusRate.Copy(rate);
			cloneAdditionalRates.RewardRate = (DriverRewardAdditionalRate)RewardRate.Copy(rate);
			cloneAdditionalRates.TasksOvertimeRate = (DriverTasksOvertimeAdditionalRate)TasksOvertimeRate.Clone();
			cloneAdditionalRates.DrivingHoursRate = (DriverDrivingHoursAdditionalRate)DrivingHoursRate.Clone();
			cloneAdditionalRates.EuWorkRate = (DriverEuWorkAdditionalData)EuWorkRate.Copy(rate);

			return cloneAdditionalRates;
		}

		/// <summary>
		/// For bonus and reward, Copy(0.0m) sets a present amount to zero and leaves a null amount
		/// null, keeping the option either way. clearAdditionalRates applies to bonus and reward
		/// only, clearLumpSum only to EuWorkRate; when a flag is false the entry is copied
		/// unchanged, and the other five rates are always cloned.
		/// </summary>
		public DriverAdditionalRates Copy(bool clearAdditionalRates, bool clearLumpSum)
		{
			var cloneAdditionalRates = (DriverAdditionalRates)MemberwiseClone();
			cloneAdditionalRates.Duty50Rate = (DriverDuty50AdditionalRate)Duty50Rate.Clone();
			cloneAdditionalRates.Duty100Rate = (DriverDuty100AdditionalRate)Duty100Rate.Clone();
			cloneAdditionalRates.NightHoursRate = (DriverNightHoursAdditionalRate)NightHoursRate.Clone();
			cloneAdditionalRates.BonusRate = clearAdditionalRates ? (DriverBonusAdditionalRate)BonusRate.Copy(0.0m) : (DriverBonusAdditionalRate)BonusRate.Copy();
			cloneAdditionalRates.RewardRate = clearAdditionalRates ? (DriverRewardAdditionalRate)RewardRate.Copy(0.0m) : (DriverRewardAdditionalRate)RewardRate.Copy();
			cloneAdditionalRates.TasksOvertimeRate = (DriverTasksOvertimeAdditionalRate)TasksOvertimeRate.Clone();
			cloneAdditionalRates.DrivingHoursRate = (DriverDrivingHoursAdditionalRate)DrivingHoursRate.Clone();
			cloneAdditionalRates.EuWorkRate = clearLumpSum ? (DriverEuWorkAdditionalData)EuWorkRate.Copy(0.0m) : (DriverEuWorkAdditionalData)EuWorkRate.Copy();

			return cloneAdditionalRates;
		}

		#endregion
	}
}
