using System;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
    // Short call helpers that Calculator.48-52 hold no readable twin for, each written from what its callers pass and expect.
    public static partial class Calculator
    {
        private static object ajb(object cell) => (double)(DataCell)cell;
        private static object akt(object issue) => ((IssueData)issue).Analysis;
        private static double bfz(double value) => System.Math.Abs(value);
        private static double bis(double a, double b) => System.Math.Min(a, b);
        private static double biq(double a, double b) => System.Math.Max(a, b);
        private static double blz(double a, double b) => System.Math.Max(a, b);
        private static double bgo(double value) => value * value;
        private static double bgp(double value) => System.Math.Sqrt(value);
        private static double bgk(double value) => System.Math.Sign(value);
        private static bool bbk(string a, string b) => string.Equals(a, b);
        private static double Pow(double value, double power) => System.Math.Pow(value, power);
        private static double Square(double value) => value * value;
        private static DataCell ToDataCell(double value) => (DataCell)value;
    }
}
