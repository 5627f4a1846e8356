/*
 * Draws the selection overlay as an animation made of three parts: dashed outlines around selected
 * vertices and rods, a rectangular selection box, and a crosshair. The constructor builds one
 * frozen dashed pen per frame, each with its dash pattern shifted a little further along.
 * RenderFrame picks the pen for the frame index it is given, so redrawing successive frames makes
 * the dashes appear to move. The frame count and speed are passed to the base class through its
 * fields, and the public properties are set before a frame is drawn.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BraveRex.ViewerDV2.Base.Item;
using System.Windows.Media;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class SelectionDV : LayerItemAnimatable
    {
        /// <summary>
        /// Frames also sizes dashedPens, so every frame index passed to RenderFrame must lie
        /// between 0 and Frames - 1.
        /// </summary>
        protected const int Frames = 3;
        protected const double LineThickness = 1.5;
        protected const double GapLength = 2;
        protected const double DashLength = 2;

        protected IEnumerable<LayerItem> selectedItems;
        protected Point rectangularSelectionStartPoint;
        protected Point rectangularSelectionEndPoint;
        protected bool showRectangularSelection;
        protected Point crossPosition;
        protected bool showCross;
        protected Pen[] dashedPens;
        protected Pen solidPen;
        protected Pen penBackground;
        protected Pen crossPen;

        public IEnumerable<LayerItem> SelectedItems
        {
            get { return selectedItems; }
            set { selectedItems = value; }
        }

        public Point RectangularSelectionStart
        {
            get { return rectangularSelectionStartPoint; }
            set { rectangularSelectionStartPoint = value; }
        }

        public Point RectangularSelectionEnd
        {
            get { return rectangularSelectionEndPoint; }
            set { rectangularSelectionEndPoint = value; }
        }

        public bool ShowRectangularSelection
        {
            get { return showRectangularSelection; }
            set { showRectangularSelection = value; }
        }

        public Point CrossPosition
        {
            get { return crossPosition; }
            set { crossPosition = value; }
        }

        public bool ShowCross
        {
            get { return showCross; }
            set { showCross = value; }
        }

        public SelectionDV()
        {
            // An overlay: hit tests pass through it to the items beneath.
            isVisibleForMouse = false;
            frames = Frames;
            speedInMilliseconds = 100;
            dashedPens = new Pen[Frames];
            // Offsets are i * (2 + 2) / 3, giving 0, 4/3 and 8/3, so each frame advances the dash
            // pattern by a third of its 4-unit period.
            for (int i = 0; i < Frames; i++)
                dashedPens[i] = CreatePen(Brushes.Black, i * (DashLength + GapLength) / Frames);
            // Widths scale with DpiFactor: at a factor of 2 the outline pens are 3 wide and the
            // cross pen is 2 wide.
            solidPen = new Pen(Brushes.Black, DpiFactor * LineThickness);
            solidPen.Freeze();
            penBackground = new Pen(Brushes.White, DpiFactor * LineThickness);
            penBackground.Freeze();
            crossPen = new Pen(Brushes.Gray, DpiFactor);
            crossPen.Freeze();
        }

        protected Pen CreatePen(Brush brush, double offset)
        {
            Pen pen = null;

            pen = new Pen(brush, DpiFactor * LineThickness);
            pen.DashStyle = new DashStyle(new double[] { DashLength, GapLength }, offset);
            pen.DashCap = PenLineCap.Flat;
            pen.Freeze();

            return pen;
        }

        protected override void RenderFrame(int frame)
        {
            using (var drawingContext = RenderOpen())
            {
                // Only VertexDV and RodDV items get an outline; any other LayerItem in the list is
                // skipped.
                if (SelectedItems != null && IsInteractive)
                {
                    foreach (var layerItem in SelectedItems)
                    {
                        if (layerItem is VertexDV)
                        {
                            var item = layerItem as VertexDV;

                            // The white solid ring is drawn first so that the black dashes over it
                            // show white in their gaps against any background; vertices use a
                            // fixed radius of 8.
                            drawingContext.DrawEllipse(null, penBackground, ConvertCoord(item.Vertex), 8, 8);
                            drawingContext.DrawEllipse(null, dashedPens[frame], ConvertCoord(item.Vertex), 8, 8);
                        }
                        else if (layerItem is RodDV)
                        {
                            var item = layerItem as RodDV;

                            // The rod ring sits 4 units outside the rod's own drawn radius, so a
                            // rod converted to diameter 20 gets a ring of radius 14.
                            drawingContext.DrawEllipse(null, penBackground, ConvertCoord(item.Rod), ConvertS(item.Rod.Diameter) / 2 + 4, ConvertS(item.Rod.Diameter) / 2 + 4);
                            drawingContext.DrawEllipse(null, dashedPens[frame], ConvertCoord(item.Rod), ConvertS(item.Rod.Diameter) / 2 + 4, ConvertS(item.Rod.Diameter) / 2 + 4);
                        }
                    }
                }

                if (ShowRectangularSelection)
                {
                    // For example, start X 10 and end X 50 give -40, so a box whose start lies
                    // left of its end is drawn solid; an equal X or a start to the right gives the
                    // animated dashed box.
                    if (RectangularSelectionStart.X - RectangularSelectionEnd.X < 0)
                    {
                        drawingContext.DrawRectangle(null, solidPen, new Rect(ConvertCoord(RectangularSelectionStart), ConvertCoord(RectangularSelectionEnd)));
                    }
                    else
                    {
                        drawingContext.DrawRectangle(null, dashedPens[frame], new Rect(ConvertCoord(RectangularSelectionStart), ConvertCoord(RectangularSelectionEnd)));
                    }
                }

                if (ShowCross)
                {
                    // Both cross lines run from 0 to 1000 in drawing coordinates.
                    drawingContext.DrawLine(crossPen, new Point(ConvertX(CrossPosition.X), 0), new Point(ConvertX(CrossPosition.X), 1000));
                    drawingContext.DrawLine(crossPen, new Point(0, ConvertY(CrossPosition.Y)), new Point(1000, ConvertY(CrossPosition.Y)));
                }
            }
        }

    }
}
