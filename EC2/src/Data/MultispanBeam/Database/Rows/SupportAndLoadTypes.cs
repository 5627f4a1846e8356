/*
 * Support kinds and load shapes used by multispan beam rows.
 */
using BraveRex.Data;
using BraveRex.Common;
using EC2.Data.MultispanBeam.Database.Tables;

namespace EC2.Data.MultispanBeam.Database.Rows
{
    public enum SupportType { Cantilever, Pinned, Fixed };

    public enum LoadType { ContinuesLoad, ConcentratedForce, ConcentratedBendingMoment, TrapezoidalLoad };
}
