/*
 * Holds the values of one reinforcement zone, and each setter raises a property-changed notice
 * through BaseData so bound views refresh. The Zone label is derived from the index. Clone builds
 * a new zone with the same saved values and leaves Start and End unset.
 */
using System;
using BraveRex.Data;
using BraveRex.Common;

namespace EC2.Data
{
	public class ReinforcementZone : BaseData, ICloneable, IUnitUpDate
	{
		private static readonly string ZONE_STRING = "ZONE ";

		private int _index;

		private DataCell _length;

		private DataCell _asI;

		private DataCell _v;

		private int _number;

		private DataCell _spacing;

		private DataCell _ro;

		private ShearData _shear;

		/// <summary>
		/// Each DataCell field starts at zero except Ro, which uses DataCell's parameterless
		/// constructor. The index starts at 1 and Number at 0.
		/// </summary>
		public ReinforcementZone()
		{
			_length = new DataCell(0.0);
			_asI = new DataCell(0.0);
			_v = new DataCell(0.0);
			_spacing = new DataCell(0.0);
		    _ro = new DataCell();
		    _index = 1;
		    _shear = new ShearData();
		}

		/// <summary>
		/// Runs the default constructor first so every field exists, then sets the index through
		/// the property so its notices are raised.
		/// </summary>
		public ReinforcementZone(int index)
			:this()
		{
			Index = index;
		}

		public int Index
		{
			get { return _index; }
			// Zone is computed from _index, so both names are raised; otherwise a view showing the
			// label would keep the old one.
			set
			{
				_index = value;
				OnPropertyChanged("Index");
				OnPropertyChanged("Zone");
			}
		}

		public string Zone
		{
			get
			{
				return BraveRex.Converters.Strings.NumberToRoman(_index, true);
			}
		}

		public DataCell Length
		{
			get { return _length; }
			set
			{
				_length = value;
				OnPropertyChanged("Length");
			}
		}

		/// <summary>
		/// Where the zone begins and ends along the member. The zones lie end to end from the
		/// member's start, so the beam drawing sets these on its copies from the lengths; they are
		/// not saved.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public DataCell Start { get; set; }

		[System.Xml.Serialization.XmlIgnore]
		public DataCell End { get; set; }

		public DataCell AsI
		{
			get { return _asI; }
			set
			{
				// A negative value is dropped silently: the old value stays and no notice is
				// raised.
				if((double)value < 0.0)
				{
					return;
				}
				_asI = value;
				OnPropertyChanged("AsI");
			}
		}

		public DataCell V
		{
			get { return _v; }
			set
			{
				_v = value;
				OnPropertyChanged("V");
			}
		}

        public int Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnPropertyChanged("Number");
            }
        }

        public DataCell Spacing
        {
            get { return _spacing; }
            set
            {
                _spacing = value;
                OnPropertyChanged("Spacing");
            }
        }

		public DataCell Ro
		{
			get { return _ro; }
			set
			{
				_ro = value;
				OnPropertyChanged("Ro");
			}
		}

		public ShearData Shear
		{
			get { return _shear; }
			set
			{
				_shear = value;
				OnPropertyChanged("Shear");
			}
		}

		#region IClonable Members

		/// <summary>
		/// Values pass through the setters, so notices fire on the new zone. Start and End are not
		/// copied.
		/// </summary>
		public object Clone()
		{
			var zone = new ReinforcementZone();
			zone.Index = Index;
			zone.AsI = AsI;
			zone.V = V;
			zone.Number = Number;
			zone.Length = Length;
			zone.Spacing = Spacing;
			zone.Ro = Ro;
			zone.Shear = Shear;
			return zone;
		}

		#endregion

		#region Overrides

		public override string ToString()
		{
			return string.Format(ZONE_STRING, System.Math.Round((double)_length, 3), System.Math.Round((double)_spacing, 3));
		}

		#endregion

		#region IUnitUpDate Members

		/// <summary>
		/// Raises one property-changed notice under the name LengthStr and changes no value.
		/// </summary>
		public void UnitUpDate()
		{
			OnPropertyChanged("LengthStr");
		}

		#endregion
	}
}
