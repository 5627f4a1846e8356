/*
 * Describes one reinforcement section along a member: its index, its position, extreme values held
 * in DataCell fields, area and result data, and four condition flags. It also records the reasons
 * the section exists as a bit set. Each setter raises property-change notifications. Reason
 * changes also refresh the derived Name, Section and IsCharacteristic values. Sections sort with
 * characteristic ones first and then by index, while positions are compared with a fixed geometric
 * tolerance.
 */
using System;
using System.Text;
using BraveRex.Data;
using BraveRex.Converters;

namespace EC2.Data
{
	public partial class ReinforcementSection : BaseData, IComparable<ReinforcementSection>, ICloneable, IUnitUpDate
	{
		#region ClassVersion
		public ClassVersion<ReinforcementSection> _ReinforcementSectionVersion = new ClassVersion<ReinforcementSection>();

		public static uint CurrentVersion
		{
			get
			{
				return 3;
			}
		}
		#endregion

		/// <summary>
		/// Each value is a distinct bit, so several reasons can be stored together in _reason and
		/// tested with bitwise AND.
		/// </summary>
		public enum Reason
		{
			CharEnding = 1,
			CharExtremum = 2,
			UserPosition = 4,
			UserDivision = 8
		}

		public static readonly Reason NoReason = 0;
		/// <summary>
		/// These masks group the flags. For example, CharReason is 1|2 = 3 and AnyReason is 15.
		/// </summary>
		public static readonly Reason CharReason = Reason.CharEnding | Reason.CharExtremum;
		public static readonly Reason UserReason = Reason.UserPosition | Reason.UserDivision;
		public static readonly Reason AutoReason = CharReason;
		public static readonly Reason AnyReason = CharReason | UserReason;

		private static readonly String NameString = "({0})";
		private static readonly String SectionFormat = "({0})-({1})      {2:#0.00 m}";

		#region Members

		/// <summary>
		/// This tolerance is used by ComparePositions. Positions closer than it count as the same.
		/// </summary>
		private static Double GEOMETRIC_EPSILON = BraveRex.Converters.Units.MilliToValue(1);

		// Indice de section
		private int _sectionIndex;

		// Raison de la section
		private ReinforcementSection.Reason _reason = NoReason;

		// Position longitudinale
		private DataCell _Position = new DataCell(0.0);

		// Extrémums M1
		private DataCell _M1 = new DataCell();

		// Extrémums M2
		private DataCell _M2 = new DataCell();

		// Extrémums Mk1
		private DataCell _Mk1 = new DataCell();

		// Extrémums Mk2
		private DataCell _Mk2 = new DataCell();

		// Données sur les armatures
		private AreaData _Area = new AreaData();

		// Résultats pour les armatures
		private ResultData _Result = new ResultData();

		// Conditions
		private Boolean[] _Conditions = new Boolean[4];

		#endregion

		#region Constructors

		/// <summary>
		/// Construit une section d'armature vide
		/// </summary>
		public ReinforcementSection()
		{
		}

		/// <summary>
		/// Construit une section d'armature avec un index, une position et un raison donnés
		/// </summary>
		/// <param name="sectionIndex"></param>
		/// <param name="position"></param>
		/// <param name="reason"></param>
		/// <summary>
		/// Copy of another section (Clone): its own cells, area and result.
		/// </summary>
		public ReinforcementSection(ReinforcementSection other)
		{
			this._sectionIndex = other._sectionIndex;
			this._reason = other._reason;
			// Each member is cloned through DeepCloner, so editing a clone's cells, area or result
			// does not affect the source section.
			this._Position = DeepCloner.XMLClone(other._Position);
			this._M1 = DeepCloner.XMLClone(other._M1);
			this._M2 = DeepCloner.XMLClone(other._M2);
			this._Mk1 = DeepCloner.XMLClone(other._Mk1);
			this._Mk2 = DeepCloner.XMLClone(other._Mk2);
			this._Area = DeepCloner.XMLClone(other._Area);
			this._Result = DeepCloner.XMLClone(other._Result);
			// The condition array is copied, so the clone's Condition setters write to their own
			// array.
			this._Conditions = (Boolean[])other._Conditions.Clone();
		}

