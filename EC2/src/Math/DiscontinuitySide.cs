/*
 * Two identical Left/Right enums, the second named for columns.
 */
using System;
using EC2.Math;

namespace EC2.Math
{
    public enum DiscontinuitySide
    {
        Left,
        Right,
    }

    public enum ColumnDiscontinuitySide
    {
        Left,
        Right,
    }
}
