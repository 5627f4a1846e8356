using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Serialization;

namespace EC2.Data.Expertise.Database.Rows.Base
{
	/// <summary>
	/// Строка БД экспертизы с точкой.
	/// </summary>
	public class PointRow : ExpertiseDatabaseRow
	{
		#region fields
		/// <summary>
		/// Координата X.
		/// </summary>
		double x;
		/// <summary>
		/// Координата Y.
		/// </summary>
		double y;
		/// <summary>
		/// Признак корректности координаты точки.
		/// </summary>
		bool isValid;
		#endregion

		#region properties

		/// <summary>
		/// Координата X.
		/// </summary>
		public double X
		{
			get
			{
				return x;
			}
			set
			{
				// NaN is ignored and the previous coordinate kept; raising X anyway resets the
				// bound view to that value.
				if (value != x && !double.IsNaN(value))
				{
					x = value;
				}
				OnPropertyChanged("X");
			}
		}

		/// <summary>
		/// Координата Y.
		/// </summary>
		public double Y
		{
			get
			{
				return y;
			}
			set
			{
				if (value != y && !double.IsNaN(value))
				{
					y = value;
				}
				OnPropertyChanged("Y");
			}
		}

		/// <summary>
		/// Координаты точки.
		/// </summary>
		[XmlIgnore]
		public Point Coord
		{
			get
			{
				// Built anew from x and y on each read, so it needs no change event of its own.
				return new Point(x, y);
			}
		}

		/// <summary>
		/// Признак корректности координаты точки.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return isValid;
			}
			set
			{
				// Not tied to X or Y; changing a coordinate never resets it, so whoever sets it
				// must keep it current.
				isValid = value;
				OnPropertyChanged("IsValid");
			}
		}
		#endregion
	}
}