		public ReinforcementSection(int sectionIndex, Double position, Reason reason)
		{
			this._sectionIndex = sectionIndex;
			// AddReason only accepts a single defined flag. Passing a combination such as
			// CharReason (3) leaves _reason at NoReason.
			this._Position = (DataCell)position;
			AddReason(reason);
			this.OnPropertyChanged("Index");
			this.OnPropertyChanged("Position");
		}

		#endregion

		/// <summary>
		/// Raises notifications for every property that is derived from _reason or the index.
		/// </summary>
		private void FirePropertiesChanged()
		{
			this.OnPropertyChanged("IsCharacteristic");
			this.OnPropertyChanged("Name");
			this.OnPropertyChanged("Section");
			OnPropertyChanged("CombinedReason");
		}

		#region Summary

		public Int32 Index
		{
			get
			{
				return this._sectionIndex;
			}
			set
			{
				this._sectionIndex = value;
				OnPropertyChanged("Index");
				OnPropertyChanged("Name");
				OnPropertyChanged("Section");
			}
		}

		public Int32 CombinedReason
		{
			get { return (Int32)this._reason; }
			// The setter stores any integer without checking it, unlike AddReason.
			set
			{
				this._reason = (Reason)value;
				FirePropertiesChanged();
			}
		}

		public Boolean HasReason(Reason reason)
		{
			// This is true if any bit overlaps, not all of them. For example,
			// HasReason(CharReason) is true when only CharEnding is set.
			return ((reason & _reason) != 0);
		}

		public Boolean AddReason(Reason reason)
		{
			// Enum.IsDefined rejects combined values, so only one flag is added per call. An
			// already present flag returns false without raising events.
			if (!Enum.IsDefined(typeof(Reason), reason) || this.HasReason(reason))
			{
				return false;
			}
			else
			{
				this._reason |= reason;
				this.FirePropertiesChanged();

				return true;
			}
		}

		public Boolean RemoveReasons(Reason reason)
		{
			// Bit 1 (CharEnding) is cleared from the request, so this method never removes
			// CharEnding. For example, passing 3 removes only CharExtremum.
			reason = reason & (Reason)~1;
			// Returns false when nothing removable is both requested and present, and raises no
			// events in that case.
			if (reason == 0 || (reason & _reason) == 0)
			{
				return false;
			}
			else
			{
				this._reason &= ~reason;
				this.FirePropertiesChanged();

				return true;
			}
		}

		public Boolean IsCharacteristic
		{
			// This is true for either characteristic flag, even when user flags are also set.
			get { return this.HasReason(CharReason); }
		}

		public static Boolean IsCharacteristicReason(Reason reason)
		{
			// Unlike IsCharacteristic, this requires at least one characteristic bit and no user
			// bit. For example, 5 (CharEnding|UserPosition) gives false.
			return (((reason & CharReason) != 0) && ((reason & UserReason) == 0));
		}

		#endregion

		#region Properties

		public String Name
		{
			// The name depends on both Index and IsCharacteristic, which is why changes to either
			// raise "Name".
			get { return Strings.NumberToAAA(this.Index, this.IsCharacteristic); }
		}

		public String Section
		{
			get
			{
				String name = Name;
				// NameString has a single placeholder, so only the first argument appears. For
				// example, name "A" gives "(A)".
				return String.Format(NameString, name, name);
			}
		}

		public DataCell Position
		{
			get { return this._Position; }
			set
			{
				this._Position = value;
				this.OnPropertyChanged("Position");
			}
		}

		public DataCell M1
		{
			get { return this._M1; }
			set
			{
				this._M1 = value;
				this.OnPropertyChanged("M1");
			}
		}

