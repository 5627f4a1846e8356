/*
 * Binding converters that check whether a DeflectionType value matches a ';'-separated scheme list
 * given as ConverterParameter, by calling DeflectionDataForm.IsSchemeExist. One turns the answer
 * into a grid row height, collapsing the row when the scheme is absent. The other returns the
 * answer as a bool. Both are one-way and throw on ConvertBack.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using EC2.Data;

namespace EC2.Forms
{
	public class SchemeTypeToRowHeightConverter : IValueConverter
	{
		/// <summary>
		/// The single ';' separator passed to IsSchemeExist for splitting the parameter list.
		/// </summary>
		private static char[] SchemeSeparators = ( "" + ';' ).ToCharArray();
		
		public object Convert(object value , System.Type targetType, object parameter , System.Globalization.CultureInfo culture)
		{
			// An unexpected target type, a null or non-DeflectionType value, or a missing or
			// non-string parameter all fall back to Auto, so the row stays visible rather than
			// hidden.
			if(targetType != typeof(GridLength))
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			
			if(value == null)
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			
			if(value.GetType() != typeof(DeflectionType))
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			
			if (parameter == null)
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			
			if(parameter.GetType() != typeof(string))
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			
			bool left = DeflectionDataForm.IsSchemeExist((DeflectionType) value, (string) parameter, SchemeSeparators );
			
			// Auto sizes the row to its content, and the 0 is ignored for Auto.
			if (left)
			{
				return new GridLength(0, GridUnitType.Auto);
			}
			else 
			{
				// A fixed zero-pixel height hides the row while keeping it in the grid.
				return new GridLength(0);
			}
		}

		public object ConvertBack( object value , System.Type targetType, object parameter , System.Globalization.CultureInfo culture)
		{
			
			throw new NotSupportedException ( BraveRex.Properties.Resources.NotSupported );
		}
	}

	public class SchemeTypeToTabStopConverter : IValueConverter
	{
		public object Convert(object value , System.Type targetType, object parameter , System.Globalization.CultureInfo culture)
		{
			
			// Here every invalid input yields false instead of a fallback size.
			if(parameter == null)
			{
				return false;
			}
			
			if(value == null)
			{
				
			      return false;
			   
			}
			
			else 
			{
			    if(targetType != typeof (bool))
				{
				    
					return false; 
				}
				
				if(value.GetType() != typeof(DeflectionType))
				{
					return false;
				}
			
				if(parameter.GetType() != typeof( string))
				{
					return false;
				}
			}
		
			
			return DeflectionDataForm.IsSchemeExist((DeflectionType) value, (string) parameter, SchemeSeparators );
		    
			
		}
		
		private static char[] SchemeSeparators = ( "" + ';' ).ToCharArray();    

		public object ConvertBack( object value , System.Type targetType, object parameter , System.Globalization.CultureInfo culture)
		{
			
			throw new NotSupportedException ( BraveRex.Properties.Resources.NotSupported );
		}
	}
}
