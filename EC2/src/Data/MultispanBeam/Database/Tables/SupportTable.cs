/*
 * Typed table of SupportRow records that only passes its two constructors through to the generic
 * base table.
 */
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Data.MultispanBeam.Database.Tables
{
    public sealed class SupportTable : Base.Table<SupportRow>
    {
        public SupportTable()
            : base()
        {

        }

        public SupportTable(bool create) : base(create)
        {
        }
    }
}
