/*
 * Models one main reinforcing rod: its type, steel grade, diameter, count and span along X. Each
 * setter calls OnPropertyChanged for its own property and for the read-only values computed from
 * it, such as Text, TypeName and Length. Length comes from the two X positions and feeds the Text
 * label. The second constructor widens the span by the anchorage lengths on each side. Equality
 * looks only at the rounded span and the type, while Clone copies every settable value.
 */
using BraveRex.Converters;
using BraveRex.Data;
using System;
using System.Windows.Media;

namespace EC2.Data
{
	public class MainRodData : BaseData, IEquatable<MainRodData>, ICloneable
	{
        public static uint CurrentVersion { get; } = 1;
        public ClassVersion<MainRodData> _MainRodDataVersion = new ClassVersion<MainRodData>();

        private int _RSIndex;
        private MainRodType _RSType = MainRodType.MainBottom;
        private string _RSSteelGrade = "";
        private double _RSDiameter;
        private int _RSNumber;
        private double _RSStartXPosition;
        private double _RSEndXPosition;
        private double _RSLeft_Lbd;
        private double _RSRight_Lbd;

		public int Index
		{
			get { return _RSIndex; }
			set
            {
                _RSIndex = value;
                OnPropertyChanged(nameof(Index));
                OnPropertyChanged(nameof(Text));
            }
		}

        public MainRodType Type
        {
            get
            {
                return _RSType;
            }
            set
            {
                _RSType = value;
                OnPropertyChanged(nameof(Type));
                OnPropertyChanged(nameof(TypeName));
            }
        }
        public string TypeName
        {
            get
            {                
                // The display name is looked up in MainRodTypeMap.Names by the current type on
                // every read, so no copy of it is stored.
                return MainRodTypeMap.Names[_RSType];
            }
        }
        public string SteelGrade
        {
            get
            {
                return _RSSteelGrade;
            }
            set
            {
                _RSSteelGrade = value;
                OnPropertyChanged(nameof(SteelGrade));
            }
        }

        public double Diameter
        {
            get { return _RSDiameter; }
            set
            {
                _RSDiameter = value;
                OnPropertyChanged(nameof(Diameter));
                OnPropertyChanged(nameof(Text));
            }
        }

        public int Number
		{
			get { return _RSNumber; }
			set {
                _RSNumber = value;
                OnPropertyChanged(nameof(Number));
                OnPropertyChanged(nameof(Text));
            }
		}

        public string Text
        {
            // The order is Index, Number, diameter converted by Units.KiloToValue, type name, then
            // Length converted by Units.ValueToCenti and rounded to two decimals.
            get { return string.Format("Φ{0}-{1}-L{2}-{3}-{4}cm", Index, Number, Units.KiloToValue(Diameter), TypeName, System.Math.Round(Units.ValueToCenti(Length), 2)); }
        }

        public double StartXPosition
        {
            get
            {                
                return _RSStartXPosition;
            }
            set
            {
                _RSStartXPosition = value;
                OnPropertyChanged(nameof(StartXPosition));
                OnPropertyChanged(nameof(Length));
            }
        }

        public double EndXPosition
        {
            get
            {
                return _RSEndXPosition;
            }
            set
            {
                _RSEndXPosition = value;
                OnPropertyChanged(nameof(EndXPosition));
                OnPropertyChanged(nameof(Length));
            }
        }

        public double Length
        {
            get
            {
                // A span within 0.05 of 12 on either side is reported as exactly 12.
                var tolerance = 0.05;
                var tempLengtH = EndXPosition - StartXPosition;
                // Both bounds are strict. With start 0 and end 12.03, the difference 12.03 lies
                // inside (11.95, 12.05), so 12 is returned. With end 12.05, the test fails and
                // 12.05 is returned.
                if (tempLengtH < 12 + tolerance && tempLengtH > 12 - tolerance)
                    return 12;
                return tempLengtH;
            }
        }

        public AlignmentY LeaderAlignment
        {
            get
            {
                // Both top variants give Top and both bottom variants give Bottom. Any other type
                // value also falls back to Top.
                switch (Type)
                {
                    case MainRodType.MainTop:
                    case MainRodType.AssemblyTop:
                        return AlignmentY.Top;
                    case MainRodType.MainBottom:
                    case MainRodType.AssemblyBottom:
                        return AlignmentY.Bottom;
                    default:
                        return AlignmentY.Top;
                }
            }
        }

        public double Left_Lbd
        {
            get
            {
                return _RSLeft_Lbd;
            }
            set
            {
                _RSLeft_Lbd = value;
                OnPropertyChanged(nameof(Left_Lbd));
            }
        }

        public double Right_Lbd
        {
            get
            {
                return _RSRight_Lbd;
            }
            set
            {
                _RSRight_Lbd = value;
                OnPropertyChanged(nameof(Right_Lbd));
            }
        }

        public MainRodData() : base()
        {
        }

        /// <summary>
        /// This constructor leaves both X positions and both anchorage lengths at zero, so Length
        /// is 0 until the positions are set.
        /// </summary>
        public MainRodData(int index, MainRodType type, string steelGrade, double diameter, int number = 1)
		{
			Index = index;
			Type = type;
			SteelGrade = steelGrade;
			Diameter = diameter;
			Number = number;
        }

        /// <summary>
        /// Index is not set here and keeps its default of 0.
        /// </summary>
        public MainRodData(MainRodType type, string steelGrade, double diameter, double startXPosition, double endXPosition, double left_lbd, double right_lbd, int number = 1)
        {
            Type = type;
            SteelGrade = steelGrade;
            Diameter = diameter;
            Left_Lbd = left_lbd;
            Right_Lbd = right_lbd;
            // The stored span includes the anchorage lengths. For example, start 1.0 with left 0.4
            // becomes 0.6, and end 5.0 with right 0.4 becomes 5.4, giving a Length of 4.8.
            StartXPosition = startXPosition - left_lbd;
            EndXPosition = endXPosition + right_lbd;
            Number = number;
        }

        public override string ToString()
		{
			return string.Format("Ke.{0}-{1}", Index, TypeName);
		}

		public bool Equals(MainRodData other)
		{
			// Positions are compared after rounding to two decimals, so 1.004 and 1.001 count as
			// equal. Index, grade, diameter, number and anchorage lengths are ignored.
			return System.Math.Round(StartXPosition, 2) == System.Math.Round(other.StartXPosition, 2) && System.Math.Round(EndXPosition, 2) == System.Math.Round(other.EndXPosition, 2) && Type == other.Type;
		}

		public object Clone()
		{
            // The X positions are copied as stored through the parameterless constructor, so the
            // anchorage lengths already folded into them are not applied a second time.
            return new MainRodData()
            {
                Index = this.Index,
                Type = this.Type,
                SteelGrade = this.SteelGrade,
                Diameter = this.Diameter,
                Number = this.Number,

                StartXPosition = this.StartXPosition,
                EndXPosition = this.EndXPosition,
                Left_Lbd = this.Left_Lbd,
                Right_Lbd = this.Right_Lbd,
            };
		}
	}
}
