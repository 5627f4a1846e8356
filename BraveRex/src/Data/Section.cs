/*
 * Section is a change-notifying record for one section: a type code, database and name, three
 * dimensions, unit strings and many DataCell values. Every property setter stores its value and
 * raises OnPropertyChanged. Several setters first skip the call when the value is unchanged.
 * FullName builds a display name from Name and the dimensions, and setting it replaces Name and
 * zeroes the dimensions. MSY, MSZ, Avy and Avz choose a formula by looking up Type in three
 * integer filter arrays. The four W properties divide IY or IZ by the smaller or the larger of two
 * distances. Members marked XmlIgnore are computed on demand and are skipped by XmlSerializer.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Data.SQLite;
using System.Text;
using System.Windows;
using System.Windows.Resources;
namespace BraveRex.Data
{
	[Serializable()]
	public partial class Section : BaseData
	{
		/// <summary>
		/// Type code that is tested against SectionHFilter, SectionCircleTubeFilter and
		/// SectionRectTubeFilter to pick a formula in MSY, MSZ, Avy and Avz.
		/// </summary>
		private int m_Type;

		public int Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				// Assigning the current value returns early, so no notification is raised.
				if (m_Type == value)
				return;
				
				m_Type = value;
				
				OnPropertyChanged("Type");
			}
		}
		private string m_Database;

		public string Database
		{
			get
			{
				return m_Database;
			}
			set
			{
				if (m_Database != value)
				{
                    m_Database = value;

                    OnPropertyChanged("Database");
				}
			}
		}
		private string m_Name;

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				if (m_Name != value)
				{
				
					m_Name = value;
					
                    OnPropertyChanged("Name");
				}
			}
		}
		
		[XmlIgnore()]
		public string FullName
		{
			get
			{
				// Trace: Name "N" with dims 100, 50, 0 gives "N" + WhiteSpace + "100x50x0". Dims
				// 100, 50, 5 give "100x50x5", and dims 100, 0, 5 give "100x5". When Dim1 is 0,
				// only the name is returned, whatever Dim2 and Dim3 hold.
				StringBuilder fullName = new StringBuilder(m_Name);
				if (m_Dim1 != 0)
				{
                    fullName.Append(Workspace.WhiteSpace);
					// double.ToString() uses the current culture, so fractional dimensions may
					// show a comma decimal separator.
					fullName.Append(m_Dim1.ToString());
					if (m_Dim2 != 0)
					{
                        fullName.Append(xSeparator);
						fullName.Append(m_Dim2.ToString());
						// The "x0" suffix is added only when Dim2 is set and Dim3 is zero. The
						// Dim3 block below then adds nothing.
						if (m_Dim3 == 0)
							fullName.Append(xWithZero);
					}
					if (m_Dim3 != 0)
					{
					    fullName.Append(xSeparator);
					    fullName.Append(m_Dim3.ToString());
					}
				}
	            return fullName.ToString();
			}
			set
			{
				// Null, empty, or the name already shown are all ignored. Any other value becomes
				// the plain Name, and the dimensions are cleared so that the getter returns
				// exactly that value.
				if (!String.IsNullOrEmpty(value) && value != FullName)
				{
					Name = value;
					// The chained assignment sets Dim3, then Dim2, then Dim1, and each raises its
					// own notification before FullName's. Changing Name or a Dim through its own
					// setter does not raise "FullName".
					Dim1 = Dim2 = Dim3 = 0;
					OnPropertyChanged("FullName");
				}
			}
		}
		/// <summary>
		/// Joins the dimension values in FullName.
		/// </summary>
		private static readonly string xSeparator = @"x";
		/// <summary>
		/// Appended after Dim2 when Dim3 is zero.
		/// </summary>
		private static readonly string xWithZero = @"x0";

		private string m_Description;

		public string Description
		{
			get
			{
				return m_Description;
			}
			set
			{
				if (m_Description != value)
				{
				
					m_Description = value;
					
                    OnPropertyChanged("Description");
				}
			}
		}
		
		private double m_Dim1;

		public double Dim1
		{
			get
			{
				return m_Dim1;
			}
			set
			{
				// Unlike Name or Type, the three Dim setters notify even when the value is
				// unchanged, as do all the DataCell setters below.
				m_Dim1 = value;
				
				OnPropertyChanged("Dim1");
			}
		}
		private double m_Dim2;

		public double Dim2
		{
			get
			{
				return m_Dim2;
			}
			set
			{
				m_Dim2 = value;
				
				OnPropertyChanged("Dim2");
			}
		}
		private double m_Dim3;

		public double Dim3
		{
			get
			{
				return m_Dim3;
			}
			set
			{
				m_Dim3 = value;
				
				OnPropertyChanged("Dim3");
			}
		}
		private string m_SectionDBUnits;

		public string SectionDBUnits
		{
			get
			{
				return m_SectionDBUnits;
			}
			set
			{
				if (m_SectionDBUnits != value)
				{
                    m_SectionDBUnits = value;

                    OnPropertyChanged("SectionDBUnits");
				}
			}
		}
		private string m_LengthDBUnits;

		public string LengthDBUnits
		{
			get
			{
				return m_LengthDBUnits;
			}
			set
			{
				if (m_LengthDBUnits != value)
				{
				    
                    m_LengthDBUnits = value;
					
                    OnPropertyChanged("LengthDBUnits");
				}
			}
		}
		private string m_WeightDBUnits;

		public string WeightDBUnits
		{
			get
			{
				return m_WeightDBUnits;
			}
			set
			{
				if (m_WeightDBUnits != value)
				{
				    
                    m_WeightDBUnits = value;
					
                    OnPropertyChanged("WeightDBUnits");
				}
			}
		}
		
		private DataCell m_H;

		public DataCell H
		{
			get
			{
				return m_H;
			}
			set
			{
				m_H = value;
				
				OnPropertyChanged("H");
			}
		}
		private DataCell m_B;

		public DataCell B
		{
			get
			{
				return m_B;
			}
			set
			{
				m_B = value;
				
				OnPropertyChanged("B");
			}
		}
		private DataCell m_EA;

		public DataCell EA
		{
			get
			{
				return m_EA;
			}
			set
			{
				m_EA = value;
				
				OnPropertyChanged("EA");
			}
		}
		private DataCell m_ES;

		public DataCell ES
		{
			get
			{
				return m_ES;
			}
			set
			{
				m_ES = value;
				
				OnPropertyChanged("ES");
			}
		}
		private DataCell m_B_2;

		public DataCell B_2
		{
			get
			{
				return m_B_2;
			}
			set
			{
				m_B_2 = value;
				
				OnPropertyChanged("B_2");
			}
		}
		private DataCell m_ES_2;

		public DataCell ES_2
		{
			get
			{
				return m_ES_2;
			}
			set
			{
				m_ES_2 = value;
				
				OnPropertyChanged("ES_2");
			}
		}
		private DataCell m_RA;

		public DataCell RA
		{
			get
			{
				return m_RA;
			}
			set
			{
				m_RA = value;
				
				OnPropertyChanged("RA");
			}
		}
		private DataCell m_RS;

		public DataCell RS
		{
			get
			{
				return m_RS;
			}
			set
			{
				m_RS = value;
				
				OnPropertyChanged("RS");
			}
		}
		private DataCell m_GAP;

		public DataCell GAP
		{
			get
			{
				return m_GAP;
			}
			set
			{
				m_GAP = value;
				
				OnPropertyChanged("GAP");
			}
		}
		private DataCell m_VY;

		public DataCell VY
		{
			get
			{
				return m_VY;
			}
			set
			{
				m_VY = value;
				
				OnPropertyChanged("VY");
			}
		}
		private DataCell m_VPY;

		public DataCell VPY
		{
			get
			{
				return m_VPY;
			}
			set
			{
				m_VPY = value;
				
				OnPropertyChanged("VPY");
			}
		}
		private DataCell m_VZ;

		public DataCell VZ
		{
			get
			{
				return m_VZ;
			}
			set
			{
				m_VZ = value;
				
				OnPropertyChanged("VZ");
			}
		}
		private DataCell m_VPZ;

		public DataCell VPZ
		{
			get
			{
				return m_VPZ;
			}
			set
			{
				m_VPZ = value;
				
				OnPropertyChanged("VPZ");
			}
		}
		private DataCell m_GAMMA;

		public DataCell GAMMA
		{
			get
			{
				return m_GAMMA;
			}
			set
			{
				m_GAMMA = value;
				
				OnPropertyChanged("GAMMA");
			}
		}
		private DataCell m_P1_L;

		public DataCell P1_L
		{
			get
			{
				return m_P1_L;
			}
			set
			{
				m_P1_L = value;
				
				OnPropertyChanged("P1_L");
			}
		}
		private DataCell m_P1_T;

		public DataCell P1_T
		{
			get
			{
				return m_P1_T;
			}
			set
			{
				m_P1_T = value;
				
				OnPropertyChanged("P1_T");
			}
		}
		private DataCell m_P2_L;

		public DataCell P2_L
		{
			get
			{
				return m_P2_L;
			}
			set
			{
				m_P2_L = value;
				
				OnPropertyChanged("P2_L");
			}
		}
		private DataCell m_P2_T;

		public DataCell P2_T
		{
			get
			{
				return m_P2_T;
			}
			set
			{
				m_P2_T = value;
				
				OnPropertyChanged("P2_T");
			}
		}
		private DataCell m_P3_L;

		public DataCell P3_L
		{
			get
			{
				return m_P3_L;
			}
			set
			{
				m_P3_L = value;
				
				OnPropertyChanged("P3_L");
			}
		}
		private DataCell m_P3_T;

		public DataCell P3_T
		{
			get
			{
				return m_P3_T;
			}
			set
			{
				m_P3_T = value;
				
				OnPropertyChanged("P3_T");
			}
		}
		private DataCell m_P4_L;

		public DataCell P4_L
		{
			get
			{
				return m_P4_L;
			}
			set
			{
				m_P4_L = value;
				
				OnPropertyChanged("P4_L");
			}
		}
		private DataCell m_P4_T;

		public DataCell P4_T
		{
			get
			{
				return m_P4_T;
			}
			set
			{
				m_P4_T = value;
				
				OnPropertyChanged("P4_T");
			}
		}
		private DataCell m_A_1;

		public DataCell A_1
		{
			get
			{
				return m_A_1;
			}
			set
			{
				m_A_1 = value;
				
				OnPropertyChanged("A_1");
			}
		}
		private DataCell m_A_2;

		public DataCell A_2
		{
			get
			{
				return m_A_2;
			}
			set
			{
				m_A_2 = value;
				
				OnPropertyChanged("A_2");
			}
		}
		private DataCell m_SURF;

		public DataCell SURF
		{
			get
			{
				return m_SURF;
			}
			set
			{
				m_SURF = value;
				
				OnPropertyChanged("SURF");
			}
		}
		private DataCell m_SX;

		public DataCell SX
		{
			get
			{
				return m_SX;
			}
			set
			{
				m_SX = value;
				
				OnPropertyChanged("SX");
			}
		}
		private DataCell m_IX;

		public DataCell IX
		{
			get
			{
				return m_IX;
			}
			set
			{
				m_IX = value;
				
				OnPropertyChanged("IX");
			}
		}
		private DataCell m_IY;

		public DataCell IY
		{
			get
			{
				return m_IY;
			}
			set
			{
				m_IY = value;
				
				OnPropertyChanged("IY");
			}
		}
		private DataCell m_IZ;

		public DataCell IZ
		{
			get
			{
				return m_IZ;
			}
			set
			{
				m_IZ = value;
				
				OnPropertyChanged("IZ");
			}
		}
		private DataCell m_TORS;

		public DataCell TORS
		{
			get
			{
				return m_TORS;
			}
			set
			{
				m_TORS = value;
				
				OnPropertyChanged("TORS");
			}
		}
		private DataCell m_SY;

		public DataCell SY
		{
			get
			{
				return m_SY;
			}
			set
			{
				m_SY = value;
				
				OnPropertyChanged("SY");
			}
		}
		private DataCell m_SZ;

		public DataCell SZ
		{
			get
			{
				return m_SZ;
			}
			set
			{
				m_SZ = value;
				
				OnPropertyChanged("SZ");
			}
		}
		private DataCell m_MSY;

        public DataCell MSY
        {
            get
            {
                // The first filter that contains Type decides the result. A nonzero stored value
                // is always returned as is. A zero is replaced by a computed DataCell that is
                // never written back, so it is recomputed on every read. Example for the first
                // branch: H=200, B=100, ES=10, EA=6 gives 10*100*190 + 6*180²/4 = 190000 + 48600 =
                // 238600.
                if (SectionHFilter.Contains(Type))
                    return m_MSY.Value != 0 ? m_MSY :
                        new DataCell((double)ES * (double)B * ((double)H - (double)ES) + (double)EA * Math.Pow((double)H - 2 * (double)ES, 2) / 4);
                // Example: H=100, ES=5 gives (100³ − 90³)/6 = 271000/6 ≈ 45166.7. B and EA are not
                // used in this branch.
                if (SectionCircleTubeFilter.Contains(Type))
                    return m_MSY.Value != 0 ? m_MSY :
                        new DataCell((Math.Pow((double)H, 3) - Math.Pow((double)H - (double)ES * 2, 3)) / 6);
                // Uses the outer B×H block minus the inner block that is reduced by 2·EA and 2·ES,
                // divided by 4.
                if (SectionRectTubeFilter.Contains(Type))
                    return m_MSY.Value != 0 ? m_MSY :
                        new DataCell(((double)B * Math.Pow((double)H, 2) - ((double)B - (double)EA * 2) * Math.Pow((double)H - (double)ES * 2, 2)) / 4);
                // When Type is in no filter, the stored value is returned even if it is zero.
                return m_MSY;
            }
            set
            {
                m_MSY = value;
                
                OnPropertyChanged("MSY");
            }
        }
		private DataCell m_MSZ;

        public DataCell MSZ
        {
            get
            {
                // Example: H=200, B=100, ES=10, EA=6 gives 10*100²/2 + 180*6²/4 = 50000 + 1620 =
                // 51620.
                if (SectionHFilter.Contains(Type))
                    return m_MSZ.Value != 0 ? m_MSZ :
                        new DataCell((double)ES * Math.Pow((double)B, 2) / 2 + ((double)H - 2 * (double)ES) * Math.Pow((double)EA, 2) / 4);
                // Mirrors the MSY circle formula using B and EA in place of H and ES.
                if (SectionCircleTubeFilter.Contains(Type))
                    return m_MSZ.Value != 0 ? m_MSZ :
                        new DataCell((Math.Pow((double)B, 3) - Math.Pow((double)B - (double)EA * 2, 3)) / 6);
                // The MSY rectangular formula with the roles of B/EA and H/ES swapped.
                if (SectionRectTubeFilter.Contains(Type))
                    return m_MSZ.Value != 0 ? m_MSZ :
                        new DataCell(((double)H * Math.Pow((double)B, 2) - ((double)H - (double)ES * 2) * Math.Pow((double)B - (double)EA * 2, 2)) / 4);
                return m_MSZ;
            }
            set
            {
                m_MSZ = value;
                
                OnPropertyChanged("MSZ");
            }
        }
		private DataCell m_SHEAR_QY;

		public DataCell SHEAR_QY
		{
			get
			{
				return m_SHEAR_QY;
			}
			set
			{
				m_SHEAR_QY = value;
				
				OnPropertyChanged("SHEAR_QY");
			}
		}
		private DataCell m_SHEAR_QZ;

		public DataCell SHEAR_QZ
		{
			get
			{
				return m_SHEAR_QZ;
			}
			set
			{
				m_SHEAR_QZ = value;
				
				OnPropertyChanged("SHEAR_QZ");
			}
		}
		private DataCell m_MASS;

		public DataCell MASS
		{
			get
			{
				return m_MASS;
			}
			set
			{
				m_MASS = value;
				
				OnPropertyChanged("MASS");
			}
		}
		private DataCell m_IOMEGA;

		public DataCell IOMEGA
		{
			get
			{
				return m_IOMEGA;
			}
			set
			{
				m_IOMEGA = value;
				
				OnPropertyChanged("IOMEGA");
			}
		}
		private bool m_IS_THIN;

		public bool IS_THIN
		{
			get
			{
				return m_IS_THIN;
			}
			set
			{
				m_IS_THIN = value;
				
				OnPropertyChanged("IS_THIN");
			}
		}
		
        [XmlIgnore()]
        public DataCell Avy
        {
            get
            {
                // Only the lambda that matches Type's filter is evaluated, and no stored value
                // exists to fall back on. Example for the first branch: SX=5000, B=100, ES=10,
                // EA=6, RA=12 gives 5000 − 2000 + 30*10 = 3300.
                Func<double, double, double, double, double, double> Abox = (A, b, tf, tw, r) => A - 2 * b * tf + (tw + 2 * r) * tf;
                Func<double, double> Apipe = A => 2 * A / Math.PI;
                Func<double, double, double, double> Aw = (A, h, b) => A * h / (h + b);
                if (SectionHFilter.Contains(Type))
                    return (DataCell)Abox((double)SX, (double)B, (double)ES, (double)EA, (double)RA);
                // Example: SX=1000 gives 2000/π ≈ 636.6.
                if (SectionCircleTubeFilter.Contains(Type))
                    return (DataCell)Apipe((double)SX);
                // Example: SX=1000, H=200, B=100 gives 1000*200/300 ≈ 666.7. Avz takes the other
                // 333.3, so for these types Avy + Avz equals SX.
                if (SectionRectTubeFilter.Contains(Type))
                    return (DataCell)Aw((double)SX, (double)H, (double)B);
                // Types in no filter get 0.
                return (DataCell)0d;
            }
        }

        [XmlIgnore()]
        public DataCell Avz
        {
            get
            {
                // Example: SX=5000, H=200, ES=10, EA=6, RA=12 gives 5000 − 1200 + 2*22*6 = 4064.
                Func<double, double, double, double, double, double> Aboxy = (A, h, tf, tw, r) => A - h * tw + 2 * (tf + r) * tw;
                Func<double, double> Apipe = A => 2 * A / Math.PI;
                // The arguments are passed as (SX, B, H), so this gives SX*B/(B+H).
                Func<double, double, double, double> Aw = (A, b, h) => A * b / (b + h);
                if (SectionHFilter.Contains(Type))
                    return (DataCell)Aboxy((double)SX, (double)H, (double)ES, (double)EA, (double)RA);
                if (SectionCircleTubeFilter.Contains(Type))
                    return (DataCell)Apipe((double)SX);
                if (SectionRectTubeFilter.Contains(Type))
                    return (DataCell)Aw((double)SX, (double)B, (double)H);
                return (DataCell)0d;
            }
        }

        [XmlIgnore()]
        public DataCell Wyp
        {
            get
            {
                // Dividing by the smaller distance gives the larger of the two results. Example:
                // IY=1000, VPZ=4, VZ=5 gives 250, while Wym gives 200. A zero distance yields
                // Infinity, or NaN when IY is also 0, under double arithmetic.
                return (DataCell)((double)IY / Math.Min((double)VPZ, (double)VZ));
            }
        }
        [XmlIgnore()]
        public DataCell Wym
        {
            get
            {
                // Uses the larger of VPZ and VZ, so it is never greater than Wyp for positive
                // inputs.
                return (DataCell)((double)IY / Math.Max((double)VPZ, (double)VZ));
            }
        }
        [XmlIgnore()]
        public DataCell Wzp
        {
            get
            {
                // Same scheme as Wyp, using IZ with VPY and VY.
                return (DataCell)((double)IZ / Math.Min((double)VPY, (double)VY));
            }
        }
        [XmlIgnore()]
        public DataCell Wzm
        {
            get
            {
                // Larger of VPY and VY, the counterpart of Wym.
                return (DataCell)((double)IZ / Math.Max((double)VPY, (double)VY));
            }
        }

        private int[] SectionHFilter
        {
            get
            {
                // A new array is built on each read. Its codes, including −1, do not overlap those
                // of the other two filters, so a Type matches at most one branch in the getters
                // that test them in turn.
                return new int[] { -1, 10, 11, 12, 13, 14, 15, 20, 21, 22, 23, 24, 25, 30 };
            }
        }

        private int[] SectionCircleTubeFilter
        {
            get
            {
                // Holds the single code 36.
                int[] karray = new int[1];
                karray[0] = 36;
                return karray;
            }
        }

        /// <summary>
        /// The rectangular tube types (the D shapes of the profile drawing).
        /// </summary>
        private int[] SectionRectTubeFilter
        {
            get
            {
                // Like the other filters, this returns a new array on every access.
                return new int[] { 31, 35, 47 };
            }
        }

        /// <summary>
        /// Lists and other text displays show the composed FullName rather than the type name.
        /// </summary>
        override public string ToString() => FullName;
    }
}
