/*
 * Supplies the current time through an interface instead of a direct clock call.
 */
using System;

namespace ObvoRa.DataModel.Interfaces
{
	public interface ICurrentTime
	{
		DateTime GetCurrentTime();
	}
}
