/*
 * Equality comparer for netDxf DimensionBase entities that defers to each entity's own Equals and
 * GetHashCode; x and obj must not be null.
 */
using System;
using System.Collections.Generic;
using netDxf.Entities;

namespace BraveRex.Controls.Primitives
{
    public class DimensionBaseComparer :
        IEqualityComparer<DimensionBase>
    {
        public bool Equals(DimensionBase x, DimensionBase y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(DimensionBase obj)
        {
            return obj.GetHashCode();
        }
    }

}
