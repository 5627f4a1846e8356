using System;
using BraveRex.Data;
using System.Runtime.CompilerServices;

namespace EC2.Data
{
    /// <summary>
    /// Every setter raises a property change after storing, so WPF bindings refresh on each
    /// assignment, even when the new value equals the old one.
    /// </summary>
    public class AreaData : BaseData
    {
        #region Version
        /// <summary>
        /// Each instance carries its own version object, while CurrentVersion reports the class
        /// version as 1.
        /// </summary>
        public ClassVersion<AreaData> _AreaDataVersion = new ClassVersion<AreaData>();
        public static uint CurrentVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 1; }
        }
        #endregion

  		#region Rods
		private RodsData _Rods = new RodsData();
		/// <summary> ECRodsData[Segment2]: множеств отверстий в плите или фасонке INPUT </summary> 
		public RodsData Rods
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Rods; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The set replaces the reference and does not copy, so later changes to the passed
				// RodsData object show through this property.
				_Rods = value;
				OnPropertyChanged("Rods");
			}
		}
		#endregion
  		#region As1
		private DataCell _As1 = new DataCell();
		/// <summary> mm^2 Суммарная площадь Af,col для первой инцидентной в анкерах плиты(фасонки)полосы INPUT </summary> 
		public DataCell As1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _As1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Zero and negative inputs are both stored as a cell holding 0.0, so a value read
				// back is never below zero; the cell that was passed in is kept only when its
				// value is positive.
				_As1 = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("As1");
			}
		}
		#endregion
  		#region As2
		private DataCell _As2 = new DataCell();
		/// <summary> mm^2 Суммарная площадь Af,col для второй инцидентной в анкерах плиты(фасонки)полосы INPUT </summary> 
		public DataCell As2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _As2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_As2 = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("As2");
			}
		}
		#endregion
  		#region As3
		private DataCell _As3 = new DataCell();
		/// <summary> mm^2 Суммарная площадь Af,col для третьей инцидентной в анкерах плиты(фасонки)полосы INPUT </summary> 
		public DataCell As3
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _As3; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_As3 = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("As3");
			}
		}
		#endregion
  		#region As4
		private DataCell _As4 = new DataCell();
		/// <summary> mm^2 Суммарная площадь Af,col для четвертой инцидентной в анкерах плиты(фасонки)полосы INPUT </summary> 
		public DataCell As4
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _As4; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_As4 = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("As4");
			}
		}
		#endregion
  		#region As
		private DataCell _As = new DataCell();
		/// <summary> mm^2 Полная площадь сечения фасонки(плиты) OUTPUT(BraveRex.Common.ValueDistr2.FlanWidth*FlanThickness+All_summary_from_As1_4_maximum) </summary> 
		public DataCell As
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _As; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same clamp as the strip areas: a total of -5 is stored as 0, and 12.5 keeps the
				// cell passed in.
				_As = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("As");
			}
		}
		#endregion
  		#region Acc
		private DataCell _Acc = new DataCell();
		/// <summary> mm^2 Суммарная площадь сжатой полосы фасонки(плиты) OUTPUT(Summary_from_minimum_As1_4) </summary> 
		public DataCell Acc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Acc; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The compressed area is clamped the same way, so it reads as zero rather than
				// negative when no strip is compressed.
				_Acc = (double)value > 0 ? value : (DataCell)(0.0);
				OnPropertyChanged("Acc");
			}
		}
		#endregion
  		#region Eccentricity
		private DataCell _Eccentricity = new DataCell();
		/// <summary> mm INPUT,OUTPUT </summary> 
		public DataCell Eccentricity
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Eccentricity; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Eccentricity is signed and not clamped, since an offset of the centre of gravity
				// may lie on either side.
				_Eccentricity = value;
				OnPropertyChanged("Eccentricity");
			}
		}
		#endregion
  		#region EccentricityY
		/// <summary> mm e1 отклонение центра тяжести расчетной прочного сечения в первом направлении. Для центрального силового воздействия = 0. (назначается как наибольший из полученных EccentricityY,EccentricityZ для фасонок и плит) </summary> 
		public DataCell EccentricityY
		{
			// EccentricityY has no field of its own: it reads and writes the same backing field as
			// Eccentricity, so setting either one changes both.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Eccentricity; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Both names are raised, since both properties read the one field.
				_Eccentricity = value;
				OnPropertyChanged("Eccentricity");
				OnPropertyChanged("EccentricityY");
			}
		}
		#endregion
  		#region EccentricityZ
		private DataCell _EccentricityZ = new DataCell();
		/// <summary> mm e2 отклонение центра тяжести расчетной прочного сечения во втором направлении. Для центрального силового воздействия = 0. (назначается как наибольший из полученных EccentricityY,EccentricityZ для фасонок и плит) </summary> 
		public DataCell EccentricityZ
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _EccentricityZ; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_EccentricityZ = value;
				OnPropertyChanged("EccentricityZ");
			}
		}
		#endregion
  		#region Asmax
		private DataCell _Asmax = new DataCell();
		/// <summary> mm^2 As1-As4 - максимальные полосы , INPUT </summary> 
		public DataCell Asmax
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Asmax; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Unlike As1 to As4, the extreme strip values are stored without clamping, so a
				// negative value here stays negative.
				_Asmax = value;
				OnPropertyChanged("Asmax");
			}
		}
		#endregion
  		#region Asmin
		private DataCell _Asmin = new DataCell();
		/// <summary> mm^2 As1-As4 - минимальные полосы , INPUT </summary> 
		public DataCell Asmin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _Asmin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_Asmin = value;
				OnPropertyChanged("Asmin");
			}
		}
		#endregion
  		#region IsTension1
		/// <summary>
		/// The tension flags start as false and are stored as given, with no link to the areas.
		/// </summary>
		private bool _IsTension1;
		/// <summary> INPUT, Формула(5.37) </summary> 
		public bool IsTension1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _IsTension1; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_IsTension1 = value;
				OnPropertyChanged("IsTension1");
			}
		}
		#endregion
  		#region IsTension2
		private bool _IsTension2;
		/// <summary> INPUT, Формула(5.37) </summary> 
		public bool IsTension2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _IsTension2; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_IsTension2 = value;
				OnPropertyChanged("IsTension2");
			}
		}
		#endregion

    }
}
