/*
 * A point row that holds a rod diameter; its setter keeps only valid new values and raises a
 * change notification on every set.
 */
namespace EC2.Data.Expertise.Database.Rows
{
    using OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using EC2.Data.Expertise.Database.Rows.Base;
    using BraveRex.ViewerDV2.Interfaces;

    public class RodRow : PointRow, ISelectable, ISelectableValidatableRod, ISpatial, INotifyPropertyChanged, IValidatable
    {
        private double diameter;

        public double Diameter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return diameter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Values equal to the current one, NaN, or below 0.004 are dropped, so setting
                // 0.002 keeps the old diameter; the notification below still fires either way.
                if (value != diameter && !double.IsNaN(value) && value >= 0.004)
                {
                    diameter = value;
                }
                OnPropertyChanged(BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(0x2852));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RodRow()
        {
        }
    }
}
