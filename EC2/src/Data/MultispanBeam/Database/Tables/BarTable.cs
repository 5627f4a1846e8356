/*
 * Typed table of BarRow records that only passes its two constructors through to the generic base
 * table.
 */
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Data.MultispanBeam.Database.Tables
{
    public sealed class BarTable : Base.Table<BarRow>
    {
        public BarTable()
            : base()
        {

        }

        public BarTable(bool create) : base(create)
        {
        }
    }
}
