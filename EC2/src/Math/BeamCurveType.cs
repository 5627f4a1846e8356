using System;
using EC2.Math;

namespace EC2.Math
{
    public delegate void DrawInterDiag();

    public enum BeamCurveType
    {
        Unknown,
        Parabola, //одна парабола
        TwoParabolas, //две параболы
        TwoLinesV, //две наклонные линии
        TwoLinesZ, //две наклонные линии и терраса по центру
        Line,      //одна наклонная линия
        Terrace,    //одна линия, терраса
    }

    /// <summary>
    /// This enum mirrors BeamCurveType member for member with the same values, so a numeric cast
    /// maps equal names. Keep both lists in step.
    /// </summary>
    public enum ColumnCurveType
    {
        Unknown,
        Parabola, //одна парабола
        TwoParabolas, //две параболы
        TwoLinesV, //две наклонные линии
        TwoLinesZ, //две наклонные линии и терраса по центру
        Line,      //одна наклонная линия
        Terrace,    //одна линия, терраса
    }
}
