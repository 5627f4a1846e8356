/*
 * Holds one bar's position, diameter and yield strength; the constructor defaults the elastic
 * modulus to 2e+11 and marks the bar as not in tension.
 */
using System;

namespace EC2.Calculation.Expertise
{
    using Math = System.Math;
    public class ReinforcementBar
    {
        public ReinforcementBar(System.Windows.Point point, double diameter,double fy)
        {
            this.Coordinate = point;
            this.Diameter = diameter;
            this.fy = fy;
            YoungModulus = 2e+11;
            IsTension = false;
        }

        public System.Windows.Point Coordinate { get; set; }
        public double Diameter { get; set; }
        /// <summary>
        /// Circle area from the diameter, e.g. diameter 0.02 gives about 3.14e-4.
        /// </summary>
        public double Area { get { return Math.PI * Diameter * Diameter / 4; } }

        public bool IsTension { get; set; }
        public double YoungModulus { get; set; }
        public double fy { get; set; }
    }
}
