/*
 * A plain settable record of one vertex's number, coordinate, stress and whether the maximum
 * allowable stress was exceeded.
 */
using System;
using System.Windows;
using EC2.Data;

namespace EC2.Calculation.Expertise
{
    public class ResultForVertices : IStressResult
    {
        public Int32 VertexNumber { get; set; }

        public Point Coord { get; set; }

        public Double Stress { get; set; }

        public bool IsExceededMaximumAllowableStress { get; set; }

        public ResultForVertices()
        {
            this.Coord = default( Point );
        }
    }
}
