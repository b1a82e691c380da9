using Caliburn.Micro;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Defines driver group which can be selected from some UI
	/// </summary>
	public class SelectableDriversGroup : PropertyChangedBase, IEquatable<SelectableDriversGroup>
	{
		private bool _isSelected;

		/// <summary>
		/// Returns driver group
		/// </summary>
		public DriversGroup Group
		{
			// This can be null when the constructor was given a null group.
			get { return _driversGroup; }
		}

		/// <summary>
		/// Gets/sets value indicating whether this driver group is selected
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				_isSelected = value;
				NotifyOfPropertyChange( () => IsSelected );
			}
		}

		/// <summary>
		/// The field initializer's default group is always replaced by the constructor argument.
		/// </summary>
		private DriversGroup _driversGroup = new DriversGroup();

		public SelectableDriversGroup( DriversGroup group )
		{
			_driversGroup = group;
		}

		/// <summary>
		/// Returns true if the same by value.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals( SelectableDriversGroup other )
		{
			// This compares by GroupId through DriversGroup.Equals; a null argument, or a null
			// wrapped group, throws.
			return _driversGroup.Equals( other.Group );
		}

		public override int GetHashCode()
		{
			// This uses the group's own hash; Equals(object) is not overridden, so hash-based
			// collections still match instances by reference.
			return _driversGroup.GetHashCode();
		}
	}
}
