/*
 * Maps enum values to and from the text of their DescriptionAttribute, using the value's name when
 * no attribute is present.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace ObvoRa.DataModel.Helpers
{
	public static class EnumExtensions
	{
		public static string GetDescription( this Enum value )
		{
			DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField( value.ToString() ).GetCustomAttributes( typeof( DescriptionAttribute ), false );
			// Only the first attribute counts, so a value without one returns its ToString name.
			return attributes.Length > 0 ? attributes[ 0 ].Description : value.ToString();
		}

		public static T GetEnumByDescription<T>( this string description ) where T : Enum

		{
		    string searchedValue = description;
            Type enumType = typeof( T );
            if ( enumType.IsGenericType )
                enumType = enumType.GenericTypeArguments.FirstOrDefault( )  ?? enumType ;

            foreach (object enumValue in Enum.GetValues( enumType ))
			   if( ( (Enum)enumValue ).GetDescription() == searchedValue )
                  return ( T )enumValue ;
            // When nothing matches exactly (case-sensitive), the zero-valued default of T is
            // returned instead of an exception being thrown.
            return default( T );
		}
	}
}
