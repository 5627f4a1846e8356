using System.Linq;
using System.Windows;
using System.Xml.Serialization;

using EC2.Data.MultispanBeam.Database.Rows.Base;

namespace EC2.Data.MultispanBeam.Database.Rows {
    /// <summary>Row z databáze reprezentující pásek</summary>
    public sealed class BarRow : SpatialRow {
        /// <summary>Minimální délka pásku</summary>
        public const double MinLength = 0.1;

        /// <summary>Délka pásku</summary>
        public double Length {
            get { return length; }
            set {
                if(value == length) return;
                // A value below MinLength keeps the old length but still raises PropertyChanged,
                // so a bound editor is pushed back to the stored value.
                if(value >= MinLength) length = value;
                OnPropertyChanged(nameof(Length));
            }
        }
        /// <summary>Id sloupu v levém uzlu</summary>
        public int LeftSupportId {
            get { return leftSupportId; }
            // LeftSupport is notified as well because its getter resolves from this id.
            set { leftSupportId = value; OnPropertyChanged(nameof(LeftSupport)); OnPropertyChanged(nameof(LeftSupportId)); }
        }
        /// <summary>Id sloupu v pravém uzlu</summary>
        public int RightSupportId {
            get { return rightSupportId; }
            set { rightSupportId = value; OnPropertyChanged(nameof(RightSupport)); OnPropertyChanged(nameof(RightSupportId)); }
        }

        /// <summary>Délka pásku</summary>
        private double length;
        /// <summary>Id sloupu v levém uzlu</summary>
        private int leftSupportId;
        /// <summary>Id sloupu v pravém uzlu</summary>
        private int rightSupportId;

        [XmlIgnore]
        /// <summary>Sloup v levém uzlu</summary>
        public SupportRow LeftSupport {
            // Returns null when the row is not in a database; CalculateLeftAndRightPoint
            // dereferences both supports without a check.
            get { return db != null ? db.SupportTable.Select(leftSupportId) : null; }
            set { if(value != null) LeftSupportId = value.Id; }
        }
        [XmlIgnore]
        /// <summary>Sloup v pravém uzlu</summary>
        public SupportRow RightSupport {
            get { return db != null ? db.SupportTable.Select(rightSupportId) : null; }
            set { if(value != null) RightSupportId = value.Id; }
        }

        /// <summary>Vrátí pravý a levý bod pro pásek</summary>
        public override void CalculateLeftAndRightPoint() {
            double length = 0;

            LeftPoint = LeftSupport.BeamConnectionNode;

            length = Length;

            // Each support adds half its width when at least two bars reference it, otherwise its
            // full width; e.g. Length 5.0 with a 0.4 wide shared left support and a 0.3 wide end
            // right support gives 5.0 + 0.2 + 0.3 = 5.5.
            if(LeftSupport.BarsId.Count >= 2) length += LeftSupport.Width / 2;                      // Na levé straně je vetší množství pásků
            else length += LeftSupport.Width;                                                       // Na levé straně je jeden nebo žádný pásek

            if(RightSupport.BarsId.Count >= 2) length += RightSupport.Width / 2;                    // Na pravé straně je vetší množství pásků
            else length += RightSupport.Width;                                                      // Na pravé straně je jeden nebo žádný pásek

            RightPoint = LeftPoint + new Vector(length, 0);

            // Writing the right point into the right support's node is what the next bar reads as
            // its LeftPoint, so bars must be processed left to right.
            RightSupport.BeamConnectionNode = RightPoint;
        }
    }
}
