/*
 * Maps each record type that can appear in the data to a one-byte code. A type byte read from
 * input can then be cast straight to this enum. A byte outside 0x00–0x24 still casts, but it
 * matches no named member.
 */
namespace ObvoRa.TALBEZOFileReader.FileStructure.DataTypes
{
	/// <summary>
	/// Backed by byte, so every member fits in 0–255. The listed codes run from 0x00 to 0x24 with
	/// no gaps.
	/// </summary>
	public enum RecordTypeEnum : byte
	{
		/// <summary>
		/// No record
		/// </summary>
		None = 0x00,
		ActivityChangeInfo = 0x01,
		CardSlotsStatus = 0x02,
		CurrentDateTime = 0x03,
		MemberStateCertificate = 0x04,
		OdometerValueMidnight = 0x05,
		DateOfDayDownloaded = 0x06,
		SensorPaired = 0x07,
		Signature = 0x08,
		SpecificConditionRecord = 0x09,
		VehicleIdentificationNumber = 0x0A,
		VehicleRegistrationNumber = 0x0B,
		VuCalibrationRecord = 0x0C,
		VuCardIWRecord = 0x0D,
		VuCardRecord = 0x0E,
		VuCertificate = 0x0F,
		VuCompanyLocksRecord = 0x10,
		VuControlActivityRecord = 0x11,
		VuDetailedSpeedBlock = 0x12,
		VuDownloadablePeriod = 0x13,
		VuDownloadActivityData = 0x14,
		VuEventRecord = 0x15,
		VuGNSSCDRecord = 0x16,
		VuITSConsentRecord = 0x17,
		VuFaultRecord = 0x18,
		VuIdentification = 0x19,
		VuOverSpeedingControlData = 0x1A,
		VuOverSpeedingEventRecord = 0x1B,
		VuPlaceDailyWorkPeriodRecord = 0x1C,
		VuTimeAdjustmentGNSSRecord = 0x1D,
		VuTimeAdjustmentRecord = 0x1E,
		VuPowerSupplyInterruptionRecord = 0x1F,
		/// <summary>
		/// This code is separate from SensorPaired (0x07), so a switch on the type byte must treat
		/// the two as different cases.
		/// </summary>
		SensorPairedRecord = 0x20,
		SensorExternalGNSSCoupledRecord = 0x21,
		VuBorderCrossingRecord = 0x22,
		VuLoadUnloadRecord = 0x23,
		VehicleRegistrationNumberSecondVer = 0x24

	};
}
