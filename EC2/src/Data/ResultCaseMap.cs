
/*
 * Maps ResultCase values to display names; the static constructor stores one instance in the
 * inherited Names before first use.
 */
namespace EC2.Data
{
    public class ResultCaseMap : BraveRex.Data.EnumToValueMap<ResultCase>
    {
        internal ResultCaseMap()
        {

        }

        static ResultCaseMap()
        {
            Names = new ResultCaseMap();
        }

        public override string ToString(ResultCase value)
        {
            return GetName(value);
        }
    }
}
