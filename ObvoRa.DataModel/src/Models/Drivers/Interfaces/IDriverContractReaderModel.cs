/*
 * Queries one driver's contracts. It looks a contract up by id, finds the contract or contracts
 * active on a day or over a period, offers main-contract variants and first or last contract
 * lookups, and computes driver years as of a date. ClearCache drops any cached results.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Models.Drivers.Interfaces {
	/// <summary>
	/// Read only model - no datebase content is refreshed
	/// </summary>
	public interface IDriverContractReaderModel
	{
        Driver Driver { get; }
		IList<DriverContract> Contracts { get; }
	    DriverContract GetContractById(long contractId);
	    DriverContract FindActiveContract(DateTime day);
	    List<DriverContract> FindActiveContracts(DateTime periodStartDate, DateTime periodEndDate);

	    DriverContract FindActiveMainContract(DateTime day);
	    DriverContract FindLastMainContract();
	    DriverContract FindFirstContractValidAfterDate(DateTime day);
	    DriverContract FindActiveContractOrFirstValidAfterDate(DateTime month);
	    DriverContract FindFirstContract();
	    int GetDriverYears(DateTime checkDate);
	    void ClearCache();
	}
}