		public DataCell M2
		{
			get { return this._M2; }
			set
			{
				this._M2 = value;
				this.OnPropertyChanged("M2");
			}
		}

		public DataCell Mk1
		{
			get { return this._Mk1; }
			set
			{
				this._Mk1 = value;
				this.OnPropertyChanged("Mk1");
			}
		}

		public DataCell Mk2
		{
			get { return this._Mk2; }
			set
			{
				this._Mk2 = value;
				this.OnPropertyChanged("Mk2");
			}
		}

		public AreaData Area
		{
			get { return this._Area; }
			set
			{
				this._Area = value;
				this.OnPropertyChanged("Area");
			}
		}

		public ResultData Result
		{
			get { return this._Result; }
			set
			{
				this._Result = value;
				this.OnPropertyChanged("Result");
			}
		}

		/// <summary>
		/// Condition1 to Condition4 map to slots 0 to 3 of the four-element _Conditions array.
		/// </summary>
		public Boolean Condition1
		{
			get { return this._Conditions[0]; }
			set
			{
				this._Conditions[0] = value;
				this.OnPropertyChanged("Condition1");
			}
		}

		public Boolean Condition2
		{
			get { return this._Conditions[1]; }
			set
			{
				this._Conditions[1] = value;
				this.OnPropertyChanged("Condition2");
			}
		}

		public Boolean Condition3
		{
			get { return this._Conditions[2]; }
			set
			{
				this._Conditions[2] = value;
				this.OnPropertyChanged("Condition3");
			}
		}

		public Boolean Condition4
		{
			get { return this._Conditions[3]; }
			set
			{
				this._Conditions[3] = value;
				this.OnPropertyChanged("Condition4");
			}
		}

		#endregion

		public Int32 CompareTo(ReinforcementSection other)
		{
			if (other == null)
			{
				// A null other sorts before this section.
				return 1;
			}

			if (this.IsCharacteristic != other.IsCharacteristic)
			{
				// Characteristic sections sort ahead of all others, whatever their index.
				return this.IsCharacteristic ? -1 : 1;
			}

			if (this._sectionIndex == other._sectionIndex)
			{
				return 0;
			}

			// Within the same characteristic group, sections are ordered by ascending index.
			// Position is not used.
			return (this._sectionIndex > other._sectionIndex) ? 1 : -1;
		}

		public static Int32 ComparePositions(Double pos1, Double pos2)
		{
			// If the tolerance were 0.001, then 2.0005 compared with 2.0 returns 0, and 1.998
			// returns -1.
			if (pos1 < pos2 - GEOMETRIC_EPSILON)
			{
				return -1;
			}
			if (pos1 > pos2 + GEOMETRIC_EPSILON)
			{
				return 1;
			}

			return 0;
		}

		public Int32 ComparePosition(Double pos)
		{
			return ReinforcementSection.ComparePositions((Double)this._Position, pos);
		}

		public Int32 ComparePosition(ReinforcementSection section)
		{
			// The argument must not be null, because its _Position is read directly.
			return ReinforcementSection.ComparePositions((Double)this._Position, (Double)section._Position);
		}

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendFormat(SectionFormat, Name, Name, Position);

			// Appends each set flag in enum order. For example, a _reason of 5 adds "; CharEnding;
			// UserPosition".
			foreach (Reason reason in Enum.GetValues(typeof(Reason)))
			{
				if ((reason & _reason) != 0)
				{
					builder.AppendFormat("; {0}", reason.ToString());
				}
			}

			return builder.ToString();
		}

		public Object Clone()
		{
			return new ReinforcementSection(this);
		}

		public void UnitUpDate()
		{
			// Notifies listeners of Value and Position after a unit change. Nothing is recomputed
			// here.
			this.OnPropertyChanged("Value");
			OnPropertyChanged("Position");
		}
	}
}
