/*
 * Builds the outline geometry and center lines for a profile drawing, and clips and highlights the
 * resulting paths. Each Create method appends corner points to the shared points list, fills
 * pathGeometry or combinedGeometry, and replaces dashedLine (and, for the hollow section,
 * secondDashedLine). CutByObject then clips every path and any existing dashed line with one
 * rotated geometry and keeps it in cutGeometry. Several steps read points by fixed index, so the
 * list must be empty before a Create method runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw 
    {
        /// <summary>
        /// Traces an open outline: a stroked top edge of SideHorizontalOffset, an unstroked left
        /// drop of StringerBarImageHeight, a stroked bottom edge of Length, and an unstroked
        /// return. For example, origin (100,50), offset 20, height 10 gives (120,45), (100,45),
        /// (100,55), (100+Length,55).
        /// </summary>
        private void CreateSideProfile(Point origin)
        {
            Point startPoint = new Point(origin.X + SideHorizontalOffset, origin.Y - StringerBarImageHeight / 2);
            points.Add(startPoint);

            Point endPoint = new Point(startPoint.X - SideHorizontalOffset, startPoint.Y);
            points.Add(endPoint);

            LineSegment lineSegment = new LineSegment(endPoint, true);
            pathFigure.StartPoint = startPoint;
            pathFigure.Segments.Add(lineSegment);

            endPoint = new Point(endPoint.X, endPoint.Y + StringerBarImageHeight);
            points.Add(endPoint);
            lineSegment = new LineSegment(endPoint, false);
            pathFigure.Segments.Add(lineSegment);

            endPoint = new Point(endPoint.X + Length, endPoint.Y);
            points.Add(endPoint);
            lineSegment = new LineSegment(endPoint, true);
            pathFigure.Segments.Add(lineSegment);

            lineSegment = new LineSegment(startPoint, false);
            pathFigure.Segments.Add(lineSegment);
            // Left open, so only the segments marked as stroked are drawn.
            pathFigure.IsClosed = false;

            pathGeometry.Figures.Add(pathFigure);
            combinedGeometry.Geometry1 = pathGeometry;

            // The center line runs at origin.Y along the top edge's span. With the example above,
            // it runs from (100,50) to (120,50).
            Point dashStart = new Point(points[1].X, points[1].Y + StringerBarImageHeight / 2);
            Point dashEnd = new Point(points[0].X, points[0].Y + StringerBarImageHeight / 2);
            dashedLine = new DashedLine(dashStart, dashEnd);
        }

        private void CreateHollowSection(Point origin)
        {
            // Xor of the outer rectangle and the inset, rounded inner rectangle leaves a
            // ring-shaped wall, because the inner area lies fully inside the outer one.
            Rect outerRect = new Rect(origin, new Size(StringerBarImageWidth, StringerBarImageHeight));
            Rect innerRect = new Rect(
                new Point(origin.X + InsetX, origin.Y + InsetY),
                new Size(StringerBarImageWidth - InsetX * 2, StringerBarImageHeight - InsetY * 2));

            RectangleGeometry outerGeometry = new RectangleGeometry(outerRect, 0, 0);
            RectangleGeometry innerGeometry = new RectangleGeometry(innerRect, CornerRadius, CornerRadius);

            combinedGeometry.GeometryCombineMode = GeometryCombineMode.Xor;
            combinedGeometry.Geometry1 = outerGeometry;
            combinedGeometry.Geometry2 = innerGeometry;

            // Index 0 holds the center, which the two center lines below are built from. Indexes 1
            // to 4 hold the outer corners in clockwise order from top-left.
            points.Add(new Point(origin.X + StringerBarImageWidth / 2, origin.Y + StringerBarImageHeight / 2));
            points.Add(origin);
            points.Add(new Point(origin.X + StringerBarImageWidth, origin.Y));
            points.Add(new Point(origin.X + StringerBarImageWidth, origin.Y + StringerBarImageHeight));
            points.Add(new Point(origin.X, origin.Y + StringerBarImageHeight));
            points.Add(new Point(points[1].X + InsetX, points[1].Y + InsetY));
            points.Add(new Point(points[2].X - InsetX, points[1].Y + InsetY));
            points.Add(new Point(points[3].X - InsetX, points[1].Y - InsetY));
            points.Add(new Point(points[1].X + InsetX, points[1].Y - InsetY));

            // Both dashed lines cross at the center and span the full width and height, forming a
            // crosshair.
            Point horizontalStart = new Point(points[0].X - StringerBarImageWidth / 2, points[0].Y);
            Point horizontalEnd = new Point(points[0].X + StringerBarImageWidth / 2, points[0].Y);
            dashedLine = new DashedLine(horizontalStart, horizontalEnd);

            Point verticalStart = new Point(points[0].X, points[0].Y - StringerBarImageHeight / 2);
            Point verticalEnd = new Point(points[0].X, points[0].Y + StringerBarImageHeight / 2);
            secondDashedLine = new DashedLine(verticalStart, verticalEnd);
        }

        /// <summary>
        /// Works like CreateSideProfile, but takes the figure and height from the caller, and the
        /// bottom edge is SideHorizontalOffset long rather than Length, so top and bottom edges
        /// match.
        /// </summary>
        private void CreateSideProfileFigure(PathFigure figure, Point origin, double height)
        {
            Point startPoint = new Point(origin.X + SideHorizontalOffset, origin.Y - height / 2);
            points.Add(startPoint);

            Point endPoint = new Point(startPoint.X - SideHorizontalOffset, startPoint.Y);
            points.Add(endPoint);

            LineSegment line = new LineSegment(endPoint, true);
            figure.StartPoint = startPoint;
            figure.Segments.Add(line);

            endPoint = new Point(endPoint.X, endPoint.Y + height);
            points.Add(endPoint);
            line = new LineSegment(endPoint, false);
            figure.Segments.Add(line);

            endPoint = new Point(endPoint.X + SideHorizontalOffset, endPoint.Y);
            points.Add(endPoint);
            line = new LineSegment(endPoint, true);
            figure.Segments.Add(line);

            line = new LineSegment(startPoint, false);
            figure.Segments.Add(line);
            figure.IsClosed = false;

            pathGeometry.Figures.Add(figure);
            combinedGeometry.Geometry1 = pathGeometry;
            combinedGeometry.Geometry2 = pathGeometry;

            Point dashStart;
            Point dashEnd;
            // Views other than Side place the center line half of StringerBarImageWidth below the
            // top edge instead of half the height.
            if (ViewLocation != Profile.ViewType.Side)
            {
                dashStart = new Point(points[1].X, points[1].Y + StringerBarImageWidth / 2);
                dashEnd = new Point(points[0].X, points[0].Y + StringerBarImageWidth / 2);
            }
            else
            {
                dashStart = new Point(points[1].X, points[1].Y + StringerBarImageHeight / 2);
                dashEnd = new Point(points[0].X, points[0].Y + StringerBarImageHeight / 2);
            }
            dashedLine = new DashedLine(dashStart, dashEnd);
        }

        public void CutByObject(Geometry cutObject)
        {
            // Sets the cut geometry's Transform, replacing any transform it had. The geometry is
            // turned by the negative of Angle about RotationCenter.
            RotateTransform rotation = new RotateTransform(Angle * -1, RotationCenter.X, RotationCenter.Y);
            cutObject.Transform = rotation;

            profilePath.Clip = cutObject;
            secondPath.Clip = cutObject;
            thirdPath.Clip = cutObject;

            // When either offset is nonzero, the dashed line is left unclipped so it stays visible
            // past the cut.
            bool isExtended = StartOffset != 0 || EndOffset != 0;
            if (!isExtended)
            {
                dashedLine.Clip = cutObject;
            }

            if (secondDashedLine != null)
            {
                secondDashedLine.Clip = cutObject;
            }

            // Keeps the cut so other code can read it after clipping.
            cutGeometry = cutObject;
        }

        private void OnProfileMouseEnter(object sender, MouseEventArgs e)
        {
            // Without sensitivity, the profile keeps its current brushes.
            if (!IsSensitive)
            {
                return;
            }

            profilePath.Stroke = highlightBrush;
            profilePath.Fill = highlightBrush;
            profilePath.StrokeThickness = 5;
        }
    }
}
