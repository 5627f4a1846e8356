/*
 * Holds a curve of points ordered by position, each with a Max and a Min value, and answers
 * queries on it: the value at a position, the extent over a range, extrema, crossings of a level
 * and sub-curves cut to a range. Add and InsertOrReplace keep m_Points.Items in increasing
 * position, and two points may share a position to mark a jump. The private IndexOfPoint lookups
 * find where a position falls, and the queries build on them. CalculateValue interpolates between
 * neighbours and resolves jumps by side, and CalculateMinMax uses it at the range bounds.
 * MinMaxPointsInRange cuts a range out as a new curve, and its ext overload spreads positive Max
 * and negative Min values sideways and merges both envelopes; GetAllExtremums and GetAllSolutions
 * scan such cut curves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using EC2.Math;
using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Derives from BaseData, whose OnPropertyChanged the property setters and UnitUpDate call; two
    /// positions count as equal wherever MinMaxPoint.CompareTo returns 0 for them.
    /// </summary>
    public class MinMaxCurve : BaseData
    {
        #region Version
        /// <summary>
        /// Static version number of this class, always 1 here; the per-instance _MinMaxCurveVersion
        /// is separate.
        /// </summary>
        public static uint CurrentVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 1; }
        }
        /// <summary>
        /// Per-instance version object; the field starts null, but the constructor always assigns a
        /// new ClassVersion to it.
        /// </summary>
        public ClassVersion<MinMaxCurve> _MinMaxCurveVersion=null;
        #endregion


        #region Members

        /// <summary>
        /// Points in increasing position order as kept by Add and InsertOrReplace; the members here
        /// read and write the collection's Items list directly, and the indexer setters do not
        /// re-check the order.
        /// </summary>
        protected MultiSelectableCollection<MinMaxPoint> m_Points;
        /// <summary>
        /// Selector registered in m_Points.Selectors; the constructor and both property setters
        /// keep that registration in step with the fields.
        /// </summary>
        protected Selector<MinMaxPoint> m_Selector=null;
        #endregion


        #region Properties

        /// <summary>
        /// Creates the selector before the collection so it can be registered as soon as the empty
        /// collection exists; a new curve starts with no points and one registered selector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxCurve():base()
        {
            m_Selector=new Selector<MinMaxPoint>();
            _MinMaxCurveVersion=new ClassVersion<MinMaxCurve>();
            
            m_Points=new MultiSelectableCollection<MinMaxPoint>();
            m_Points.Selectors.Add(m_Selector);
        }


        public MultiSelectableCollection<MinMaxPoint> Points
        {
            // Returns the live collection itself, so callers that edit its Items bypass the
            // position ordering kept by Add.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Points; }
            // Clear removes every selector from the outgoing collection, not only m_Selector,
            // before m_Selector is registered on the new one. Assigning null is accepted and
            // leaves m_Points null; the change is raised either way.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                if (m_Points!=null)
                   m_Points.Selectors.Clear();

                m_Points=value;

                if (m_Points!=null && m_Selector!=null)
                    m_Points.Selectors.Add(m_Selector);  

                OnPropertyChanged("Points");
            }
        }

        public Selector<MinMaxPoint> Selector 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Selector; }
            // A null value is ignored and the current selector stays. Otherwise the old selector
            // is taken out of the collection's Selectors before the new one is added, so only one
            // of the two stays registered, then the Selector change is raised.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                  
                if (value == null)
                    return;

                 m_Points.Selectors.Remove(m_Selector);

                 m_Selector = value;

                 m_Points.Selectors.Add(m_Selector);

                OnPropertyChanged("Selector");
            }
        }
        #endregion

        #region Indexes, Point's management

   
        /// <summary>
        /// Gives the insertion index for pnt, which is after every point at or before its position,
        /// or -1 for null or when the two points just before that index already share pnt's
        /// position. Example with positions 0, 1, 1, 3 and pnt at 1: the position lookup gives 3,
        /// items 2 and 1 both match, so -1 is returned and Add refuses a third point at 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int IndexOfPoint(MinMaxPoint pnt)
        {
            if (pnt == null)
                return -1;

            int index=IndexOfPoint(pnt.X);

            //At most two points may share the same position
            if (index > 1 && pnt.CompareTo(m_Points.Items[index-1]) == 0 && pnt.CompareTo(m_Points.Items[index-2]) == 0)
                return -1;
            
            return index;
        }

        /// <summary>
        /// Linear scan that returns the index of the first point comparing greater than x, or Count
        /// when none does, so points equal to x come before the result. With positions 0, 1, 1, 3:
        /// x = 1 gives 3, x = -2 gives 0 and x = 5 gives 4; an empty curve gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int IndexOfPoint(double x)
        {
            int count=m_Points.Items.Count;
            int index;

            for(index=0;index<count;index++)
            {
                MinMaxPoint pnt=m_Points.Items[index];

                if (pnt.CompareTo(x) > 0)
                     return index;              
            }

            return index;      
        }

        /// <summary>
        /// Looks up pnt's X through the overload below; pnt is dereferenced directly, so it must
        /// not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOfPosition(MinMaxPoint pnt)
        {
            return IndexOfPosition(pnt.X);
        }      

        /// <summary>
        /// Scans from the end and returns the index of the last point at pos, or -1 when none
        /// matches, because the loop runs off the front. With positions 0, 1, 1, 3, pos = 1 gives 2
        /// and pos = 2 gives -1; an empty curve starts at -1 and returns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOfPosition(double pos)
        {
            MinMaxPoint pnt;
            int index;
            for(index=m_Points.Items.Count-1;index>=0;)
            {
                 pnt=m_Points.Items[index];

                 if (pnt.CompareTo(pos) == 0)
                     break;
                                      
                index--;
            }

            return index;
        }    

        #endregion


        #region Updating of points

        /// <summary>
        /// Inserts a new MinMaxPoint built from pnt at the index IndexOfPoint chooses, which places
        /// it after any point already at its position, and returns that index. Null or a third
        /// point at one position leaves the curve unchanged and returns -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Add(MinMaxPoint pnt)
        {  
            //Perform insertion in increasing order
            int index=IndexOfPoint(pnt);
                               
            if (index >=0)
            {
                m_Points.Items.Insert(index,new MinMaxPoint(pnt));

                return index;
            }

            return -1;
        }

        /// <summary>
        /// An index outside 0 to Count - 1 returns false instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveAt(int index)
        {
            if ((index >= 0)&&(index < m_Points.Items.Count))
            {
                m_Points.Items.RemoveAt(index);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the first item the collection's Remove treats as equal to pnt and reports
        /// whether one was found; null returns false without a search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(MinMaxPoint pnt)
        {
            if (pnt!=null)
                return m_Points.Items.Remove(pnt);

            return false;
        }

        /// <summary>
        /// Replaces the point at index with one built from pnt and returns whether a change was
        /// made. At the same position the item is replaced in place; otherwise Add inserts first
        /// and the old point is removed afterwards. With positions 0, 2, 4, Update(2, point at 1)
        /// inserts at 1, the old point moves to index 3 and is removed there; Update(0, point at 3)
        /// inserts at 2 and removes index 0 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Update(int index, MinMaxPoint pnt)
        {
            if ((index < 0)||(index >= m_Points.Items.Count))
                return false;

            //Same position: replace the point
            if (m_Points.Items[index].CompareTo(pnt)==0)
            {
                m_Points.Items[index]=new MinMaxPoint(pnt);

                return true;
            }

            //Other position: insert the new point and remove the old one
            int posIndex=Add(pnt);

            // Add refused the point, as a third one at its position, so the old point stays where
            // it was.
            if (posIndex < 0)
                return false;

            // Inserting at or before index pushed the old point one slot to the right, so its
            // index must follow.
            if (posIndex <= index)
                index++;

            m_Points.Items.RemoveAt(index);

            return true;      
        }

        /// <summary>
        /// Inserts a point built from pnt unless the point just before its insertion index shares
        /// its position. That neighbour is then replaced by what its Expanded returns for pnt.Max
        /// and pnt.Min, and false is returned; an insertion returns true. Unlike Add it never
        /// refuses a position, so it never creates a second point at an occupied position. pnt must
        /// not be null, since its X is read first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool InsertOrReplace(MinMaxPoint pnt)
        {
            int pos;


            pos=IndexOfPoint(pnt.X);
            // pos 0 means pnt precedes every point or the curve is empty, so there is no left
            // neighbour to compare with.
            if (pos==0)
            {
                m_Points.Items.Insert(pos,new MinMaxPoint(pnt));
                return true;
            }

            if (pnt.CompareTo(m_Points.Items[pos-1])==0)
                 m_Points.Items[pos-1]=m_Points.Items[pos-1].Expanded(pnt.Max,pnt.Min);
            else {
                 m_Points.Items.Insert(pos,new MinMaxPoint(pnt));
                  return true;
            }                           

            return false;
        }

        /// <summary>
        /// Plain access by index; an out-of-range read gives null rather than throwing.
        /// </summary>
        public MinMaxPoint this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if ((index < 0) || (index >= m_Points.Items.Count))
                    return null;

                return m_Points.Items[index];
            }
            // A negative or too-large index is ignored, so this cannot append. The given object
            // itself is stored, with no new MinMaxPoint built and no check of the position order.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (index < 0)
                    return;

                if (index < m_Points.Items.Count)
                    m_Points.Items[index] = value;
            }
        }

        /// <summary>
        /// Reads or writes the index-th point, counting from 0, among those at position; index is
        /// first checked against the whole point count. With positions 0, 1, 1, 3: [1, 0] is item
        /// 1, [1, 1] is item 2, and [1, 2] finds no third match and gives null.
        /// </summary>
        public MinMaxPoint this[double position, int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int n = m_Points.Items.Count;

                if ((index < 0) || (index >= n))
                    return null;

                //Find the occurrence (index) of the position
                for (int found = 0; found < n; found++)
                {
                    MinMaxPoint pnt = m_Points.Items[found];

                    if (pnt.CompareTo(position) == 0)
                    {
                        // Each match at the position uses up one step of index; the match that
                        // takes it below zero is the requested occurrence.
                        if (--index < 0)
                            return pnt;
                    }
                }

                return null;
            }
            // Same search as the getter; when the requested occurrence does not exist, the
            // assignment is ignored without notice.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                int n = m_Points.Items.Count;

                if ((index < 0) || (index >= n))
                    return;

                //Find the occurrence (index) of the position
                for (int found = 0; found < n; found++)
                {
                    if (m_Points.Items[found].CompareTo(position) == 0)
                    {
                        if (--index < 0)
                        {
                            m_Points.Items[found] = value;
                            return;
                        }
                    }
                }
            }
        }






        #endregion


        #region Queries against points


        /// <summary>
        /// Returns false as soon as a point with position from range.Lower through range.Upper,
        /// both ends included, is not IsEmpty. With no points in that span it returns true, and an
        /// empty curve does too. With positions 0, 1, 2, 3 and range [1, 2], lower starts at 2,
        /// steps back to 0 and ends at 1, and upper is 3, so items 1 and 2 are checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEmptyInRange(Interval1d range)
        {
            int lower= IndexOfPoint(range.Lower);
            // The position lookup can return Count; clamping keeps the backward walk on a real
            // item. On an empty curve lower becomes -1 and the walk is skipped.
            if (lower >= m_Points.Items.Count)
                lower = m_Points.Items.Count - 1;

            //Move back to the first point at the lower bound
            while (lower >= 0 && m_Points.Items[lower].CompareTo(range.Lower) >= 0)
                lower--;

            // The walk stops one before the first point at or after range.Lower; this steps onto
            // that point.
            lower++;

            // upper is the first point after range.Upper, so a point exactly at Upper is still
            // checked.
            int upper = IndexOfPoint(range.Upper);

            for (int index = lower; index < upper; index++)
            {
                if (!m_Points.Items[index].IsEmpty)
                    return false;
            }

            return true;
        }
       
        #endregion



        #region Functions

        /// <summary>
        /// Appends one System.Windows.Point per stored point, in curve order, without clearing
        /// points first. The Y is Max for CurveType.Max and Min for any other curve type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPoints(ObservableCollection<System.Windows.Point> points, MinMaxPoint.CurveType curveType)
        {
            foreach (MinMaxPoint pnt in m_Points.Items)                
                     points.Add(new System.Windows.Point(pnt.X,(curveType == MinMaxPoint.CurveType.Max)?pnt.Max : pnt.Min));
        }

        /// <summary>
        /// Gathers values over range into one Interval1d through its + operator: the curve's value
        /// at Lower taken from the right, its value at Upper taken from the left, and Max and Min
        /// of every point strictly between. Points exactly at Lower are skipped by the loop start
        /// and points at Upper by the break, so a jump at either bound only contributes the side
        /// that faces into the range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateMinMax(Interval1d range)
        {
            Interval1d minmax = new Interval1d();

            //Values at the bounds of the range
            minmax = minmax + CalculateValueAsInterval(range.Lower, DiscontinuitySide.Right);
            minmax = minmax + CalculateValueAsInterval(range.Upper, DiscontinuitySide.Left);

            //Points inside the range
            for (int index = IndexOfPoint(range.Lower); index < m_Points.Items.Count; index++)
            {
                if (m_Points.Items[index].CompareTo(range.Upper) >= 0)
                    break;

                minmax = minmax + m_Points.Items[index].Max;
                minmax += m_Points.Items[index].Min;
            }

            return minmax;
        }

        /// <summary>
        /// Interval from the Min and Max of CalculateValue at x, with the same choice of side at a
        /// jump.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Interval1d CalculateValueAsInterval(double x, DiscontinuitySide side = DiscontinuitySide.Both)
        {
            MinMaxPoint pnt=CalculateValue(x, side);

            return new Interval1d(pnt.Min, pnt.Max, true);
        }

        /// <summary>
        /// At a position holding two points, Left selects the one stored first, Right the one
        /// stored second, and Both their envelope (larger Max, smaller Min); CalculateValue applies
        /// the choice.
        /// </summary>
        public enum DiscontinuitySide{Left=0,Right=1,Both=2};


        /// <summary>
        /// Returns a new point for x. Empty curve: new MinMaxPoint(x). Before the first point:
        /// built from the first point. Strictly between two points: ApproximateTo between them. At
        /// a stored position or past the last point: built from the last point at or before x,
        /// adjusted by side at a jump. Example with (0: Max 5, Min 1), (2: Max 8, Min 3), (2: Max
        /// 4, Min -1): x = 2 gives Max 4, Min -1 for Right; Max 8, Min 3 for Left; Max 8, Min -1
        /// for Both.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxPoint CalculateValue(double x, DiscontinuitySide side = DiscontinuitySide.Both)
        {
            int count = m_Points.Items.Count;

            if (count == 0)
                return new MinMaxPoint(x);

            int fromIndex = IndexOfPoint(x);

            // x precedes every stored point, so the result is built from the first point alone.
            if (fromIndex == 0)
                return new MinMaxPoint(m_Points.Items[fromIndex]);

            // fromIndex is at least 1 here, so left is the last point at or before x.
            MinMaxPoint left = m_Points.Items[fromIndex - 1];

            //Between two points: approximate value of min and max in the position x
            if (fromIndex != count && left.CompareTo(x) != 0)
                return left.ApproximateTo(x, m_Points.Items[fromIndex]);

            // Here x matches left's position or lies past the last point. At a jump left is the
            // second of the pair, so Right needs no change and falls through the switch.
            MinMaxPoint pnt = new MinMaxPoint(left);

            switch (side)
            {
                case DiscontinuitySide.Left:
                    // Takes the first point of the pair when the point two back also sits at x.
                    if (fromIndex - 2 >= 0 && m_Points.Items[fromIndex - 2].CompareTo(x) == 0)
                        pnt = new MinMaxPoint(m_Points.Items[fromIndex - 2]);
                    break;

                case DiscontinuitySide.Both:
                    if (fromIndex - 2 >= 0)
                    {
                        MinMaxPoint other = m_Points.Items[fromIndex - 2];

                        //Discontinuity: keep the envelope of both values
                        if (other.CompareTo(x) == 0)
                        {
                            pnt.Max = System.Math.Max(pnt.Max, other.Max);
                            pnt.Min = System.Math.Min(pnt.Min, other.Min);
                        }
                    }
                    break;
            }

            return pnt;
        }

        /// <summary>
        /// Cuts range out with MinMaxPointsInRange and adds to extremums, through InsertOrReplace,
        /// each point where the sign of the Max or Min slope changes, plus the envelope of each
        /// jump; extremums is not cleared first. Returns false only when the range is rejected. The
        /// two end points of the cut are added only when they sit at a jump. Example: Max values 0,
        /// 3, 1 at positions 0, 1, 2 give slope signs +1 then -1, so the point at 1 is added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetAllExtremums(Interval1d range, MinMaxCurve extremums)
        {
            //Calculates all points contained in the range
            MinMaxCurve points = MinMaxPointsInRange(range);
            if (points == null)
                 return false;

            // int.MinValue marks that no previous segment exists yet; Math.Sign never returns it,
            // so the first comparison can never match.
            int slope=int.MinValue,
                minslope=int.MinValue;

            MinMaxPoint pnt = points.m_Points.Items[0];
            int count = points.m_Points.Items.Count;

            for(int index=1;index<count;index++)
            {
                MinMaxPoint next=points.m_Points.Items[index];

                // Two cut points at one position form a jump; their envelope is recorded at that
                // position.
                if (pnt.CompareTo(next)==0)
                {
                    //Discontinuity: keep the envelope of both values
                    double max=System.Math.Max(pnt.Max,next.Max);
                    double min=System.Math.Min(pnt.Min,next.Min);

                    extremums.InsertOrReplace(new MinMaxPoint(pnt.X, max, min));

                    // Slopes are not compared across a jump; the segment after it starts a fresh
                    // comparison.
                    slope=int.MinValue;
                    minslope=int.MinValue;
                }
                else
                {
                    //Check change in sign
                    int mslope = System.Math.Sign(pnt.SlopeTo(next,MinMaxPoint.CurveType.Max));
                    int nslope = System.Math.Sign(pnt.SlopeTo(next,MinMaxPoint.CurveType.Min));

                    // A change to or from a flat segment (sign 0) also counts, so the start and
                    // end of a plateau are recorded.
                    if ((slope!=int.MinValue && slope!=mslope) || (minslope!=int.MinValue && minslope!=nslope))
                        extremums.InsertOrReplace(pnt);

                    slope=mslope;
                    minslope=nslope;
                }
    
                pnt=next;
            }

            return true;
        }


        /// <summary>
        /// Returns where the chosen values (Max or Min) meet level Y inside range, as intervals:
        /// one position for each crossing SolveTo finds between neighbours on different sides, and
        /// one interval for each run of consecutive points lying on Y. The curve is cut with ext
        /// 0.0 first, and a rejected range gives an empty collection. Example: values 0, 1, 1 at
        /// positions 0, 1, 2 with Y = 1: point 1 opens an interval at 1 and point 2 is combined
        /// into it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Collection<Interval1d> GetAllSolutions(double Y, Interval1d range, MinMaxPoint.CurveType curveType)
        {
            Collection<Interval1d> solutions = new Collection<Interval1d>();
            MinMaxCurve points=MinMaxPointsInRange(range, 0.0);

            if (points == null) return solutions;

            //Find solutions
            double value=points.m_Points.Items[0].GetValue(curveType);
            // A CompareValues result of 0 is treated as the value lying on Y, and any change of
            // result between neighbours as Y being reached or crossed.
            int currentslope = MinMaxPoint.CompareValues(value, Y, double.NaN);

            // The first cut point sits at range.Lower, so a match there is a solution at the range
            // start.
            if (currentslope == 0) solutions.Add(new Interval1d(points.m_Points.Items[0].X)); //add the first one if belongs to;

            for (int index = 1; index < points.m_Points.Items.Count; index++)
            {
                value=points.m_Points.Items[index].GetValue(curveType);
                int slope = MinMaxPoint.CompareValues(value, Y, double.NaN);

                if (slope == 0)
                {
                    //Add a point
                    if (slope != currentslope) solutions.Add(new Interval1d(points.m_Points.Items[index].X));
                    else solutions[solutions.Count-1] = solutions[solutions.Count-1] + points.m_Points.Items[index].X;
                }
                else if (slope != currentslope)
                {
                    //Add interpolated point
                    MinMaxPoint pnt = points.m_Points.Items[index - 1].SolveTo(Y, points.m_Points.Items[index], curveType);
                    solutions.Add(new Interval1d(pnt.X));
                }

                currentslope = slope;
            }

            return solutions;
        }
        #endregion 



        #region Extracting of smaller Curves

        /// <summary>
        /// Returns null for a null, null-valued or empty range. Otherwise the new curve has a point
        /// at Lower, copies of the stored points after Lower up to and including Upper, and a point
        /// at Upper. A range starting before the first point gets a zero point at Lower, one
        /// running past the last point a zero point at Upper, and bounds between points are
        /// interpolated. Example: positions 0, 2, 4 and range [1, 3] give a point at 1 from 0 and
        /// 2, a copy of 2, and a point at 3 from 2 and 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxCurve MinMaxPointsInRange(Interval1d range)
        {
            if (range == null || range.IsNull || range.IsEmpty)
                return null;

            MinMaxCurve points=new MinMaxCurve();
            int count=m_Points.Items.Count;

            // No stored points, so the range is flat at zero from bound to bound.
            if (count == 0)
            {
                points.m_Points.Items.Add(new MinMaxPoint(range.Lower, 0.0, 0.0));
                points.m_Points.Items.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));
                return points;
            }

            if (count == 1)
            {
                MinMaxPoint single=m_Points.Items[0];

                // The single point lies after Lower, so the curve is zero at Lower; if it also
                // lies before Upper it is kept between two zero ends, otherwise a point at Upper
                // is built from it.
                if (single.CompareTo(range.Lower) > 0)
                {
                    points.m_Points.Items.Add(new MinMaxPoint(range.Lower, 0.0, 0.0));

                    if (single.CompareTo(range.Upper) < 0)
                    {
                        //Single point in Range
                        points.m_Points.Items.Add(new MinMaxPoint(single));
                        points.m_Points.Items.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));
                    }
                    else
                        points.m_Points.Items.Add(new MinMaxPoint(range.Upper, single));
                }
                else
                {
                    // The single point is at or before Lower: a point at Lower is built from it,
                    // and Upper is zero.
                    points.m_Points.Items.Add(new MinMaxPoint(range.Lower, single));
                    points.m_Points.Items.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));
                }

                return points;
            }

            // lower is the first point after Lower and upper the first after Upper, so items lower
            // to upper - 1 lie after Lower and at or before Upper. The end point is built from the
            // first point when the whole range precedes it, is interpolated when a point follows
            // Upper, is zero when the range runs past the last point, and is omitted when the last
            // point sits exactly at Upper, since that point is then copied.
            int lower=IndexOfPoint(range.Lower);
            int upper=IndexOfPoint(range.Upper);

            //Create the leading point
            if (lower == 0)
                points.m_Points.Items.Add(new MinMaxPoint(range.Lower, 0.0, 0.0));
            else
            {
                // The last point at or before Lower decides how the leading point is made.
                MinMaxPoint pnt=m_Points.Items[lower-1];

                if (pnt.CompareTo(range.Lower) == 0)
                {
                    //Discontinuity exactly at the lower bound
                    if (lower > 1 && m_Points.Items[lower-2].CompareTo(range.Lower) == 0)
                        points.m_Points.Items.Add(new MinMaxPoint(range.Lower, m_Points.Items[lower-2]));

                    // The second point of a jump at Lower, or the only point there, is always
                    // moved into the leading position.
                    points.m_Points.Items.Add(new MinMaxPoint(range.Lower, pnt));
                }
                else if (lower != count)
                    points.m_Points.Items.Add(pnt.ApproximateTo(range.Lower, m_Points.Items[lower]));
                else
                    points.m_Points.Items.Add(new MinMaxPoint(range.Lower, pnt));
            }

            //Points inside the range
            for (int index=lower; index<upper; index++)
                points.m_Points.Items.Add(new MinMaxPoint(m_Points.Items[index]));

            //Create ending
            if (upper == 0)
                points.m_Points.Items.Add(new MinMaxPoint(range.Upper, m_Points.Items[0]));
            else if (upper != count)
                points.m_Points.Items.Add(m_Points.Items[upper-1].ApproximateTo(range.Upper, m_Points.Items[upper]));
            else if (m_Points.Items[upper-1].CompareTo(range.Upper) < 0)
                points.m_Points.Items.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));

            return points;
        }

        /// <summary>
        /// Widens the cut curve by ext: positive Max values and negative Min values spread
        /// sideways, so a peak of Max at p also holds from p - ext to p + ext, clamped to the
        /// range. Returns null for a rejected range and the plain cut when ext is at most
        /// MinMaxPoint.tol. Both envelopes are built separately from the cut points, cleaned of
        /// duplicates and of points that step backwards, then merged into one curve on the union of
        /// their positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxCurve MinMaxPointsInRange(Interval1d range, double ext)
        {
            MinMaxCurve curve=MinMaxPointsInRange(range);

            if (curve==null)
                return null;

            // ext at or below the tolerance counts as no widening, and the plain cut is returned.
            if (ext <= MinMaxPoint.tol)
                return curve;

            // pts is the cut curve's item list; it needs at least two points, since pts[1] and
            // pts[last - 1] are read below.
            Collection<MinMaxPoint> pts = curve.m_Points.Items;
            int last = pts.Count - 1;

            Line2d line, line2;
            Point2d pt;

            //Index ranges where max (>= 0) or min (<= 0) stay constant
            Collection<Interval1d> max_flats = new Collection<Interval1d>();
            Collection<Interval1d> min_flats = new Collection<Interval1d>();

            // Runs are stored as index intervals, grown while each next pair keeps the same value.
            // Example: Max values 0, 2, 2, 2, 1 give one max run [1, 3]; index 1 opens [1, 2] and
            // index 2 extends it, as that run contains 2.
            for (int index = 0; index < pts.Count; index++)
            {
                if (index + 1 < pts.Count && pts[index].Max == pts[index + 1].Max && pts[index].Max >= 0.0)
                {
                    if (max_flats.Count > 0 && max_flats[max_flats.Count - 1].Contains(index))
                        max_flats[max_flats.Count - 1].Set(max_flats[max_flats.Count - 1].Lower, index + 1, true);
                    else
                        max_flats.Add(new Interval1d(index, index + 1, true));
                }

                if (index + 1 < pts.Count && pts[index].Min == pts[index + 1].Min && pts[index].Min <= 0.0)
                {
                    if (min_flats.Count > 0 && min_flats[min_flats.Count - 1].Contains(index))
                        min_flats[min_flats.Count - 1].Set(min_flats[min_flats.Count - 1].Lower, index + 1, true);
                    else
                        min_flats.Add(new Interval1d(index, index + 1, true));
                }
            }

            // Separate envelopes: max_curve collects widened Max values and min_curve widened Min
            // values; maxPts and minPts are their item lists, so max_curve.RemoveAt below edits
            // maxPts.
            MinMaxCurve max_curve = new MinMaxCurve();
            MinMaxCurve min_curve = new MinMaxCurve();
            Collection<MinMaxPoint> maxPts = max_curve.m_Points.Items;
            Collection<MinMaxPoint> minPts = min_curve.m_Points.Items;

            //Start of the max curve
            if (pts[0].X - ext >= range.Lower || (pts[0].Max <= 0.0 && pts[1].Max <= 0.0))
                maxPts.Add(new MinMaxPoint(range.Lower, pts[0]));
            else
            {
                // Rising first segment at least ext long: the segment is shifted left by ext and
                // read at Lower. A negative reading puts a zero point at Lower followed by the
                // shifted segment's zero crossing.
                if (pts[0].Max < pts[1].Max && System.Math.Abs(pts[1].X - pts[0].X) >= ext)
                {
                    // The line through (Lower, 0) and (Lower, 1) is vertical, so intersecting it
                    // reads another line's height at Lower; the same construction is used at other
                    // positions below.
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                    line2 = new Line2d(new Point2d(range.Lower - ext, pts[0].Max), new Point2d(pts[1].X - ext, pts[1].Max));
                    Point2d start = line.LineIntersect(line2);

                    if (start.Y >= 0.0)
                        maxPts.Add(new MinMaxPoint(start.X, start.Y, pts[0].Min));
                    else
                    {
                        // The horizontal line y = 0 between the range bounds gives the shifted
                        // segment's zero crossing.
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                        line2 = new Line2d(start, new Point2d(pts[1].X - ext, pts[1].Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(range.Lower, 0.0, 0.0));
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, pts[0].Min));
                    }
                }

                // Falling start: the higher first value is held flat up to Lower + ext.
                if (pts[0].Max > pts[1].Max)
                {
                    maxPts.Add(new MinMaxPoint(pts[0]));
                    maxPts.Add(new MinMaxPoint(range.Lower + ext, pts[0]));
                }

                // Flat start: the first point is kept as it is.
                if (pts[0].Max == pts[1].Max)
                    maxPts.Add(new MinMaxPoint(pts[0]));
            }

            //Inner points of the max curve
            for (int m = 1; m < pts.Count - 1; m++)
            {
                // Each inner point is checked against its neighbours; several of the rules below
                // can each add a point for the same cur.
                MinMaxPoint prev = pts[m - 1], cur = pts[m], next = pts[m + 1];

                // A dip of Max to zero or below between positive neighbours: the neighbouring
                // edges are shifted toward it by ext, and their meeting point replaces it when
                // that is not below zero, skipping every other rule for this point.
                if (prev.Max > 0.0 && cur.Max <= 0.0 && next.Max > 0.0)
                {
                    line = new Line2d(new Point2d(prev.X + ext, prev.Max), new Point2d(cur.X + ext, cur.Max));
                    line2 = new Line2d(new Point2d(next.X - ext, next.Max), new Point2d(cur.X - ext, cur.Max));
                    pt = line.LineIntersect(line2);

                    if (pt.Y >= 0.0)
                    {
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                        continue;
                    }
                }

                // Positive max reaching zero: its zero crossing is pushed right by ext, unless
                // that would pass Upper. A segment lying on zero has no single crossing.
                if (cur.Max <= 0.0 && prev.Max >= 0.0 && cur.Max != prev.Max)
                {
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                    line2 = new Line2d(new Point2d(prev.X, prev.Max), new Point2d(cur.X, cur.Max));
                    pt = line.LineIntersect(line2);

                    if (pt.X + ext < range.Upper)
                        maxPts.Add(new MinMaxPoint(pt.X + ext, pt.Y, cur.Min));
                }

                // Mirror of the rule above for Max rising from zero: the crossing is pulled left
                // by ext unless that would pass Lower.
                if (cur.Max <= 0.0 && next.Max >= 0.0 && cur.Max != next.Max)
                {
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                    line2 = new Line2d(new Point2d(next.X, next.Max), new Point2d(cur.X, cur.Max));
                    pt = line.LineIntersect(line2);

                    if (pt.X - ext > range.Lower)
                        maxPts.Add(new MinMaxPoint(pt.X - ext, pt.Y, cur.Min));
                }

                // Negative Max values are not widened; the run and slope rules below apply only
                // from zero up, and a NaN Max skips them as well.
                if (!(cur.Max >= 0.0))
                    continue;

                // Checks each run containing m. A continue inside this loop only moves on to the
                // next run, so the slope rules after it still run for the same point.
                for (int w = 0; w < max_flats.Count; w++)
                {
                    Interval1d flat = max_flats[w];

                    if (!flat.Contains(m))
                        continue;

                    // Run bounds are stored as doubles in the interval and cast back to indexes.
                    int lo = (int)flat.Lower, hi = (int)flat.Upper;

                    //Short plateau between higher values
                    if (lo - 1 >= 0 && hi + 1 < pts.Count && pts[hi].X - pts[lo].X < 2 * ext
                        && pts[lo - 1].Max > pts[lo].Max && pts[hi + 1].Max > pts[hi].Max)
                    {
                        // A plateau shorter than 2 * ext is covered by both higher neighbours'
                        // widened edges; the point where those shifted edges meet replaces the
                        // plateau.
                        line = new Line2d(new Point2d(pts[lo - 1].X + ext, pts[lo - 1].Max), new Point2d(pts[lo].X + ext, pts[lo].Max));
                        line2 = new Line2d(new Point2d(pts[hi + 1].X - ext, pts[hi + 1].Max), new Point2d(pts[hi].X - ext, pts[hi].Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                        // flat is the same Interval1d object held in max_flats, so SetNull changes
                        // the stored run that later points of this plateau will see.
                        flat.SetNull();
                        continue;
                    }

                    // First point of a run: reached from a higher neighbour, the plateau start
                    // moves right by ext; reached from a lower one, it moves left by ext, held at
                    // Lower. Intersecting the horizontal plateau line with the vertical at Lower
                    // yields (Lower, plateau Max), which acts as a clamp.
                    if (m == lo)
                    {
                        if (lo - 1 >= 0 && pts[lo - 1].Max > pts[lo].Max)
                        {
                            maxPts.Add(new MinMaxPoint(pts[lo].X + ext, pts[lo]));
                            continue;
                        }

                        if (lo - 1 >= 0 && pts[lo - 1].Max < pts[lo].Max)
                        {
                            if (pts[lo].X - ext >= range.Lower)
                                maxPts.Add(new MinMaxPoint(pts[lo].X - ext, pts[lo]));
                            else
                            {
                                line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                                line2 = new Line2d(new Point2d(pts[lo].X - ext, pts[lo].Max), new Point2d(pts[lo].X, pts[lo].Max));
                                pt = line.LineIntersect(line2);
                                maxPts.Add(new MinMaxPoint(pt.X, pt.Y, pts[lo].Min));
                            }
                            continue;
                        }
                    }

                    // Last point of a run, mirrored: a higher right neighbour moves the end left
                    // by ext, and a lower one moves it right by ext, held at Upper.
                    if (m == hi)
                    {
                        if (hi + 1 < pts.Count && pts[hi + 1].Max > pts[hi].Max)
                        {
                            maxPts.Add(new MinMaxPoint(pts[hi].X - ext, pts[hi]));
                            continue;
                        }

                        if (hi + 1 < pts.Count && pts[hi + 1].Max < pts[hi].Max)
                        {
                            if (pts[hi].X + ext <= range.Upper)
                                maxPts.Add(new MinMaxPoint(pts[hi].X + ext, pts[hi]));
                            else
                            {
                                line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                                line2 = new Line2d(new Point2d(pts[hi].X + ext, cur.Max), new Point2d(pts[hi].X, cur.Max));
                                pt = line.LineIntersect(line2);
                                maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                            }
                            continue;
                        }
                    }

                    if (m > lo && m < hi && lo - 1 >= 0 && hi + 1 < pts.Count
                        && pts[lo - 1].Max == pts[lo].Max && pts[hi + 1].Max == pts[hi].Max)
                        maxPts.Add(new MinMaxPoint(cur));
                }

                if (cur.Max > prev.Max && cur.Max > next.Max)
                {
                    //Peak: widen it on both sides
                    if (cur.X - ext >= range.Lower)
                        maxPts.Add(new MinMaxPoint(cur.X - ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                        line2 = new Line2d(new Point2d(cur.X - ext, cur.Max), new Point2d(cur.X, cur.Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                    }

                    // The peak is held at its Max from cur.X - ext to cur.X + ext, each end
                    // clamped at its range bound by the vertical-line reading.
                    maxPts.Add(new MinMaxPoint(cur));

                    if (cur.X + ext <= range.Upper)
                        maxPts.Add(new MinMaxPoint(cur.X + ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                        line2 = new Line2d(new Point2d(cur.X + ext, cur.Max), new Point2d(cur.X, cur.Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                    }
                }
                else if (cur.Max < prev.Max && cur.Max < next.Max)
                {
                    //Valley: intersection of the shifted slopes
                    line = new Line2d(new Point2d(prev.X + ext, prev.Max), new Point2d(cur.X + ext, cur.Max));
                    // Example with ext 1: prev (0, 5), cur (2, 1), next (4, 5). The edges become
                    // (1, 5) to (3, 1) and (3, 5) to (1, 1), which meet at (2, 3), so the valley
                    // is raised to 3.
                    line2 = new Line2d(new Point2d(next.X - ext, next.Max), new Point2d(cur.X - ext, cur.Max));
                    pt = line.LineIntersect(line2);
                    maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                }
                else if (cur.Max > prev.Max && cur.Max < next.Max)
                {
                    // Rising through cur: the point is moved left by ext, held at Lower.
                    if (cur.X - ext >= range.Lower)
                        maxPts.Add(new MinMaxPoint(cur.X - ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                        line2 = new Line2d(new Point2d(cur.X - ext, cur.Max), new Point2d(cur.X, cur.Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                    }
                }
                else if (cur.Max < prev.Max && cur.Max > next.Max)
                {
                    // Falling through cur: the point is moved right by ext, held at Upper.
                    if (cur.X + ext <= range.Upper)
                        maxPts.Add(new MinMaxPoint(cur.X + ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                        line2 = new Line2d(new Point2d(cur.X + ext, cur.Max), new Point2d(cur.X, cur.Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, cur.Min));
                    }
                }
            }

            //End of the max curve
            if (pts[last].X + ext > range.Upper || (pts[last].Max <= 0.0 && pts[last - 1].Max <= 0.0))
            {
                // Falling last segment at least ext long: it is shifted right by ext and read at
                // Upper; a negative reading adds the shifted segment's zero crossing and a zero
                // point at Upper. When the enclosing condition fails, a single point at Upper is
                // built from the last point instead.
                if (pts[last].Max < pts[last - 1].Max && System.Math.Abs(pts[last].X - pts[last - 1].X) >= ext)
                {
                    line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                    line2 = new Line2d(new Point2d(pts[last - 1].X + ext, pts[last - 1].Max), new Point2d(range.Upper + ext, pts[last].Max));
                    Point2d end = line.LineIntersect(line2);

                    if (end.Y >= 0.0)
                        maxPts.Add(new MinMaxPoint(end.X, end.Y, pts[last].Min));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                        line2 = new Line2d(end, new Point2d(pts[last - 1].X + ext, pts[last - 1].Max));
                        pt = line.LineIntersect(line2);
                        maxPts.Add(new MinMaxPoint(pt.X, pt.Y, pts[last].Min));
                        maxPts.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));
                    }
                }

                // Rising end: the higher last value is held from last.X - ext onward.
                if (pts[last].Max > pts[last - 1].Max)
                {
                    maxPts.Add(new MinMaxPoint(pts[last].X - ext, pts[last]));
                    maxPts.Add(new MinMaxPoint(pts[last]));
                }

                // Flat end: pts[last] itself is added, the same object as in the cut curve rather
                // than a new one.
                if (pts[last].Max == pts[last - 1].Max)
                    maxPts.Add(pts[last]);
            }
            else
                maxPts.Add(new MinMaxPoint(range.Upper, pts[last]));

            //Start of the min curve
            if (pts[0].X - ext >= range.Lower || (pts[0].Min >= 0.0 && pts[1].Min >= 0.0))
                minPts.Add(new MinMaxPoint(range.Lower, pts[0]));
            else
            {
                // Min mirror of the max start: a lower first value is held flat up to Lower + ext.
                if (pts[0].Min < pts[1].Min)
                {
                    minPts.Add(new MinMaxPoint(pts[0]));
                    minPts.Add(new MinMaxPoint(range.Lower + ext, pts[0]));
                }

                // Falling first Min segment at least ext long: it is shifted left by ext and read
                // at Lower; a reading above zero adds a zero point at Lower and the shifted
                // segment's zero crossing. Points built here keep pts[0].Max as their Max.
                if (pts[0].Min > pts[1].Min && System.Math.Abs(pts[1].X - pts[0].X) >= ext)
                {
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                    line2 = new Line2d(new Point2d(range.Lower - ext, pts[0].Min), new Point2d(pts[1].X - ext, pts[1].Min));
                    Point2d start = line.LineIntersect(line2);

                    if (start.Y <= 0.0)
                        minPts.Add(new MinMaxPoint(start.X, pts[0].Max, start.Y));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                        line2 = new Line2d(start, new Point2d(pts[1].X - ext, pts[1].Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(range.Lower, 0.0, 0.0));
                        minPts.Add(new MinMaxPoint(pt.X, pts[0].Max, pt.Y));
                    }
                }

                if (pts[0].Min == pts[1].Min)
                    minPts.Add(new MinMaxPoint(pts[0]));
            }

            //Inner points of the min curve
            for (int mm = 1; mm < pts.Count - 1; mm++)
            {
                // Mirror of the max pass for Min: values at or below zero are widened, comparisons
                // are reversed, and points built from intersections take cur's Max.
                MinMaxPoint prev = pts[mm - 1], cur = pts[mm], next = pts[mm + 1];

                // A bump of Min to zero or above between negative neighbours is replaced by the
                // meeting point of the shifted edges when that is not above zero.
                if (prev.Min < 0.0 && cur.Min >= 0.0 && next.Min < 0.0)
                {
                    line = new Line2d(new Point2d(prev.X + ext, prev.Min), new Point2d(cur.X + ext, cur.Min));
                    line2 = new Line2d(new Point2d(next.X - ext, next.Min), new Point2d(cur.X - ext, cur.Min));
                    pt = line.LineIntersect(line2);

                    if (pt.Y <= 0.0)
                    {
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                        continue;
                    }
                }

                // Min rising to zero or above: the crossing is pushed right by ext unless that
                // would pass Upper.
                if (cur.Min >= 0.0 && prev.Min <= 0.0 && cur.Min != prev.Min)
                {
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                    line2 = new Line2d(new Point2d(prev.X, prev.Min), new Point2d(cur.X, cur.Min));
                    pt = line.LineIntersect(line2);

                    if (pt.X + ext < range.Upper)
                        minPts.Add(new MinMaxPoint(pt.X + ext, cur.Max, pt.Y));
                }

                // Min falling from zero or above: the crossing is pulled left by ext unless that
                // would pass Lower.
                if (cur.Min >= 0.0 && next.Min <= 0.0 && cur.Min != next.Min)
                {
                    line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                    line2 = new Line2d(new Point2d(next.X, next.Min), new Point2d(cur.X, cur.Min));
                    pt = line.LineIntersect(line2);

                    if (pt.X - ext > range.Lower)
                        minPts.Add(new MinMaxPoint(pt.X - ext, cur.Max, pt.Y));
                }

                // Positive Min values are not widened.
                if (!(cur.Min <= 0.0))
                    continue;

                // Same run handling as for Max, with lower neighbours taking the role of higher
                // ones; continue again only moves to the next run.
                for (int sv = 0; sv < min_flats.Count; sv++)
                {
                    Interval1d flat = min_flats[sv];

                    if (!flat.Contains(mm))
                        continue;

                    int lo = (int)flat.Lower, hi = (int)flat.Upper;

                    //Short plateau between lower values
                    if (lo - 1 >= 0 && hi + 1 < pts.Count && pts[hi].X - pts[lo].X < 2 * ext
                        && pts[lo - 1].Min < pts[lo].Min && pts[hi + 1].Min < pts[hi].Min)
                    {
                        line = new Line2d(new Point2d(pts[lo - 1].X + ext, pts[lo - 1].Min), new Point2d(pts[lo].X + ext, pts[lo].Min));
                        line2 = new Line2d(new Point2d(pts[hi + 1].X - ext, pts[hi + 1].Min), new Point2d(pts[hi].X - ext, pts[hi].Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                        // SetNull changes the run object stored in min_flats.
                        flat.SetNull();
                        continue;
                    }

                    if (mm == lo)
                    {
                        if (lo - 1 >= 0 && pts[lo - 1].Min < pts[lo].Min)
                        {
                            minPts.Add(new MinMaxPoint(pts[lo].X + ext, pts[lo]));
                            continue;
                        }

                        if (lo - 1 >= 0 && pts[lo - 1].Min > pts[lo].Min)
                        {
                            if (pts[lo].X - ext >= range.Lower)
                                minPts.Add(new MinMaxPoint(pts[lo].X - ext, pts[lo]));
                            else
                            {
                                line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                                line2 = new Line2d(new Point2d(pts[lo].X - ext, pts[lo].Min), new Point2d(pts[lo].X, pts[lo].Min));
                                pt = line.LineIntersect(line2);
                                minPts.Add(new MinMaxPoint(pt.X, pts[lo].Max, pt.Y));
                            }
                            continue;
                        }
                    }

                    if (mm == hi)
                    {
                        if (hi + 1 < pts.Count && pts[hi + 1].Min < pts[hi].Min)
                        {
                            minPts.Add(new MinMaxPoint(pts[hi].X - ext, pts[hi]));
                            continue;
                        }

                        if (hi + 1 < pts.Count && pts[hi + 1].Min > pts[hi].Min)
                        {
                            if (pts[hi].X + ext <= range.Upper)
                                minPts.Add(new MinMaxPoint(pts[hi].X + ext, pts[hi]));
                            else
                            {
                                line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                                line2 = new Line2d(new Point2d(pts[hi].X + ext, pts[hi].Min), new Point2d(pts[hi].X, pts[hi].Min));
                                pt = line.LineIntersect(line2);
                                minPts.Add(new MinMaxPoint(pt.X, pts[hi].Max, pt.Y));
                            }
                            continue;
                        }
                    }

                    if (mm > lo && mm < hi && lo - 1 >= 0 && hi + 1 < pts.Count
                        && pts[lo - 1].Min == pts[lo].Min && pts[hi + 1].Min == pts[hi].Min)
                        minPts.Add(new MinMaxPoint(cur));
                }

                if (cur.Min < prev.Min && cur.Min < next.Min)
                {
                    //Lowest point: widen it on both sides
                    if (cur.X - ext >= range.Lower)
                        minPts.Add(new MinMaxPoint(cur.X - ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                        line2 = new Line2d(new Point2d(cur.X - ext, cur.Min), new Point2d(cur.X, cur.Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                    }

                    // The lowest value is held from cur.X - ext to cur.X + ext, each end clamped
                    // at its range bound.
                    minPts.Add(new MinMaxPoint(cur));

                    if (cur.X + ext <= range.Upper)
                        minPts.Add(new MinMaxPoint(cur.X + ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                        line2 = new Line2d(new Point2d(cur.X + ext, cur.Min), new Point2d(cur.X, cur.Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                    }
                }
                else if (cur.Min > prev.Min && cur.Min > next.Min)
                {
                    //Intersection of the shifted slopes
                    line = new Line2d(new Point2d(prev.X + ext, prev.Min), new Point2d(cur.X + ext, cur.Min));
                    // Example with ext 1: prev (0, -5), cur (2, -1), next (4, -5). The shifted
                    // edges meet at (2, -3), so this local top of Min is lowered to -3.
                    line2 = new Line2d(new Point2d(next.X - ext, next.Min), new Point2d(cur.X - ext, cur.Min));
                    pt = line.LineIntersect(line2);
                    minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                }
                else if (cur.Min < prev.Min && cur.Min > next.Min)
                {
                    // Falling through cur: the point is moved left by ext, held at Lower.
                    if (cur.X - ext >= range.Lower)
                        minPts.Add(new MinMaxPoint(cur.X - ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Lower, 1.0));
                        line2 = new Line2d(new Point2d(cur.X - ext, cur.Min), new Point2d(cur.X, cur.Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                    }
                }
                else if (cur.Min > prev.Min && cur.Min < next.Min)
                {
                    // Rising through cur: the point is moved right by ext, held at Upper.
                    if (cur.X + ext <= range.Upper)
                        minPts.Add(new MinMaxPoint(cur.X + ext, cur));
                    else
                    {
                        line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                        line2 = new Line2d(new Point2d(cur.X + ext, cur.Min), new Point2d(cur.X, cur.Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, cur.Max, pt.Y));
                    }
                }
            }

            //End of the min curve
            if (pts[last].X + ext > range.Upper || (pts[last].Min >= 0.0 && pts[last - 1].Min >= 0.0))
            {
                // Rising last Min segment at least ext long: it is shifted right by ext and read
                // at Upper; a reading above zero adds the zero crossing and a zero point at Upper.
                // When the enclosing condition fails, a point at Upper is built from the last
                // point instead.
                if (pts[last].Min > pts[last - 1].Min && System.Math.Abs(pts[last].X - pts[last - 1].X) >= ext)
                {
                    line = new Line2d(new Point2d(range.Upper, 0.0), new Point2d(range.Upper, 1.0));
                    line2 = new Line2d(new Point2d(pts[last - 1].X + ext, pts[last - 1].Min), new Point2d(range.Upper + ext, pts[last].Min));
                    Point2d end = line.LineIntersect(line2);

                    if (end.Y <= 0.0)
                        minPts.Add(new MinMaxPoint(end.X, pts[last].Max, end.Y));
                    else
                    {
                        line = new Line2d(new Point2d(range.Lower, 0.0), new Point2d(range.Upper, 0.0));
                        line2 = new Line2d(end, new Point2d(pts[last - 1].X + ext, pts[last - 1].Min));
                        pt = line.LineIntersect(line2);
                        minPts.Add(new MinMaxPoint(pt.X, pts[last].Max, pt.Y));
                        minPts.Add(new MinMaxPoint(range.Upper, 0.0, 0.0));
                    }
                }

                // Falling end: the lower last value is held from last.X - ext onward.
                if (pts[last].Min < pts[last - 1].Min)
                {
                    minPts.Add(new MinMaxPoint(pts[last].X - ext, pts[last]));
                    minPts.Add(new MinMaxPoint(pts[last]));
                }

                // Flat end adds pts[last] itself, shared with the cut curve.
                if (pts[last].Min == pts[last - 1].Min)
                    minPts.Add(pts[last]);
            }
            else
                minPts.Add(new MinMaxPoint(range.Upper, pts[last]));

            //Remove duplicated points
            for (int i = 0; i < maxPts.Count; i++)
                for (int j = 0; j < maxPts.Count; j++)
                    if (maxPts[i].CompareTo(maxPts[j]) == 0 && maxPts[i].Max == maxPts[j].Max && i != j)
                        max_curve.RemoveAt(j);

            // Same pass for the min envelope: a second point at the same position with the same
            // Min is removed through min_curve.RemoveAt, which edits minPts.
            for (int i = 0; i < minPts.Count; i++)
                for (int j = 0; j < minPts.Count; j++)
                    if (minPts[i].CompareTo(minPts[j]) == 0 && minPts[i].Min == minPts[j].Min && i != j)
                        min_curve.RemoveAt(j);

            //Replace points going backwards by the intersection of the neighbouring segments
            for (int i = 0; i < maxPts.Count; i++)
            {
                // The first two points and the last one lack a full pair of neighbouring segments,
                // so they are never replaced.
                if (i - 2 < 0 || i + 1 >= maxPts.Count)
                    continue;

                double x = maxPts[i].X;

                // A point left of its predecessor means the envelope steps backwards. Example:
                // positions 0, 3, 2, 5: at i = 2 the segments 0 to 3 and 2 to 5 are intersected,
                // points 3 and 2 become that one point, and the scan restarts.
                if (x.CompareTo(maxPts[i - 1].X) == -1)
                {
                    line = new Line2d(new Point2d(maxPts[i - 2].X, maxPts[i - 2].Max), new Point2d(maxPts[i - 1].X, maxPts[i - 1].Max));
                    line2 = new Line2d(new Point2d(maxPts[i].X, maxPts[i].Max), new Point2d(maxPts[i + 1].X, maxPts[i + 1].Max));
                    pt = line.LineIntersect(line2);

                    // A null intersection leaves the pair unchanged.
                    if (!object.ReferenceEquals(pt, null))
                    {
                        maxPts.RemoveAt(i);
                        maxPts.RemoveAt(i - 1);
                        // The new point takes Max from the intersection and Min 0.0; the merge
                        // below reads only X and Max from max points.
                        maxPts.Insert(i - 1, new MinMaxPoint(pt.X, pt.Y, 0.0));
                        // Setting i to 0 restarts the scan after the loop increment, and the guard
                        // skips indexes 0 and 1.
                        i = 0;
                    }
                }
            }

            // Same repair for the min envelope, keeping Min from the intersection and Max 0.0,
            // which the merge does not read from min points.
            for (int i = 0; i < minPts.Count; i++)
            {
                if (i - 2 < 0 || i + 1 >= minPts.Count)
                    continue;

                double x = minPts[i].X;

                if (x.CompareTo(minPts[i - 1].X) == -1)
                {
                    line = new Line2d(new Point2d(minPts[i - 2].X, minPts[i - 2].Min), new Point2d(minPts[i - 1].X, minPts[i - 1].Min));
                    line2 = new Line2d(new Point2d(minPts[i].X, minPts[i].Min), new Point2d(minPts[i + 1].X, minPts[i + 1].Min));
                    pt = line.LineIntersect(line2);

                    if (!object.ReferenceEquals(pt, null))
                    {
                        minPts.RemoveAt(i);
                        minPts.RemoveAt(i - 1);
                        minPts.Insert(i - 1, new MinMaxPoint(pt.X, 0.0, pt.Y));
                        i = 0;
                    }
                }
            }

            //Merge max and min curves into one curve
            MinMaxCurve final_curve = new MinMaxCurve();

            // common counts min points whose position matches some max point, each counted at most
            // once, so total is the length of the merged curve.
            int common = 0;
            for (int i = 0; i < minPts.Count; i++)
                for (int j = 0; j < maxPts.Count; j++)
                    if (minPts[i].CompareTo(maxPts[j]) == 0)
                    {
                        common++;
                        break;
                    }

            int total = minPts.Count + maxPts.Count - common;
            // -1 means neither envelope has been consumed yet; each step advances one of them, or
            // both at a shared position.
            int iMin = -1, iMax = -1;

            // Walks both envelopes in order of position. At a position found only in one envelope,
            // the other envelope is interpolated on its current segment. At a shared position
            // (within MinMaxPoint.tol, as counted above), both values are taken as they are.
            for (int n = 0; n < total; n++)
            {
                // Example: min positions 0, 2, 4 and max positions 0, 1, 4 give common 2 and total
                // 4. The merged positions are 0 (shared), 1 (Min interpolated between 0 and 2), 2
                // (Max interpolated between 1 and 4) and 4 (shared).
                if (minPts[iMin + 1].CompareTo(maxPts[iMax + 1]) < 0)
                {
                    iMin++;
                    // A vertical line at this min point's position, intersected with the current
                    // max segment, gives the Max there.
                    line = new Line2d(new Point2d(minPts[iMin].X, 0.0), new Point2d(minPts[iMin].X, 1.0));
                    line2 = new Line2d(new Point2d(maxPts[iMax].X, maxPts[iMax].Max), new Point2d(maxPts[iMax + 1].X, maxPts[iMax + 1].Max));
                    pt = line.LineIntersect(line2);
                    final_curve.m_Points.Items.Add(new MinMaxPoint(minPts[iMin].X, pt.Y, minPts[iMin].Min));
                }
                else if (minPts[iMin + 1].CompareTo(maxPts[iMax + 1]) > 0)
                {
                    iMax++;
                    // Likewise a vertical line at this max point's position gives the Min on the
                    // current min segment.
                    line = new Line2d(new Point2d(maxPts[iMax].X, 0.0), new Point2d(maxPts[iMax].X, 1.0));
                    line2 = new Line2d(new Point2d(minPts[iMin].X, minPts[iMin].Min), new Point2d(minPts[iMin + 1].X, minPts[iMin + 1].Min));
                    pt = line.LineIntersect(line2);
                    final_curve.m_Points.Items.Add(new MinMaxPoint(maxPts[iMax].X, maxPts[iMax].Max, pt.Y));
                }
                else if (minPts[iMin + 1].CompareTo(maxPts[iMax + 1]) == 0)
                {
                    iMin++;
                    iMax++;
                    final_curve.m_Points.Items.Add(new MinMaxPoint(minPts[iMin].X, maxPts[iMax].Max, minPts[iMin].Min));
                }
            }

            return final_curve;
        }

        /// <summary>
        /// Raises four change notifications in a fixed order, each for the property name returned
        /// by the call passed to OnPropertyChanged; no point data is changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnitUpDate()
        {
            OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55832));
            OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55838));
            OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55848));
            OnPropertyChanged(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(55858));
        }

        #endregion


    }
}
