using System;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
    }
}
