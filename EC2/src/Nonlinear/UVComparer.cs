/*
 * Orders UV values by U alone, ascending; any two with equal U compare as equal.
 */
using Fem.Lab;
using System.Collections.Generic;
namespace EC2.Nonlinear
{
	internal class UVComparer : IComparer<UV>
	{
		public int Compare(UV a, UV b)
		{
            if (a.U > b.U)
            {
                return 1;
            }
            if (a.U < b.U)
            {
                return -1;
            }
			return 0;
		}
	}
}
