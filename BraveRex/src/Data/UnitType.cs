/*
 * Pairs a unit name with a scale factor and builds an observable list of force units whose factors
 * all give pounds per one unit, with lb as the 1.0 base.
 */
using BraveRex.Common;
using System.Collections.ObjectModel;
using System.Windows;
using BraveRex.Data;


namespace BraveRex.Data
{
    public class UnitType
    {
        private string name;
        /// <summary>
        /// How many pounds one of this unit equals; for example, oz is 1/16 = 0.0625.
        /// </summary>
        private double factor;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public double Factor
        {
            get { return factor; }
            set { factor = value; }
        }

        public UnitType(string name, double factor)
        {
            this.name = name;
            this.factor = factor;
        }
    }

    public class ComboBoxForceType : ObservableCollection<UnitType>
    {
        public ComboBoxForceType()
        {
            Add(new UnitType("lb", 1.0));
            Add(new UnitType("oz", 1.0 / 16.0));
            // Gram is the kilogram factor divided by 1000: 2.20462262184878 / 1000 =
            // 0.00220462262184878.
            Add(new UnitType("g", 0.00220462262184878));
            Add(new UnitType("kg", 2.20462262184878));
            Add(new UnitType("N", 0.224808943099711));

        }

    }
}
