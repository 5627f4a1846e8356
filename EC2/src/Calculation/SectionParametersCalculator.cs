/*
 * Computes the area A and the second moments Iy and Iz of an element's cross-section, picking a
 * formula by section type. Rectangles use the closed form b·h³/12. H, L and T sections are split
 * into rectangular plates whose moments are summed, with Iy adding a parallel-axis term about a
 * centroid height measured from the section bottom. For these shapes A is copied from
 * ShapeData.Area, which is also the divisor for that centroid.
 */
using System;
using System.Windows;

using EC2.Data;

namespace EC2.Calculation
{
    using Math = System.Math;
    public class SectionParametersCalculator
    {
        /// <summary>
        /// 記載している単位は[N]と[mm]
        /// </summary>
        public static SectionParameters Calculate(ElementData element)
        {
            SectionParameters result = new SectionParameters();

            switch (element.Type)
            {
                case SectionType.Rectangular:
                    var shapeData = element.ShapeData;
                    // Example: Width 200 and Height 400 give Iy = 200·400³/12 ≈ 1.067e9 mm⁴, Iz ≈
                    // 2.667e8 mm⁴ and A = 80000 mm².
                    result.Iy = shapeData.Width * Math.Pow(shapeData.Height, 3) / 12;
                    result.Iz = shapeData.Height * Math.Pow(shapeData.Width, 3) / 12;
                    result.A = shapeData.Width * shapeData.Height;
                    break;
                case SectionType.HShape:
                    result = FooForHShape(element);
                    // Set after the call because the helper returns a new object with only Iy and
                    // Iz filled.
                    result.A = element.ShapeData.Area;
                    break;
                case SectionType.LShape:
                case SectionType.TShape:
                    result = BarForLOrTShape(element);
                    result.A = element.ShapeData.Area;
                    break;
                // Any other section type throws NotImplementedException.
                default:
                    throw new NotImplementedException();
            }

            return result;
        }

        /// <summary>
        /// H形断面
        /// </summary>
        static SectionParameters FooForHShape(ElementData a)
        {
            SectionParameters sectionParams = new SectionParameters();

            var shapeData = a.ShapeData;

            //鉄骨
            double tb = shapeData.BottomFlangeHeight;
            double tt = shapeData.TopFlangeHeight;
            double bb = shapeData.BottomFlangeWidth;
            double bt = shapeData.TopFlangeWidth;
            double tw = shapeData.Width;
            double hs = shapeData.Height;
            double sectionArea = shapeData.Area;

            // The web spans the height left between the flanges, and the bottom flange occupies y
            // = 0 to tb.
            double hw = hs - tb - tt;

            double firstMomentBottom = tb * bb * tb / 2.0;
            double firstMomentWeb = hw * tw * (hw / 2.0 + tb);
            double firstMomentTop = tt * bt * (tt / 2.0 + (hs - tt));
            double firstMoment = firstMomentBottom + firstMomentWeb + firstMomentTop;
            // Example: tb = tt = 10, bb = bt = 100, tw = 10, hs = 200 and Area = 3800 give 5000 +
            // 180000 + 195000 = 380000, so self_G = 100 (mid-height). A zero Area gives an
            // infinite or NaN centroid, not an exception.
            double self_G = firstMoment / sectionArea;

            double iyBottom = bb * Math.Pow(tb, 3) / 12.0 + bb * tb * Math.Pow(self_G - tb / 2.0, 2);
            double iyWeb = tw * Math.Pow(hw, 3) / 12.0 + hw * tw * Math.Pow(hw / 2.0 + tb - self_G, 2);
            double iyTop = bt * Math.Pow(tt, 3) / 12.0 + bt * tt * Math.Pow(hs - tt / 2.0 - self_G, 2);
            sectionParams.Iy = iyBottom + iyWeb + iyTop;

            // There is no offset term, so every plate is treated as centred on one vertical axis.
            double izTop = tt * Math.Pow(bt, 3) / 12.0;
            double izWeb = hw * Math.Pow(tw, 3) / 12.0;
            double izBottom = tb * Math.Pow(bb, 3) / 12.0;
            sectionParams.Iz = izTop + izWeb + izBottom;
            return sectionParams;
        }

        /// <summary>
        /// L,T形断面
        /// </summary>
        private static SectionParameters BarForLOrTShape(ElementData a)
        {
            SectionParameters sectionParams = new SectionParameters();

            var shapeData = a.ShapeData;

            double ts = shapeData.TopFlangeHeight;
            double bf = shapeData.TopFlangeWidth;
            double bs = shapeData.Width;
            double hs = shapeData.Height;
            
            double sectionArea = shapeData.Area;

            // The flange fills the top ts of the height, and the web of width bs fills the rest
            // upward from y = 0.
            double firstMomentFlange = ts * bf * (hs - ts / 2.0);
            double firstMomentWeb = (hs - ts) * bs * ((hs - ts) / 2.0);
            double firstMoment = firstMomentFlange + firstMomentWeb;
            double self_G = firstMoment / sectionArea;

            double iyFlange = Math.Pow(ts, 3) * bf / 12.0 + ts * bf * Math.Pow(hs - ts / 2.0 - self_G, 2);
            double iyWeb = bs * Math.Pow(hs - ts, 3) / 12.0
                           + (hs - ts) * bs * Math.Pow((hs - ts) / 2.0 - self_G, 2);
            sectionParams.Iy = iyFlange + iyWeb;

            // As with the H section, Iz has no offset term, so flange and web share one vertical
            // centroid axis.
            double izFlange = ts * Math.Pow(bf, 3) / 12.0;
            double izWeb = (hs - ts) * Math.Pow(bs, 3) / 12.0;
            sectionParams.Iz = izFlange + izWeb;
            return sectionParams;
        }
    }
}
