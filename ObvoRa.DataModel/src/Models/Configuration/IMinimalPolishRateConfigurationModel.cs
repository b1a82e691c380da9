/*
 * Supplies the Polish minimal rate configuration and its hourly-rate counterpart.
 */
using ObvoRa.DataModel.Timesheet.Configuration;

namespace ObvoRa.DataModel.Models.Configuration
{
	public interface IMinimalPolishRateConfigurationModel
	{
		MinimalPolishRateConfiguration GetMinimalPolishRateConfiguration();
		MinimalPolishHourRateConfiguration GetMinimalPolishHourRateConfiguration();
	}
}
