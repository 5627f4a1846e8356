/*
 * Describes a load combination: its load case type, an id and an array of final factors. It also
 * builds two localized texts. One lists the factors, and the other gives a display name made from
 * the type's mapped name, a localized combination label and the id.
 */
using System;

namespace EC2.Data.MultispanBeam
{
    public class Combination
    {
        private LoadCaseType _type;
        private double[] _finalFactors;
        private int _id;

        public LoadCaseType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public double[] FinalFactors
        {
            get { return _finalFactors; }
            set { _finalFactors = value; }
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string FinalFactorsAsString
        {
            get
            {
                string ret = String.Empty;

                // FinalFactors must be set before this is read, and an empty array gives an empty
                // string. Example: for factors {1.35, 1.5} the result is " <label> 1: 1.35,
                // <label> 2: 1.5". Each item starts with a space, a comma comes between items, and
                // the numbers are printed in the current culture.
                for (int i = 0; i < FinalFactors.Length; i++)
                {
                    ret += (" " + BraveRex.Culture.GetLocalizedResourcesSet(Properties.Resources.ResourceManager, BraveRex.CultureType.UICulture).GetString("LoadFactors_Variant19") + " " + (i + 1) + ": " + FinalFactors[i]);
                    if (i < FinalFactors.Length - 1)
                        ret += ",";
                }
                return ret;
            }
        }

        public string ExtendedName
        {
            get
            {
                // The localized format string gets the type name as argument 0, the combination
                // label as argument 1 and Id as argument 2. Type must have an entry in
                // LoadCaseTypeMap.Names.
                return string.Format(BraveRex.Culture.GetLocalizedResourcesSet(Properties.Resources.ResourceManager, BraveRex.CultureType.UICulture).GetString("LoadCaseName_CombinationFormat"), LoadCaseTypeMap.Names[Type], BraveRex.Culture.GetLocalizedResourcesSet(Properties.Resources.ResourceManager, BraveRex.CultureType.UICulture).GetString("LoadCaseName_Combination"), Id);
            }
        }
    }
}
