/*
 * Holds one beam load: one or two magnitudes, a load type, offsets measured inward from the bar's
 * left and right supports, and the ids of its load case and bar. Setters check values against the
 * load type, the other magnitude and the bar's support positions before storing them. Every setter
 * raises change notifications, including for the Q, P and M aliases of Force. Case and Bar look up
 * their ids in db tables and return null while db is null. CalculateLeftAndRightPoint turns the
 * offsets into axis points, which IsLoadOutside then checks; both dereference Bar without a null
 * check.
 */
using System;
using System.Linq;

using System.Windows;
using EC2.Data.MultispanBeam.Database.Tables;
using EC2.Data.MultispanBeam.Database.Rows.Base;
using System.Xml.Serialization;

namespace EC2.Data.MultispanBeam.Database.Rows
{
    #region LoadRow
    public sealed class LoadRow : SpatialRow, IUnitUpDate
    {
        #region Properties

        #region double Force
        double p;
        public double Force
        {
            get { return p; }
            set
            {
                // NaN and unchanged values are ignored. A moment accepts any nonzero value,
                // including a negative one. Other types accept positive values, and accept zero
                // only while Force2 is nonzero, so both magnitudes cannot become zero together.
                // With p=5 and p2=0, setting 0 is rejected; with p2=3 it is accepted.
                if (!double.IsNaN(value) && value != p)
                {
                    if (LoadType == LoadType.ConcentratedBendingMoment)
                    {
                        if (value != 0) p = value;
                    }
                    else if (value > 0) p = value;
                    else if (p2 != 0 && value >= 0) p = value;
                }

                // Notifications are raised even when the value was rejected, so bound views reread
                // the stored value.
                OnPropertyChanged(nameof(Force));
                OnPropertyChanged(nameof(Q));
                OnPropertyChanged(nameof(P));
                OnPropertyChanged(nameof(M));
            }
        }
        #endregion

        #region double Force2
        double p2;
        public double Force2
        {
            get { return p2; }
            set
            {
                // Same rule as Force, mirrored: zero is accepted only while Force is nonzero.
                if (!double.IsNaN(value) && value != p2)
                {
                    if (LoadType == LoadType.ConcentratedBendingMoment)
                    {
                        if (value != 0) p2 = value;
                    }
                    else if (value > 0) p2 = value;
                    else if (p != 0 && value >= 0) p2 = value;
                }

                OnPropertyChanged(nameof(Force2));
                OnPropertyChanged(nameof(Q2));
            }
        }

        /// <summary>
        /// Q, P and M all read and write Force, so they share its validation and notifications.
        /// </summary>
        public double Q
        {
            get { return Force; }
            set { Force = value; }
        }

        public double Q2
        {
            get { return Force2; }
            set { Force2 = value; }
        }

        public double P
        {
            get { return Force; }
            set { Force = value; }
        }
        public double M
        {
            get { return Force; }
            set { Force = value; }
        }
        #endregion

