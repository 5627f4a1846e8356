/*
 * Typed table of LoadRow records that removes the loads tied to a given bar or case key and passes
 * a unit update on to each of its rows.
 */
using System.Linq;
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Data.MultispanBeam.Database.Tables
{
    public sealed class LoadTable : Base.Table<LoadRow>, IUnitUpDate
    {
        public LoadTable()
            : base()
        {

        }

        public LoadTable(bool create) : base(create)
        {
        }


        /// <summary>
        /// Both delete methods pick rows by foreign key, BarId or CaseId, and hand the matches to
        /// the base Delete.
        /// </summary>
        public void DeleteByBarFK(int barFK)
        {
            Delete(items.Where(o => o.BarId == barFK));
        }

        public void DeleteByCaseFK(int caseFK)
        {
            Delete(items.Where(o => o.CaseId == caseFK));
        }


        public void UnitUpDate()
        {
            foreach (var item in this.Items)
            {
                item.UnitUpDate();
            }
        }
    }
}
