using System;
using System.Runtime.CompilerServices;
using BraveRex.Converters;
using BraveRex.Data;

namespace EC2.Data
{
	/// <summary> Wrapper for bar thickness representation </summary>
	public class BarThickness : DataCell
	{
		/// <summary>
		/// Shared formatter that appends the bar unit and uses 3 as its second setting; it is
		/// created in the static constructor before any instance exists.
		/// </summary>
		private static readonly DoubleDataToStringConverter converter;

		public ClassVersion<BarThickness> _BarThicknessVersion;
		
		/// <summary> Lower bar thickness value </summary>
		public static readonly double LowerValue;

		/// <summary> Upper bar thickness value </summary>
		public static readonly double UpperValue;

		public static uint CurrentVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 1; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BarThickness()
		{
			_BarThicknessVersion = new ClassVersion<BarThickness>();
		}

		/// <summary>
		/// No range check against LowerValue or UpperValue is made here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BarThickness( double value )
		{
			_BarThicknessVersion = new ClassVersion<BarThickness>();
			Value = value;
		}

		/// <summary> Implicit operator returns value </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator double( BarThickness op )
		{
			// Throws NullReferenceException when op is null.
			return op.Value;
		}

		/// <summary> Implicit operator to create object from value </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static implicit operator BarThickness( double d )
		{
			// Each conversion builds a new object, so double values assigned to a BarThickness get
			// a fresh version marker.
			return new BarThickness( d );
		}

		/// <summary> To string converter, using braverex converter to show value </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return converter.Convert( Value, typeof( string ), null, null ) as string;
		}

		/// <summary> Static constructor </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static BarThickness()
		{
			LowerValue = 0;
			// The upper bound is unbounded, so any non-negative thickness lies in range.
			UpperValue = double.PositiveInfinity;
			converter = new DoubleDataToStringConverter( Properties.MultispanBeam.Resources.Bar, 3 );
		}
	}
}
