/*
 * A WPF element that hosts DrawingVisual children in its own VisualCollection and exposes them to
 * rendering and hit testing through the VisualChildrenCount and GetVisualChild overrides. A
 * dictionary maps each DrawingVisual to a string and is cleared along with the children. Releasing
 * the left mouse button over the element runs a point hit test against its visual tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;


namespace EC2.Viewers.DiagrammaticView
{
    public class AxesLayer : FrameworkElement
    {
        public AxesLayer()
        {
            // Passing this as the parent makes every visual added here a visual child of this
            // element.
            _Children = new VisualCollection(this);
            _Dictionary = new Dictionary<DrawingVisual, string>();
            // The handler is attached to the button-up event, so it runs when the left button is
            // released.
            this.MouseLeftButtonUp += new MouseButtonEventHandler(customDrawingVisual_MouseLeftButtonDown);
        }

        #region NewCode

        #region Dependency properties

        /// <summary>
        /// AddOwner reuses the Shape Stroke property and its metadata, so Stroke can be set on this
        /// element the same way as on a Shape.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            Shape.StrokeProperty.AddOwner(typeof(AxesLayer));

        public static readonly DependencyProperty FillProperty =
            Shape.FillProperty.AddOwner(typeof(AxesLayer));

        #endregion

        #region VisualCollection

        // Create a collection of child visual objects.
        VisualCollection _Children;
        Dictionary<DrawingVisual, string> _Dictionary;

        #endregion

        #endregion

        #region AddDrawing(Overloads)
        public void AddDrawing(Drawing drawing, string name)
        {
        }
        public void AddDrawing(KeyValuePair<Drawing, string> drawingInfo)
        {
        }
        public void AddDrawings(Dictionary<Drawing, string> drawingDictionary)
        {
        }
        #endregion

        /// <summary>
        /// Both collections are cleared together so no name is left behind for a visual that has
        /// been removed.
        /// </summary>
        public void ClearDrawings()
        {
            _Dictionary.Clear();
            _Children.Clear();
        }

        #region CreateDrawingVisualRectangle
        // Create a DrawingVisual that contains the given drawing.
        private DrawingVisual CreateDrawingVisual(Drawing drawing)
        {
            // Opening, drawing and closing the context stores the drawing as this visual's
            // content, which is rendered once the visual is a child.
            DrawingVisual drawingVisual = new DrawingVisual();

            // Retrieve the DrawingContext in order to create new drawing content.
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            // Draw the drawing in the DrawingContext.
            drawingContext.DrawDrawing(drawing);

            // Persist the drawing content.
            drawingContext.Close();

            return drawingVisual;
        }
        #endregion

        #region VisualTree (Overrides)
        // Provide a required override for the VisualChildrenCount property.
        protected override int VisualChildrenCount
        {
            get { return _Children.Count; }
        }

        // Provide a required override for the GetVisualChild method.
        protected override Visual GetVisualChild(int index)
        {
            // WPF calls this with indexes from 0 up to VisualChildrenCount minus one, so anything
            // outside that range is rejected.
            if (index < 0 || index >= _Children.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return _Children[index];
        }
        #endregion
        private void customDrawingVisual_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Because the handler is attached to this element, the sender is this element, so the
            // point is in the same coordinates that HitTest expects.
            Point mousePosition = e.GetPosition((UIElement)sender);
            VisualTreeHelper.HitTest(this, null, new HitTestResultCallback(myCallback), new PointHitTestParameters(mousePosition));
        }

        public HitTestResultBehavior myCallback(HitTestResult result)
        {
            Type t = result.VisualHit.GetType();
            // Results arrive topmost first, so returning Stop ends the test after the first visual
            // hit.
            return HitTestResultBehavior.Stop;
        }
    }
}
