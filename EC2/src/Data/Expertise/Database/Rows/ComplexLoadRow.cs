using BraveRex.Data;
using EC2.Data.Expertise.Database.Rows.Base;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Serialization;

namespace EC2.Data.Expertise.Database.Rows
{
	/// <summary>
	/// Holds one load combination: its type, moments My and Mz, and axial force N.
	/// </summary>
	public class ComplexLoadRow: ExpertiseDatabaseRow, IUnitUpDate
	{

		#region fields
		/// <summary>
		/// Тип загружения комлексного загружения.
		/// </summary>
		LoadCaseType caseType;

		/// <summary>
		/// Moment y.
		/// </summary>
		double my;

		/// <summary>
		/// Moment z.
		/// </summary>
		double mz;

		/// <summary>
		/// Normal force.
		/// </summary>
		double n;
		#endregion

		#region properties

		/// <summary>
		/// Имя комплексного загружения.
		/// </summary>
		public LoadCaseType CaseType
		{
			get
			{
				return caseType;
			}
			set
			{
				if (value == caseType)
				{
					return;
				}
				caseType = value;
				OnPropertyChanged("CaseType");
			}
		}

		/// <summary>
		/// Момент y.
		/// </summary>
		public double My
		{
			get
			{
				return my;
			}
			set
			{
				// NaN is rejected and the old value kept, yet the change is still raised so a
				// bound field shows the stored value again.
				if (value != my && !double.IsNaN(value))
				{
					my = value;
				}
				OnPropertyChanged("My");
			}
		}

		/// <summary>
		/// Moment z.
		/// </summary>
		public double Mz
		{
			get
			{
				return mz;
			}
			set
			{
				if (value != mz && !double.IsNaN(value))
				{
					mz = value;
				}
				OnPropertyChanged("Mz");
			}
		}

		/// <summary>
		/// Normal force.
		/// </summary>
		public double N
		{
			get
			{
				return n;
			}
			set
			{
				if (value != n && !double.IsNaN(value))
				{
					n = value;
				}
				OnPropertyChanged("N");
			}
		}
		#endregion

		#region methods
		/// <summary>
		/// Обновить единицы измерений в полях объекта.
		/// </summary>
		public void UnitUpDate()
		{
			// Values are stored unchanged; raising the events only makes bound views format them
			// again in the current units.
			OnPropertyChanged("My");
			OnPropertyChanged("Mz");
			OnPropertyChanged("N");
		}
		#endregion

		#region constructor
		public ComplexLoadRow()
		{
		}
		#endregion

	}
}
