/*
 * Table of ComplexLoadRow items that handles UnitUpDate by forwarding the call to each row in
 * Items.
 */
namespace EC2.Data.Expertise.Database.Tables
{
	using EC2.Data.Expertise.Database.Rows;
	using EC2.Data.MultispanBeam;
	using EC2.Data.MultispanBeam.Database.Tables.Base;
	public class ComplexLoadTable : Table<ComplexLoadRow>, IUnitUpDate
	{
		public void UnitUpDate()
		{
			foreach (ComplexLoadRow complexLoadRow in this.Items)
			{
				complexLoadRow.UnitUpDate();
			}
		}
	}
}
