/*
 * Holds a buckling length and an effective-length coefficient, and keeps the coefficient in step
 * with a buckling type so that a bound view shows a matching icon. Setting Type copies that type's
 * default coefficient from the static table k. Setting Coefficient looks the value up in the same
 * table and picks the type at that position, or User when the value is not listed. Both paths
 * raise change notifications for Icon and IconSmall, which read the shared dictionaries in
 * BucklingTypeIcons.
 */
using BraveRex.Data;
using EC2.Properties;
using System;
using System.Windows;
using BraveRex.Controls;

namespace EC2.Data
{
    public class BucklingData : BaseData
    {
        BucklingType type;
        public BucklingType Type
        {
            get { return type; }
            set
            {
                type = value;

                //on change type set default values
                if (type != BucklingType.User)
                {
                    // Writes the field rather than the Coefficient property, so the reverse lookup
                    // that picks a type from a value does not run and replace the type just
                    // chosen.
                    coefficient = (DataCell)k[(int)value];
                    OnPropertyChanged("Coefficient");
                }

                OnPropertyChanged("Type");
                OnPropertyChanged("Icon");
                OnPropertyChanged("IconSmall");
            }
        }

        DataCell length = new DataCell(1d);
        public DataCell Length
        {
            get { return length; }
            set
            {
                // A negative value is dropped silently with no notification. NaN passes, because
                // any comparison with NaN is false.
                if ((double)value < 0) return;
                length = value;
                OnPropertyChanged("Length");
            }
        }

        DataCell coefficient = new DataCell(1d);
        public DataCell Coefficient
        {
            get { return coefficient; }
            set
            {
                if ((double)value < 0) return;
                coefficient = value;

                // The value 2 sits at positions 0 and 3, so it always yields index 0. For example,
                // 0.5 yields 4, and 3 yields -1, which leads to User below.
                var index = k.IndexOf((double)value);

                //set type
                if (index >= 0)
                {
                    var types = Enum.GetValues(type.GetType());
                    if (index >= types.Length) index = -1;
                    else if (!(index == 0 && type == BucklingType.Etype) && !(index == 4 && type == BucklingType.Atype))
                    {
                        type = (BucklingType)types.GetValue(index);
                        OnPropertyChanged("Icon");
                        OnPropertyChanged("IconSmall");
                    }
                }
                if (index < 0)
                {
                    type = BucklingType.User;
                    OnPropertyChanged("Icon");
                    OnPropertyChanged("IconSmall");
                }

                OnPropertyChanged("Coefficient");
            }
        }

        public new Style Icon
        { get { try { return BucklingTypeIcons.Icons[type]; } catch { return null; } } }
        public Style IconSmall
        { get { try { return BucklingTypeIcons.SmallIcons[type]; } catch { return null; } } }

        static readonly double[] k = { 2, 4, 1, 2, 0.5, double.NaN };

        public BucklingData()
        {
        }
    }

    public class BucklingTypeMap : EnumToValueMap<BucklingType>
    {
        static public BucklingTypeMap Names = new BucklingTypeMap();
    }
}
