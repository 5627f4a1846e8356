using System;
using EC2.Data;

namespace EC2.Math
{
    public static partial class Calculator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetRemainingDepth(SectionType s, bool isShear, bool isM, double t)
        {
            double m;

			switch (s)
            {
				case SectionType.Rectangular:
                    // Every section type returns its full depth minus t, so a t above the full
                    // depth gives a negative result.
                    return (isShear ? H : B) - t;
				case SectionType.LShape:
				case SectionType.TShape:
                    return (isShear ? H : FlangeWidth) - t;
				case SectionType.HShape:
                    if (isShear)
                    {
                        return H - t;
                    }
                    // Without shear, the larger of the two values is used as the full depth.
                    return (BottomFlangeWidth > FlangeWidth ? BottomFlangeWidth : FlangeWidth) - t;
				case SectionType.Circular:
                    return 2 * Radius - t;
				case SectionType.Polygonal:
                    {
                        double v = Radius - t;
                        // The offset goes on the first coordinate for bending and on the second
                        // for shear. isM sets which side it falls on through its sign.
                        double h = isShear ? 0 : (isM ? v : -v);
                        double w = isShear ? (isM ? v : -v) : 0;
                        Point2d p = new Point2d(h, w);
                        Matrix2d r = (Matrix2d)CreateRotation(2 * System.Math.PI / NumBars);
                        // m starts at positive infinity so the first vertex always sets it. If
                        // NumBars is zero the loop never runs, and the method returns Radius minus
                        // infinity, which is negative infinity.
                        m = double.PositiveInfinity;

			            // p is turned by 2π/NumBars on each pass, so every one of the NumBars positions
			            // is tested exactly once.
			            for (int i = 0; i < NumBars; i++)
                        {
                            if (GetPoint2dY(p) < m)
                            {
                                m = GetPoint2dY(p);
                            }
                            p = (Point2d)MultiplyPointByMatrix(p, r);
                        }

                        // The remaining depth is measured from the smallest value found over all
                        // positions.
                        return Radius - m;
                    }
				default:
                    // Unlisted section types give zero remaining depth.
                    return 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetClampedDepth(SectionType k, bool isShear, bool isM, double n)
        {
            // Any section type not listed below keeps this starting value of t.
            double t = H;

			switch (k)
            {
				case SectionType.Rectangular:
                    t = isShear ? H : B;
                    break;
				case SectionType.LShape:
				case SectionType.TShape:
                    t = isShear ? H : FlangeWidth;
                    break;
				case SectionType.HShape:
                    t = isShear ? H : GetMaxExternalMoment(FlangeWidth, BottomFlangeWidth);
                    break;
				case SectionType.Polygonal:
				case SectionType.Circular:
                    t = 2 * Radius;
                    break;
            }

            // Depth is n times (t minus Cover), then held inside
            // 0..t. For example, t = 500, C = 50 and n = 0.4 give 180, while n = 1.2 gives 540,
            // which is held at 500.
            double x = n * (t - Cover);
            if (x > t)
            {
                x = t;
            }
            else if (x < 0)
            {
                x = 0;
            }

			return GetCompressedArea(k, isShear, isM, x);
		}

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double GetCompressedArea(SectionType k, bool isShear, bool isM, double n)
        {
            // Unlisted section types give an area of zero.
            double t = 0;

			switch (k)
            {
				case SectionType.Rectangular:
                    // Shear and bending use the two sides in opposite roles: the width for one is
                    // the depth for the other.
                    t = n * (isShear ? B : H);
                    break;
				case SectionType.LShape:
                    // Each branch starts from the width at the edge that n is measured from. Once
                    // n passes the step depth, it corrects for the width change across the step.
                    if (isShear && isM)
                    {
                        t = n * FlangeWidth;
                        if (n > FlangeThickness)
                        {
                            t -= (FlangeWidth - B) * (n - FlangeThickness);
                        }
                    }
                    else if (isShear)
                    {
                        t = n * B;
                        // This threshold is measured from the far edge, so the wide part is
                        // counted only in the last FlangeThickness of depth.
                        if (n > H - FlangeThickness)
                        {
                            t += (FlangeWidth - B) * (n - H + FlangeThickness);
                        }
                    }
                    else if (isM)
                    {
                        t = n * H;
                        if (n > B)
                        {
                            t -= (n - B) * (H - FlangeThickness);
                        }
                    }
                    else
                    {
                        t = n * FlangeThickness;
                        if (n > FlangeWidth - B)
                        {
                            t += (H - FlangeThickness) * (n - FlangeWidth + B);
                        }
                    }
                    break;
				case SectionType.TShape:
                    if (isShear && isM)
                    {
                        t = n * FlangeWidth;
                        if (n > FlangeThickness)
                        {
                            t -= (FlangeWidth - B) * (n - FlangeThickness);
                        }
                    }
                    else if (isShear)
                    {
                        t = n * B;
                        if (n > H - FlangeThickness)
                        {
                            t += (FlangeWidth - B) * (n - H + FlangeThickness);
                        }
                    }
                    else
                    {
                        t = n * FlangeThickness;
                        if (n > (FlangeWidth - B) / 2)
                        {
                            // Past the lower threshold, o grows with n and stops at B once n
                            // passes the upper threshold. For example, with FlangeWidth = 10 and B = 4
                            // the thresholds are 3 and 7, so n = 5 gives o = 2 and n = 9 gives o =
                            // 4.
                            double o = n > (FlangeWidth + B) / 2 ? B : n - (FlangeWidth - B) / 2;
                            t += o * (H - FlangeThickness);
                        }
                    }
                    break;
				case SectionType.HShape:
                    if (isShear)
                    {
                        // isM swaps the roles of the two sides, so the same formula serves both
                        // bending directions.
                        double cj = isM ? FlangeThickness : BottomFlangeThickness;
                        double ck = isM ? FlangeWidth : BottomFlangeWidth;
                        double cl = isM ? BottomFlangeThickness : FlangeThickness;
                        double cm = isM ? BottomFlangeWidth : FlangeWidth;
                        t = n * ck;
                        // The area is piecewise linear in n. After cj it drops to the narrower
                        // width, and after H-cl it widens again by cm-B.
                        if (n > cj)
                        {
                            t -= (ck - B) * (n - cj);
                            if (n > H - cl)
                            {
                                t += (cm - B) * (n - H + cl);
                            }
                        }
                    }
                    else
                    {
                        // m picks the larger of FlangeWidth and BottomFlangeWidth. That ordering makes ck the larger
                        // value, and cj, cl and cm follow the same side.
                        bool m = FlangeWidth > BottomFlangeWidth;
                        double cj = m ? FlangeThickness : BottomFlangeThickness;
                        double ck = m ? FlangeWidth : BottomFlangeWidth;
                        double cl = m ? BottomFlangeThickness : FlangeThickness;
                        double cm = m ? BottomFlangeWidth : FlangeWidth;
                        t = n * cj;
                        // This is the same capped band rule as the T section, measured against ck
                        // here.
                        if (n > (ck - B) / 2)
                        {
                            double o = n > (ck + B) / 2 ? B : n - (ck - B) / 2;
                            t += o * (H - cj - cl);
                        }
                        // A second band uses cm, so the outer part adds width cl between (ck-cm)/2
                        // and (ck+cm)/2.
                        if (n > (ck - cm) / 2)
                        {
                            double p = n > (ck + cm) / 2 ? cm : n - (ck - cm) / 2;
                            t += p * cl;
                        }
                    }
                    break;
				case SectionType.Polygonal:
                    {
                        // The polygon area is taken from the points built for depth n and the
                        // chosen direction.
                        Point2d[] u = GetClippedPolygon(Radius, n, isShear, isM);
                        t = InvokeGetAreaOfContour(u);
                    }
                    break;
				case SectionType.Circular:
                    {
                        // n is first held within 0..2·Radius before it is used in the expression
                        // below.
                        n = GetMinimum(GetMaxExternalMoment(n, 0), 2 * Radius);
                        double a = Acos(n / Radius - 1);
                        // a depends on n relative to Radius, and the area follows from a through
                        // this expression.
                        t = Radius * Radius * (System.Math.PI - a + 0.5 * Sin(2 * a));
                    }
                    break;
            }

			return t;
		}
	}
}
