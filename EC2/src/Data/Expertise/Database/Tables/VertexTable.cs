/*
 * Table of VertexRow items that adds nothing to the base Table class.
 */
namespace EC2.Data.Expertise.Database.Tables
{
	using EC2.Data.Expertise.Database.Rows;
	using EC2.Data.MultispanBeam.Database.Tables.Base;
	public class VertexTable : Table<VertexRow>
	{
	}
}
