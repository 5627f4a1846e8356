/*
 * Two one-way WPF binding converters: one reports whether a collection holds any items, the other
 * picks a tab index from a material type. Each checks the requested target type first and returns
 * false when it or the value does not fit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using static BraveRex.Data.Material;

namespace BraveRex.Database
{
	public class CollectionCountToBoolConverter : System.Windows.Data.IValueConverter
	{
		public object Convert( object value,
			System.Type targetType,
			object parameter,
			CultureInfo culture )
		{
			var collection = value as ICollection;
			object result;
			// Only a bool target with an ICollection value is counted; a list of 3 items gives
			// true, while an empty list or a non-collection gives false.
			if ( ( targetType != typeof( bool ) ) || ( collection == null ) )
			{
				result = false;
			}
			else
			{
				result = ( value != null ) && ( collection.Count > 0 );
			}
			return result;
		}

		public object ConvertBack( object value,
			System.Type targetType,
			object parameter,
			CultureInfo culture )
		{
			// Converting back always throws, so bindings using this converter must be one-way.
			throw new KeyNotFoundException();
		}
	}

	public class MaterialTypeToTabIndexConverter : System.Windows.Data.IValueConverter
	{
		public object Convert( object value,
			System.Type targetType,
			object parameter,
			CultureInfo culture )
		{
			bool isMaterialType;
			if ( targetType == typeof( int ) )
			{
				// The exact-type check accepts only a boxed MaterialType, so a plain int value
				// falls to false.
				isMaterialType = ( value != null ) && ( value.GetType() == typeof( MaterialType ) );
			}
			else
			{
				isMaterialType = false;
			}

			object result;
			if ( isMaterialType )
			{
				// Concrete selects tab 0, and every other material selects tab 1.
				switch ( ( MaterialType )value )
				{
				case MaterialType.Concrete:
					result = 0;
					break;
				default:
					result = 1;
					break;
				}
			}
			else
			{
				result = false;
			}

			return result;
		}

		public object ConvertBack( object value,
			System.Type targetType,
			object parameter,
			CultureInfo culture )
		{
			// As with the other converter, converting back always throws.
			throw new KeyNotFoundException();
		}
	}
}
