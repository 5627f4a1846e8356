/*
 * Holds one reinforcement section of a column: its index, position, a set of reason flags, moment
 * and normal-force cells, an area, two results and four condition flags. Every property setter
 * raises a property-change notification through OnPropertyChanged. Changes to the index or the
 * reasons also notify the properties derived from them, such as Name and Section. CompareTo orders
 * sections by reason and index, while the position comparisons treat values within a fixed
 * tolerance as equal. Clone goes through the copy constructor, which XML-clones each cell, the
 * area and both results.
 */
using BraveRex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using EC2.Math;
using BraveRex.Converters;
namespace EC2.Data
{
    public partial class ColumnReinforcementSection: BaseData, 
      IComparable <ColumnReinforcementSection>, ICloneable, 
      IUnitUpDate
    {
      /// <summary>
      /// Hook for another part of this class; none implements it, so the call does nothing.
      /// </summary>
      partial void Initialize(ColumnReinforcementSection section);

      public ClassVersion<ColumnReinforcementSection> _ReinforcementSectionVersion;

      public static readonly Reason NoReason = 0;
      /// <summary>
      /// Flags that mark a section as characteristic; CharReason and UserReason are the masks that
      /// HasReason, IsCharacteristic and IsCharacteristicReason test against.
      /// </summary>
      public static readonly Reason CharReason = Reason.CharEnding | Reason.CharExtremum;
      public static readonly Reason UserReason = Reason.UserPosition | Reason.UserDivision;
      public static readonly Reason AutoReason = Reason.CharEnding | Reason.CharExtremum;
      public static readonly Reason AnyReason = CharReason | UserReason;

      private static readonly string SectionFormat = "{0}-{1}";
      private static readonly string ToStringFormat = "{0} {1}";
      private static readonly string ReasonFormat = " {0}";
      /// <summary>
      /// Half-width of the band in which ComparePositions treats two positions as equal; it is the
      /// value Units.MilliToValue returns for 1.
      /// </summary>
      private static double PositionTolerance = Units.MilliToValue(1d);

      private int _index;
      private Reason _reasons;
      private DataCell _position;
      private DataCell _m1;
      private DataCell _m1_z;
      private DataCell _m2;
      private DataCell _m_circ;
      private DataCell _m2_z;
      private DataCell _mk1;
      private DataCell _mk1_z;
      private DataCell _mk2;
      private DataCell _mk2_z;
      private AreaData _area;
      private DataCell _n;
      private ResultData _result;
      private ResultData _result_z;
      /// <summary>
      /// Backing store for Condition1 to Condition4, one slot each, so it is always created with
      /// length 4.
      /// </summary>
      private bool[] _conditions;

      public static uint CurrentVersion
      {
        get
        {
          return 3u;
        }
      }

      /// <summary>
      /// Starts at position 0 with no reasons, empty cells and all four conditions false, then
      /// calls the Initialize hook.
      /// </summary>
      public ColumnReinforcementSection()
      {
        _ReinforcementSectionVersion = new ClassVersion <
          ColumnReinforcementSection > ();
        _reasons = NoReason;
        _position = new DataCell(0d);
        _m1 = new DataCell();
        _m1_z = new DataCell();
        _m2 = new DataCell();
        _m_circ = new DataCell();
        _m2_z = new DataCell();
        _mk1 = new DataCell();
        _mk1_z = new DataCell();
        _mk2 = new DataCell();
        _mk2_z = new DataCell();
        _area = new AreaData();
        _n = new DataCell();
        _result = new ResultData();
        _result_z = new ResultData();
        _conditions = new bool[4];
        Initialize(this);
      }

      /// <summary>
      /// Copy of another section (Clone): its own cells, area and results.
      /// </summary>
      public ColumnReinforcementSection(ColumnReinforcementSection other)
      {
        // The new copy gets its own version object and does not call Initialize; the index and
        // reason flags are copied as values.
        _ReinforcementSectionVersion = new ClassVersion <
          ColumnReinforcementSection > ();
        _index = other._index;
        _reasons = other._reasons;
        _position = DeepCloner.XMLClone(other._position);
        _m1 = DeepCloner.XMLClone(other._m1);
        _m1_z = DeepCloner.XMLClone(other._m1_z);
        _m2 = DeepCloner.XMLClone(other._m2);
        _m_circ = DeepCloner.XMLClone(other._m_circ);
        _m2_z = DeepCloner.XMLClone(other._m2_z);
        _mk1 = DeepCloner.XMLClone(other._mk1);
        _mk1_z = DeepCloner.XMLClone(other._mk1_z);
        _mk2 = DeepCloner.XMLClone(other._mk2);
        _mk2_z = DeepCloner.XMLClone(other._mk2_z);
        _area = DeepCloner.XMLClone(other._area);
        _n = DeepCloner.XMLClone(other._n);
        _result = DeepCloner.XMLClone(other._result);
        _result_z = DeepCloner.XMLClone(other._result_z);
        // A shallow array clone is enough here because the elements are bools, so the copy's
        // conditions are independent of the source.
        _conditions = (bool[])other._conditions.Clone();
      }

      /// <summary>
      /// Builds a default section first, then overwrites the index and position. The position is
      /// converted through the explicit cast to DataCell.
      /// </summary>
      public ColumnReinforcementSection(int sectionIndex, double position,
        Reason reason)
      {
        _ReinforcementSectionVersion = new ClassVersion <
          ColumnReinforcementSection > ();
        _reasons = NoReason;
        _position = new DataCell(0d);
        _m1 = new DataCell();
        _m1_z = new DataCell();
        _m2 = new DataCell();
        _m_circ = new DataCell();
        _m2_z = new DataCell();
        _mk1 = new DataCell();
        _mk1_z = new DataCell();
        _mk2 = new DataCell();
        _mk2_z = new DataCell();
        _area = new AreaData();
        _n = new DataCell();
        _result = new ResultData();
        _result_z = new ResultData();
        _conditions = new bool[4];
        Initialize(this);
        _index = sectionIndex;
        _position = (DataCell)position;
        // AddReason accepts only a single defined flag, so a combined value such as 3 (CharEnding
        // | CharExtremum) leaves the section with no reasons.
        AddReason(reason);
        OnPropertyChanged("Index");
        OnPropertyChanged("Position");
      }

      /// <summary>
      /// Raises a notification for every property that is computed from _reasons. Name and Section
      /// depend on IsCharacteristic, so they change when the reason flags change.
      /// </summary>
      private void DoPropertyIsChanged()
      {
        OnPropertyChanged("IsCharacteristic");
        OnPropertyChanged("Name");
        OnPropertyChanged("Section");
        OnPropertyChanged("CombinedReason");
      }

      public int Index
      {
        get
        {
          return _index;
        }
        set
        {
          // Name and Section are built from _index, so they are notified along with Index.
          _index = value;
          OnPropertyChanged("Index");
          OnPropertyChanged("Name");
          OnPropertyChanged("Section");
        }
      }

      public int CombinedReason
      {
        get
        {
          return (int)_reasons;
        }
        // Takes any int as the raw flag set, with no check against the defined flags, unlike
        // AddReason.
        set
        {
          _reasons = (Reason)value;
          DoPropertyIsChanged();
        }
      }

      public bool HasReason(Reason reason)
      {
        // True if any bit of the mask is set, not all of them. For example, HasReason(CharReason)
        // is true when only CharExtremum is set.
        return (reason & _reasons) != 0;
      }

      public bool AddReason(Reason reason)
      {
        // Enum.IsDefined is false for combined flags such as 5, so only one named flag can be
        // added per call.
        if (!Enum.IsDefined(typeof(Reason), reason))
        {
          return false;
        }
        // Returns false without raising notifications when the flag is already present.
        if (HasReason(reason))
        {
          return false;
        }
        _reasons |= reason;
        DoPropertyIsChanged();
        return true;
      }

      public bool RemoveReasons(Reason reason)
      {
        if ((reason & _reasons) == 0)
        {
          return false;
        }
        // Clears every bit of the mask. For example, _reasons 5 (CharEnding | UserPosition) minus
        // mask 3 (CharReason) leaves 4 (UserPosition).
        _reasons = (Reason)((int)_reasons & ~(int)reason);
        DoPropertyIsChanged();
        return true;
      }

      public bool IsCharacteristic
      {
        get
        {
          // True as soon as either characteristic flag is set, even when user flags are also set.
          return HasReason(CharReason);
        }
      }

      /// <summary>
      /// Stricter than IsCharacteristic: the flags must contain a characteristic bit and no user
      /// bit. For example, 1 gives true and 5 gives false.
      /// </summary>
      public static bool IsCharacteristicReason(Reason reason)
      {
        return (reason & CharReason) != 0 && (reason & UserReason) == 0;
      }

      public string Name
      {
        get
        {
          return Strings.NumberToAAA(_index, IsCharacteristic);
        }
      }

      public string Section
      {
        get
        {
          string name = Name;
          // Both placeholders of SectionFormat take the same name, so the result reads as
          // name-name.
          return string.Format(SectionFormat, name, name);
        }
      }

      public DataCell Position
      {
        get
        {
          return _position;
        }
        set
        {
          _position = value;
          OnPropertyChanged("Position");
        }
      }

      public DataCell M1
      {
        get
        {
          return _m1;
        }
        set
        {
          _m1 = value;
          OnPropertyChanged("M1");
        }
      }

      public DataCell M1_z
      {
        get
        {
          return _m1_z;
        }
        set
        {
          _m1_z = value;
          OnPropertyChanged("M1_z");
        }
      }

      public DataCell M2
      {
        get
        {
          return _m2;
        }
        set
        {
          _m2 = value;
          OnPropertyChanged("M2");
        }
      }

      public DataCell M_circ
      {
        get
        {
          return _m_circ;
        }
        set
        {
          _m_circ = value;
          OnPropertyChanged("M_circ");
        }
      }

      public DataCell M2_z
      {
        get
        {
          return _m2_z;
        }
        set
        {
          _m2_z = value;
          OnPropertyChanged("M2_z");
        }
      }

      public DataCell Mk1
      {
        get
        {
          return _mk1;
        }
        set
        {
          _mk1 = value;
          OnPropertyChanged("Mk1");
        }
      }

      public DataCell Mk1_z
      {
        get
        {
          return _mk1_z;
        }
        set
        {
          _mk1_z = value;
          OnPropertyChanged("Mk1_z");
        }
      }

      public DataCell Mk2
      {
        get
        {
          return _mk2;
        }
        set
        {
          _mk2 = value;
          OnPropertyChanged("Mk2");
        }
      }

      public DataCell Mk2_z
      {
        get
        {
          return _mk2_z;
        }
        set
        {
          _mk2_z = value;
          OnPropertyChanged("Mk2_z");
        }
      }

      public AreaData Area
      {
        get
        {
          return _area;
        }
        set
        {
          _area = value;
          OnPropertyChanged("Area");
        }
      }

      public DataCell N
      {
        get
        {
          return _n;
        }
        set
        {
          _n = value;
          OnPropertyChanged("N");
        }
      }

      public ResultData Result
      {
        get
        {
          return _result;
        }
        set
        {
          _result = value;
          OnPropertyChanged("Result");
        }
      }

      public ResultData Result_z
      {
        get
        {
          return _result_z;
        }
        set
        {
          _result_z = value;
          OnPropertyChanged("Result_z");
        }
      }

      /// <summary>
      /// Condition1 to Condition4 each read and write one slot of _conditions, from index 0 to 3,
      /// and notify under their own names.
      /// </summary>
      public Boolean Condition1
      {
        get
        {
          return _conditions[0];
        }
        set
        {
          _conditions[0] = value;
          OnPropertyChanged("Condition1");
        }
      }

      public Boolean Condition2
      {
        get
        {
          return _conditions[1];
        }
        set
        {
          _conditions[1] = value;
          OnPropertyChanged("Condition2");
        }
      }

      public Boolean Condition3
      {
        get
        {
          return _conditions[2];
        }
        set
        {
          _conditions[2] = value;
          OnPropertyChanged("Condition3");
        }
      }

      public Boolean Condition4
      {
        get
        {
          return _conditions[3];
        }
        set
        {
          _conditions[3] = value;
          OnPropertyChanged("Condition4");
        }
      }

      public int CompareTo(ColumnReinforcementSection other)
      {
        // A null argument sorts before this section.
        if (other == null)
        {
          return 1;
        }
        bool isCharacteristic = IsCharacteristic;
        // Characteristic sections sort before non-characteristic ones, whatever their indices.
        if (isCharacteristic != other.IsCharacteristic)
        {
          return isCharacteristic ? -1 : 1;
        }
        if (_index == other._index)
        {
          return 0;
        }
        // Within the same group, sections sort by ascending index; equal indices compare as 0.
        if (_index <= other._index)
        {
          return -1;
        }
        return 1;
      }

      public static int ComparePositions(double pos1, double pos2)
      {
        // Returns -1 or 1 only when the positions differ by more than PositionTolerance. For
        // example, pos1 = pos2 + 0.5 × tolerance gives 0. Because of this band, equality is not
        // transitive: a equals b and b equals c do not imply that a equals c.
        if (pos1 < pos2 - PositionTolerance)
        {
          return -1;
        }
        if (pos1 > pos2 + PositionTolerance)
        {
          return 1;
        }
        return 0;
      }

      public int ComparePosition(double pos)
      {
        // Compares this section's position, converted to double, with a raw position under the
        // same tolerance.
        return ComparePositions((double)_position, pos);
      }

      public int ComparePosition(ColumnReinforcementSection section)
      {
        return ComparePositions((double)_position,
          (double)section._position);
      }

      public override string ToString()
      {
        StringBuilder ret = new StringBuilder();
        // Writes Section, then the position, separated by a space, then appends the name of each
        // set flag. For example, reasons 3 add " CharEnding CharExtremum".
        ret.AppendFormat(ToStringFormat, Section, _position);
        // Enum.GetValues lists the four single flags, so each set bit is printed once.
        foreach (Reason reason in Enum.GetValues(typeof(Reason)))
        {
          if ((reason & _reasons) == 0)
          {
            continue;
          }
          ret.AppendFormat(ReasonFormat, reason.ToString());
        }
        return ret.ToString();
      }

      public Object Clone()
      {
        // Returns a copy built by the copy constructor, so changes to the clone's cells do not
        // reach this section.
        return new ColumnReinforcementSection(this);
      }

      /// <summary>
      /// Re-raises change notifications for N, the two moments, their _z variants and M_circ, so
      /// listeners read these values again. Mk1, Mk2, Area and both results are not notified here.
      /// </summary>
      public void UnitUpDate()
      {
        OnPropertyChanged("N");
        OnPropertyChanged("M1");
        OnPropertyChanged("M2");
        OnPropertyChanged("M1_z");
        OnPropertyChanged("M2_z");
        OnPropertyChanged("M_circ");
      }

      /// <summary>
      /// Each member is a single bit, so members combine with | into the set held in _reasons. The
      /// low two bits are the characteristic reasons and the next two are the user reasons.
      /// </summary>
      public enum Reason : int
      {
        CharEnding = 1,
        CharExtremum = 2,
        UserPosition = 4,
        UserDivision = 8,
      }
    }
}
