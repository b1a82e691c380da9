/*
 * Groups drivers on top of BaseGroup with two notions of sameness: Equals compares only GroupId,
 * while ContentEquals also requires the base content check and matching driver lists, where
 * drivers match through Driver.Equals, that is by DriverId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Base;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Driver group.
	/// </summary>
	public class DriversGroup : BaseGroup, IEquatable<DriversGroup>
	{
		/// <summary>
		/// Drivers.
		/// </summary>
		public IList<Driver> Drivers { get; set; }

		/// <summary>
		/// Returns true if the same by value.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals( DriversGroup other )
		{
			return GroupId == other.GroupId;
		}

		public override bool ContentEquals( BaseGroup other )
		{
			var group = other as DriversGroup;
			if ( group == null )
			{
				return false;
			}
			if ( !base.ContentEquals( group ) )
			{
				return false;
			}

			if ( Drivers == null && group.Drivers == null )
			{
				return true;
			}
			if ( Drivers == null || group.Drivers == null )
			{
				return false;
			}
			// Counts are compared first, then each driver here must have an id-equal driver there;
			// order never matters and duplicates are not paired one to one, so lists [A, A] and
			// [A, B] compare equal.
			if ( Drivers.Count != group.Drivers.Count )
			{
				return false;
			}

			foreach ( var driver in Drivers )
			{
				if ( !group.Drivers.Any( i => i.Equals( driver ) ) )
				{
					return false;
				}
			}

			return true;
		}
	}
}
