/*
 * A point row that finds its neighbouring vertices on each read by position in db's vertex table
 * instead of storing links to them. The previous and next vertices come from Index minus and plus
 * one, passed to GetByCircularIndex.
 */
namespace EC2.Data.Expertise.Database.Rows
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using EC2.Data.Expertise.Database.Rows.Base;
    using BraveRex.ViewerDV2.Interfaces;

    public class VertexRow : PointRow, ISelectable, ISelectablePoint, INotifyPropertyChanged, ISpatial
    {
        /// <summary>
        /// Computed from the table on every read, so it is kept out of XML serialization and no
        /// vertex-to-vertex references are written.
        /// </summary>
        [XmlIgnore]
        public VertexRow PrevVertex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With db null there is no vertex table to search, so the neighbour is reported as
                // null.
                if (db != null)
                {
                    return EC2.Math.Extensions.ListExtensions.GetByCircularIndex<VertexRow>(db.VertexTable.Items, Index - 1);
                }
                return null;
            }
        }

        [XmlIgnore]
        public VertexRow NextVertex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (db != null)
                {
                    // Index + 1 goes to GetByCircularIndex unchanged; any handling of positions
                    // past the last vertex is left to that helper.
                    return EC2.Math.Extensions.ListExtensions.GetByCircularIndex<VertexRow>(db.VertexTable.Items, Index + 1);
                }
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VertexRow()
        {
        }
    }
}