        #region double OffsetFromLeft
        double offset_left;
        public double OffsetFromLeft
        {
            get { return offset_left; }
            set
            {
                if (value == offset_left)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                if (double.IsNaN(value) || value < 0)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                // Without a bar there are no supports to check against, so any non-negative offset
                // is stored.
                if (Bar == null)
                {
                    offset_left = value;
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                Point left = Bar.LeftSupport.AxialPoint;
                if (left.X + value > Bar.RightSupport.AxialPoint.X)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                // The load must start strictly before the point where the right offset ends. With
                // supports at X=0 and X=6 and offset_right=2, a value of 3 is stored (3<4), while
                // 4 is rejected.
                if (!(left.X + value < Bar.RightSupport.AxialPoint.X - offset_right))
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                offset_left = value;
                OnPropertyChanged(nameof(Force));
            }
        }
        #endregion

        #region double OffsetFromRight
        double offset_right;
        public double OffsetFromRight
        {
            get { return offset_right; }
            set
            {
                if (value == offset_right)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                if (double.IsNaN(value) || value < 0)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                if (Bar == null)
                {
                    offset_right = value;
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                // The local named left holds the right support's point here.
                Point left = Bar.RightSupport.AxialPoint;
                if (left.X - value < Bar.LeftSupport.AxialPoint.X)
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                left = Bar.LeftSupport.AxialPoint;
                // With supports at X=0 and X=6 and offset_left=1, a value of 4 is stored (1<2),
                // while 5 is rejected because 1<1 is false.
                if (!(left.X + offset_left < Bar.RightSupport.AxialPoint.X - value))
                {
                    OnPropertyChanged(nameof(Force));
                    return;
                }

                offset_right = value;
                OnPropertyChanged(nameof(Force));
            }
        }
        #endregion
        #region LoadType LoadType
        LoadType ltype;
        public LoadType LoadType
        {
            get { return ltype; }
            set
            {
                if (value == ltype) return;
                ltype = value; OnPropertyChanged(nameof(LoadType));
            }
        }
        #endregion

        [XmlIgnore]
        public double MaxForce
        {
            get
            {
                // Only a trapezoidal load uses both magnitudes. With p=2 and p2=5, MaxForce is 5
                // and MinForce is 2. Every other type reports Force for both.
                if (LoadType == LoadType.TrapezoidalLoad) return System.Math.Max(p, p2);
                return p;
            }
        }

        [XmlIgnore]
        public double MinForce
        {
            get
            {
                if (LoadType == LoadType.TrapezoidalLoad) return System.Math.Min(p, p2);
                return p;
            }
        }

        #region int CaseId
        int cid;
        public int CaseId
        {
            get { return cid; }
            set
            {
                // No validation is done here. Case is notified as well because it is derived from
                // this id.
                cid = value;
                OnPropertyChanged(nameof(CaseId));
                OnPropertyChanged(nameof(Case));
            }
        }
        #endregion

        #region int BarId
        int bid;
        public int BarId
        {
            get { return bid; }
            set
            {
                bid = value;
                OnPropertyChanged(nameof(BarId));
                OnPropertyChanged(nameof(Bar));
            }
        }
        #endregion

        #region CaseRow Case
        [XmlIgnore]
        public CaseRow Case
        {
            get
            {
                return db == null? null : db.CaseTable.Select(cid);
            }
            set
            {
                // Null is ignored, so a case cannot be cleared through this property, only through
                // CaseId.
                if (value == null) return;
                CaseId = value.Id;
            }
        }
        #endregion
        #region BarRow Bar
        [XmlIgnore]
        public BarRow Bar
        {
            get
            {
                return db == null? null : db.BarTable.Select(BarId);
            }
            set
            {
                if (value == null) return;
                BarId = value.Id;
            }
        }
        #endregion

        #region string Symbol
        [XmlIgnore]
        public string Symbol
        {
            get
            {
                switch (LoadType)
                {
                    case LoadType.ConcentratedBendingMoment: return DataStrings.MomentSymbol1;
                    case LoadType.ConcentratedForce: return DataStrings.QSymbol;
                    case LoadType.ContinuesLoad: return DataStrings.QSymbol;
                    case LoadType.TrapezoidalLoad: return DataStrings.QSymbol;
                    // Any load type other than the four listed throws, both here and in Symbol2.
                    default: throw new InvalidOperationException();
                }
            }
        }

        [XmlIgnore]
        public string Symbol2
        {
            get
            {
                switch (LoadType)
                {
                    case LoadType.ConcentratedBendingMoment: return DataStrings.MomentSymbol2;
                    case LoadType.ConcentratedForce: return DataStrings.QSymbol;
                    case LoadType.ContinuesLoad: return DataStrings.QSymbol;
                    case LoadType.TrapezoidalLoad: return DataStrings.QSymbol;
                    default: throw new InvalidOperationException();
                }
            }
        }
        #endregion
        #endregion

        public override void CalculateLeftAndRightPoint()
        {
            // The offsets move the points inward along X and keep each support's Y. With supports
            // at X=0 and X=6 and offsets 1 and 2, LeftPoint.X is 1 and RightPoint.X is 4.
            LeftPoint = Bar.LeftSupport.AxialPoint + new Vector(offset_left, 0);
            RightPoint = Bar.RightSupport.AxialPoint - new Vector(offset_right, 0);

            switch (LoadType)
            {
                case LoadType.ConcentratedForce:
                case LoadType.ConcentratedBendingMoment:
                    // Concentrated loads act at a single point, so offset_right has no effect on
                    // their position.
                    RightPoint = LeftPoint;
                    break;
                default:
                    return;
            }
        }

        public bool IsLoadOutside()
        {
            // The checks run on the points last computed by CalculateLeftAndRightPoint, so that
            // method must be called first for the result to reflect the current offsets.
            if (LeftPoint.X > Bar.RightSupport.AxialPoint.X) return true;
            if (RightPoint.X < Bar.LeftSupport.AxialPoint.X) return true;

            if (LeftPoint.X > RightPoint.X) return true;

            // A continuous load of zero length counts as outside. Concentrated loads have equal
            // points by construction and pass this check. A trapezoidal load is not checked for
            // zero length.
            if (LoadType == LoadType.ContinuesLoad)
                if (LeftPoint.X == RightPoint.X) return true;

            return false;
        }

        public void UnitUpDate()
        {
            // Only these five notifications are raised; Force, Force2 and Q2 are not re-notified,
            // and no stored value changes.
            OnPropertyChanged(nameof(LoadType));
            OnPropertyChanged(nameof(Symbol));
            OnPropertyChanged(nameof(P));
            OnPropertyChanged(nameof(M));
            OnPropertyChanged(nameof(Symbol2));
        }
    }
    #endregion
}
