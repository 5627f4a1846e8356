using BraveRex.Common;
using System.Windows;
using System.Windows.Media;

#if EC3
using BraveRex;
using BraveRex.Drawings;
using BraveRex.Parameters;
#endif

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        private void DrawElevation()
        {
            // Variables
            Point peakStartPoint = new Point();

            // Starting point
            Point startPoint = new Point(InsertionPoint.X, InsertionPoint.Y);

            switch (MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                    peakStartPoint = new Point(startPoint.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, startPoint.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);

                    // Drawing PeakLine
                    AddSectionPeakLine(peakStartPoint);
                    break;
                case ViewType.Side:
                    LineUp(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, startPoint, IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
                    break;
                case ViewType.Top:
                    LineUp(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, startPoint, ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP);
                    break;
            }
        }

        #region builder
        /// <summary>
        /// Method that generates the open path figures of the elevation and of the
        /// upper and lower flange lines, and the dashed limit line.
        /// </summary>
        /// <param name="pFig"></param>
        /// <param name="pFigUpper"></param>
        /// <param name="pFigLower"></param>
        /// <param name="startPoint"></param>
        private void AddPathFigures(PathFigure pFig, PathFigure pFigUpper, PathFigure pFigLower, Point startPoint)
        {
            // Elevation
            Point topPoint = new Point(startPoint.X + IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, startPoint.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(topPoint);

            Point currentPoint = new Point(topPoint.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, topPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);

            LineSegment lSeg = new LineSegment(currentPoint, true);
            pFig.StartPoint = topPoint;
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X, currentPoint.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, false);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X + Length, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);
            pFig.IsClosed = false;

            // Upper flange
            Point upperPoint = new Point(topPoint.X, topPoint.Y + GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(upperPoint);

            currentPoint = new Point(upperPoint.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, upperPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFigUpper.StartPoint = upperPoint;
            pFigUpper.Segments.Add(lSeg);
            pFigUpper.IsClosed = false;

            // Lower flange
            Point lowerPoint = new Point(topPoint.X, topPoint.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(lowerPoint);

            currentPoint = new Point(lowerPoint.X - IFKFBGBJMAMAJGLMICKNNFPMOFENHOFMGMEN, lowerPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFigLower.StartPoint = lowerPoint;
            pFigLower.Segments.Add(lSeg);
            pFigLower.IsClosed = false;

            // Limit line
            int sign = 1;
            bool toRight = !(CBFAHMLKKIHLCFPKANBDBGDIMGKJKPMPPGOH == Direction.Left);
            if (!toRight)
                sign = -1;

            Point limitStart = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].X - MAEFHIPOKAPOJBGCBJMPFLEIOMCEIFCIMPMB * sign, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[1].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            Point limitEnd = new Point(BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].X + KOKIPPOHIOLNGMABDHDIFOHBBLOJGPDEEBBK * sign, BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ[0].Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(limitStart, limitEnd);
        }
        #endregion

        /// <summary>
        /// Method that adds the closed outline of the profile section with its fillets
        /// and sets the dashed limit lines around the start point.
        /// </summary>
        /// <param name="pFig"></param>
        /// <param name="startPoint"></param>
        /// <param name="flangeThickness"></param>
        /// <param name="width"></param>
        /// <param name="overhang"></param>
        /// <param name="webHeight"></param>
        /// <param name="innerArcSize"></param>
        /// <param name="outerArcSize"></param>
        private void MyPathFigure(PathFigure pFig, Point startPoint, double flangeThickness, double width,
            double overhang, double webHeight, Size innerArcSize, Size outerArcSize)
        {
            // Variables
            Point currentPoint;
            LineSegment lSeg;
            ArcSegment arc;

            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(pFig.StartPoint);

            // Upper flange
            currentPoint = new Point(startPoint.X + width, startPoint.Y);
            lSeg = new LineSegment(currentPoint, true);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X, currentPoint.Y + flangeThickness);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, currentPoint.Y + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, outerArcSize, 90, false, SweepDirection.Clockwise, true);
            pFig.Segments.Add(arc);

            currentPoint = new Point(currentPoint.X - overhang, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            // Arc, fillet
            currentPoint = new Point(currentPoint.X - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, currentPoint.Y + ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, innerArcSize, 90, false, SweepDirection.Counterclockwise, true);
            pFig.Segments.Add(arc);

            // Web
            currentPoint = new Point(currentPoint.X, currentPoint.Y + webHeight);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X + ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, currentPoint.Y + ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, innerArcSize, 90, false, SweepDirection.Counterclockwise, true);
            pFig.Segments.Add(arc);

            // Lower flange
            currentPoint = new Point(currentPoint.X + overhang, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, currentPoint.Y + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, outerArcSize, 90, false, SweepDirection.Clockwise, true);
            pFig.Segments.Add(arc);

            currentPoint = new Point(currentPoint.X, currentPoint.Y + flangeThickness);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X - width, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X, currentPoint.Y - flangeThickness);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X + LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, currentPoint.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, outerArcSize, 90, false, SweepDirection.Clockwise, true);
            pFig.Segments.Add(arc);

            currentPoint = new Point(currentPoint.X + overhang, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            // Arc, fillet
            currentPoint = new Point(currentPoint.X + ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, currentPoint.Y - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, innerArcSize, 90, false, SweepDirection.Counterclockwise, true);
            pFig.Segments.Add(arc);

            // Web
            currentPoint = new Point(currentPoint.X, currentPoint.Y - webHeight);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, currentPoint.Y - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, innerArcSize, 90, false, SweepDirection.Counterclockwise, true);
            pFig.Segments.Add(arc);

            // Concluding
            currentPoint = new Point(currentPoint.X - overhang, currentPoint.Y);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            lSeg = new LineSegment(currentPoint, true);
            pFig.Segments.Add(lSeg);

            currentPoint = new Point(currentPoint.X - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, currentPoint.Y - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
            BELJIIEFMMDNFBBNKKBJKOKCNIPGNCJGMFPJ.Add(currentPoint);
            arc = new ArcSegment(currentPoint, outerArcSize, 90, false, SweepDirection.Clockwise, true);
            pFig.Segments.Add(arc);

            pFig.IsClosed = true;

            // Limit lines
            Point whiteStart = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y);
            Point whiteEnd = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X + ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y);
            EOLOBBNLNIKBLGLHDEBIOKDKMBIKILDHBCOE = new DashedLine(whiteStart, whiteEnd);

            Point distanceStart = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            Point distanceEnd = new Point(OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.X, OIIOMPFPNMHMHAJNPMEKIIHKGCNEHCOAPNCO.Y + IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
            DNDIFGDADPFNPOJNJPPPGGCLNIBDBLCINOMC = new DashedLine(distanceStart, distanceEnd);
        }
    }
}
