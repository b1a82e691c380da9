using Caliburn.Micro;
using ObvoRa.Localization.Properties;
using System;

namespace ObvoRa.DataModel.Containers.Driver
{
	/// <summary>
	/// Class for holding work time fractions.
	/// </summary>
	public class WorkTimeFraction : PropertyChangedBase, ICloneable
	{
		private int _numeratorPart;
		private int _denominatorPart;

		/// <summary>
		/// Numerator part
		/// </summary>
		public int NumeratorPart
		{
			get { return _numeratorPart; }
			set
			{
				_numeratorPart = value;
				NotifyOfPropertyChange( () => NumeratorPart );
			}
		}

		/// <summary>
		/// Denominator part
		/// </summary>
		public int DenominatorPart
		{
			get { return _denominatorPart; }
			set
			{
				_denominatorPart = value;
				NotifyOfPropertyChange( () => DenominatorPart );
			}
		}

		public object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// Converts to double.
		/// </summary>
		/// <returns></returns>
		public double ToDouble()
		{
			// A zero denominator yields 0 rather than infinity or NaN, so a default instance (0/0)
			// reads as no work time.
			if ( DenominatorPart == 0 )
			{
				return 0;
			}

			return ( double )NumeratorPart / DenominatorPart;
		}

		/// <summary>
		/// Returns string representation of this instance.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return $"{NumeratorPart}/{DenominatorPart}";
		}

		/// <summary>
		/// Parses work time fraction from string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static WorkTimeFraction Parse( string value )
		{
			// Null, empty or whitespace input means no fraction and parses as 0/1 instead of
			// throwing.
			if ( string.IsNullOrWhiteSpace( value ) )
			{
				return new WorkTimeFraction
				       {
					       NumeratorPart = 0,
					       DenominatorPart = 1
				       };
			}

			// The localized word for a whole unit maps to 1/1; the comparison is exact and
			// case-sensitive.
			if ( Resources.Entire.Equals( value ) )
			{
				return new WorkTimeFraction
				       {
					       NumeratorPart = 1,
					       DenominatorPart = 1
				       };
			}

			// A bare integer such as "3" becomes 3/1; a non-numeric value makes int.Parse throw
			// FormatException.
			if ( !value.Contains( "/" ) )
			{
				return new WorkTimeFraction
				       {
					       NumeratorPart = int.Parse( value ),
					       DenominatorPart = 1
				       };
			}

			var values = value.Split( '/' );
			// "1/2/3" splits into three parts and is rejected; "1/" gives an empty second part,
			// which int.Parse rejects.
			if ( values.Length != 2 )
			{
				throw new FormatException( value );
			}

			return new WorkTimeFraction
			       {
				       NumeratorPart = int.Parse( values[ 0 ] ),
				       DenominatorPart = int.Parse( values[ 1 ] )
			       };
		}
	}
}
