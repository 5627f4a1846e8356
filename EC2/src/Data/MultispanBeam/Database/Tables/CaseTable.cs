/*
 * Declares the table of CaseRow records, with both constructors passing straight to the Table
 * base.
 */
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Data.MultispanBeam.Database.Tables.Base;

namespace EC2.Data.MultispanBeam.Database.Tables
{
    public sealed class CaseTable : Table<CaseRow>
    {
        public CaseTable()
        { }

        public CaseTable(bool create) : base(create)
        { }
    }

}
