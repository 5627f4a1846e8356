/*
 * Extends Row with a reference to a StructureDatabase that is assigned after construction, and
 * supplies two constant predicates.
 */
namespace EC2.Data.MultispanBeam.Database.Rows.Base
{
    using BraveRex.Kombinator;
    public class StructureDatabaseRow : Row
    {
        protected StructureDatabase db;

        /// <summary>
        /// Until this is called, db is null, since the parameterless constructor leaves it unset.
        /// </summary>
        internal void SetDatabase(StructureDatabase database)
        {
            this.db = database;
        }

        public StructureDatabaseRow()
        {
        }

        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
