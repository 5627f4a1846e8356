/*
 * Holds the rod counts for one area and works out the installed and provided totals from a
 * per-position array, raising property-change notifications so bound views refresh values derived
 * from them. RodsInstalled, RodsProvided and IsRodsDispatched have no setters, so the setters of
 * NumRods, RodsNumbers and SharedCorners raise notifications for them as well. DeepCopy returns a
 * clone that does not share the array.
 */
using System;
using BraveRex.Data;
using System.Windows.Media.Media3D;
using EC2.Math;

namespace EC2.Data
{
    public class RodsAreaData : BaseData
    {
        private int mRodsNum;
        public int NumRods
        {
            get { return mRodsNum; }
            set 
            { 
                mRodsNum = value;
                OnPropertyChanged("NumRods");
                OnPropertyChanged("RodsNumbers");
                OnPropertyChanged("RodsProvided");
            }
        }

        private bool isTooDense;
        public bool IsTooDense
        {
            get { return isTooDense; }
            set { isTooDense = value; OnPropertyChanged("CanDispatchRods"); }
        }

        private int[] mRodsNumbers;
        public int[] RodsNumbers
        {
            get { return mRodsNumbers; }
            set 
            {
                mRodsNumbers = value; 
                
                OnPropertyChanged("NumRods");
                OnPropertyChanged("SharedCorners");
                OnPropertyChanged("RodsNumbers");
                OnPropertyChanged("RodsInstalled");
                OnPropertyChanged("RodsProvided");
                OnPropertyChanged("IsRodsDispatched");
                OnPropertyChanged("NumberOfRodsDifference");
            }
        }

        private int mSharedCorners;
        public int SharedCorners
        {
            get { return mSharedCorners; }
            set 
            {
                mSharedCorners = value;
                OnPropertyChanged("RodsNumbers");
                OnPropertyChanged("RodsInstalled");
                OnPropertyChanged("RodsProvided");
                OnPropertyChanged("IsRodsDispatched");
                OnPropertyChanged("SharedCorners");
            }
        }

        public int RodsInstalled
        {
            get
            {
                if (RodsNumbers != null && RodsNumbers.Length != 0)
                {
                    int[] rods = RodsNumbers;
                    int num = 0;

                    for (int i = 0; i < rods.Length; i++)
                    {
                        num += rods[i];
                    }

                    // Null or empty gives 0. One entry returns the sum as it is. Two entries
                    // return half the sum, e.g. {4,6} gives 10/2 = 5. Three or more subtract one
                    // per entry, e.g. {3,4,5} gives 12 - 3 = 9.
                    switch (rods.Length)
                    {
                        case 1:
                            return num;
                        case 2:
                            return num / 2;
                        default:
                            return num - rods.Length;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public int RodsProvided
        {
            // Once any rods are installed, the count worked out from RodsNumbers replaces the
            // planned NumRods. For example, {4,6} gives 5 whatever NumRods holds.
            get { return IsRodsDispatched ? RodsInstalled : mRodsNum; }
        }

        public bool IsRodsDispatched
        {
            get { return RodsInstalled > 0; }
        }

        public bool IsRodsIncreased
        {
            // Compares the installed count against the planned NumRods.
            get { return RodsInstalled > mRodsNum; }
        }

        public RodsAreaData DeepCopy()
        {
            // MemberwiseClone copies only the array reference, so a new array is allocated and
            // filled below. BlockCopy takes a byte count, hence Length times sizeof(int).
            RodsAreaData newRodsArea = (RodsAreaData)MemberwiseClone();

            if (mRodsNumbers != null)
            {
                newRodsArea.mRodsNumbers = new int[mRodsNumbers.Length];
                Buffer.BlockCopy(mRodsNumbers, 0, newRodsArea.mRodsNumbers, 0, mRodsNumbers.Length * sizeof(int));
            }
            
            return newRodsArea;
        }

        public RodsAreaData()
        { }
    }
}
