/*
 * Models one beam support as a row whose type, width and bars fix where it sits along the beam.
 * Type and Width raise change notices for bound editors. A cantilever end reads as zero width
 * while the stored width is kept. CalculateLeftAndRightPoint looks up the first listed bar in the
 * db bar table and places the support at that bar's end, so BarsId and Width should be set before
 * it is called. AxialPoint and RightPoint then follow from the resulting LeftPoint.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using BraveRex.Data;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using EC2.Data.MultispanBeam.Database.Rows.Base;

namespace EC2.Data.MultispanBeam.Database.Rows
{
    public sealed class SupportRow : SpatialRow
    {
        public SupportType Type
        {
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    var oldType = _type;
                    _type = value;
                    // Width reads as 0 for a cantilever end, so switching into or out of a cantilever end changes the
                    // visible width even though _width is kept.
                    if (value == SupportType.Cantilever || oldType == SupportType.Cantilever)
                        OnPropertyChanged("Width");
                    OnPropertyChanged("Type");
                }
            }
        }

        public const double MinWidth = 0.1;

        public double Width
        {
            get
            {
                // The stored width survives a change to Cantilever and comes back when a real type is
                // set again.
                if (Type == SupportType.Cantilever)
                    return 0;
                return _width;
            }
            set
            {
                if (value != _width)
                {
                    // Values below MinWidth, or any value while the type is Cantilever, are dropped; the
                    // change notice still fires so a bound editor reverts to the kept width.
                    if (value >= MinWidth && Type != SupportType.Cantilever)
                    {
                        _width = value;
                        OnPropertyChanged("Width");
                    }
                    else
                        OnPropertyChanged("Width");
                }
            }
        }

        private Point _beamConnectionNode;
        public Point BeamConnectionNode
        {
            get { return _beamConnectionNode; }
            set
            {
                if (value != _beamConnectionNode)
                {
                    _beamConnectionNode = value;
                    OnPropertyChanged("BeamConnectionNode");
                }
            }
        }

        [XmlIgnore]
        public Point AxialPoint
        {
            get
            {
                // The X is the midpoint of the two ends, at LeftPoint's height: LeftPoint (2, 0)
                // and RightPoint (2.4, 0) give (2.2, 0).
                var leftRight = (LeftPoint.X + RightPoint.X) / 2;
                return new Point(leftRight, LeftPoint.Y);
            }
        }

        private SupportType _type;
        private double _width;

        private ObservableCollection<int> _barsId = new ObservableCollection<int>();
        public ObservableCollection<int> BarsId
        {
            get { return _barsId; }
            set
            {
                _barsId = value;
                // Bars is built from this collection, so both notices fire; in this class only
                // this setter announces Bars, so adding or removing ids in place does not.
                OnPropertyChanged("BarsId"); OnPropertyChanged("Bars");
            }
        }

        [XmlIgnore]
        public string Bars
        {
            get
            {
                // Ids are joined with no separator: [1, 2] gives "B1B2", and an empty list gives
                // an empty string.
                var barsAsString = "";
                foreach (var barId in _barsId)
                {
                    barsAsString += "B" + barId;
                }
                return barsAsString;
            }
        }

        public override void CalculateLeftAndRightPoint()
        {
            if (_barsId.Count > 0)
            {
                // Only the first listed bar decides the position; the count of ids only chooses
                // between flush and centred placement.
                var firstBar = db.BarTable.Select(_barsId.First());

                if (_barsId.Count == 1)
                {
                    // With one bar the support is flush with that bar's end, starting at its left
                    // point or ending at its right point; Width 0.3 at a right point with X 5
                    // gives LeftPoint X 4.7.
                    if (firstBar.LeftSupport == this)
                    {
                        Point lP = firstBar.LeftPoint;
                        LeftPoint = new Point(lP.X, firstBar.LeftPoint.Y);
                    }
                    if (firstBar.RightSupport == this)
                    {
                        Point rP = firstBar.RightPoint;
                        LeftPoint = new Point(rP.X - Width, firstBar.RightPoint.Y);
                    }
                }

                if (_barsId.Count == 2)
                {
                    // With two bars the support is centred on the first bar's end, so Width 0.3 at
                    // X 5 spans 4.85 to 5.15.
                    if (firstBar.LeftSupport == this)
                    {
                        Point lP = firstBar.LeftPoint;
                        LeftPoint = new Point(lP.X - Width / 2, firstBar.LeftPoint.Y);
                    }
                    if (firstBar.RightSupport == this)
                    {
                        Point rP = firstBar.RightPoint;
                        LeftPoint = new Point(rP.X - Width / 2, firstBar.RightPoint.Y);
                    }
                }
            }

            // This runs even with no bars or with three or more, keeping the old LeftPoint and
            // only refreshing RightPoint from the current Width, which is 0 for a cantilever end.
            RightPoint = LeftPoint + new Vector(Width, 0);
        }
    }
}
