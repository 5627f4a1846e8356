/*
 * Draws a polygon from the vertex list and can label each vertex with its 1-based number. Render
 * rebuilds the outline geometry from Vertices, draws it with Brush and Pen, and then, if
 * ShowVertexLabel is set, draws each label. Each label sits at an offset from its vertex that
 * LabelPositionUtil computes from the vertex and its two neighbours. Label text comes from a
 * static cache that all instances share, so the text for a given number is built once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Utils;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class ShapeDV : LayerItem
    {
        #region - Private static fields -

        /// <summary>
        /// Shared by every ShapeDV and keyed by the number shown; IntToText fills it, so it grows
        /// to the highest vertex number labelled so far.
        /// </summary>
        protected static Dictionary<int, FormattedText> textCache;

        static ShapeDV()
        {
            textCache = new Dictionary<int, FormattedText>();
        }
        #endregion // Private static fields

        #region - Private fields -

        protected Pen pen;

        protected Brush brush;

        protected StreamGeometry shapeGeometry;

        #endregion // Private fields

        #region - Public fields -

        #endregion // Public fields

        #region - Properties -
               
        #region - Properties - Public -

        public IEnumerable<ISpatial> Vertices { get; set; }

        public bool ShowVertexLabel { get; set; }

        #endregion // Properties - Public

        #region - Properties - Public - Bindable -

        public Pen Pen
        {
            get { return pen; }
            set { pen = value; pen.TryFreeze(); }
        }

        public Brush Brush
        {
            get { return brush; }
            set { brush = value; brush.TryFreeze(); }
        }

        #endregion // Properties - Public - Bindable
        #endregion // Properties

        #region - Methods -
        #region - Methods - Public -

        /// <summary>
        /// Renders the shape and, if enabled, the vertex numbers
        /// </summary>
        public override void Render()
        {
            // The geometry is rebuilt on every Render, so changes to Vertices show only after the
            // next Render call.
            shapeGeometry = CreateGeometry(Vertices);
            using (DrawingContext dc = RenderOpen())
            {
                dc.DrawGeometry(Brush, Pen, shapeGeometry);

                // Labels need a non-null vertex list; an empty list draws the shape and no labels.
                if (ShowVertexLabel && Vertices != null)
                {
                    var array = Vertices.ToArray();

                    var vertexNumber = 0;
                    // The label loop runs over a snapshot array so GetByCircularIndex can wrap the
                    // neighbours: vertex 0 uses the last vertex as its predecessor and the last
                    // vertex uses vertex 0 as its successor.
                    while (vertexNumber < array.Count())
                    {
                        // Labels are 1-based: the vertex at index 0 shows "1".
                        FormattedText text = IntToText(vertexNumber + 1);

                        // The offset is derived from the previous, current and next coordinates at
                        // a distance of 12.0; for a triangle, vertex 0 uses vertices 2, 0 and 1,
                        // and vertex 2 uses vertices 1, 2 and 0.
                        Point offset = LabelPositionUtil.LabelPositionForMiddlePoint(array.GetByCircularIndex(vertexNumber - 1).GetCoord(),
                                                                     array.GetByCircularIndex(vertexNumber).GetCoord(),
                                                                     array.GetByCircularIndex(vertexNumber + 1).GetCoord(),
                                                                     12.0);
                        // Subtracting half the text width and height centres the label on the
                        // vertex's converted position plus the offset.
                        dc.DrawText(text, new Point(ConvertX(array[vertexNumber].X) + offset.X - text.Width / 2,
                                                    ConvertY(array[vertexNumber].Y) + offset.Y - text.Height / 2));
                        ++vertexNumber;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first vertex starts a figure, which is filled and closed, so the last vertex is
        /// joined back to the first; every later vertex adds a stroked line without a smooth join.
        /// With null Vertices an empty geometry is returned, and in both cases it is frozen before
        /// it is returned.
        /// </summary>
        protected StreamGeometry CreateGeometry(IEnumerable<ISpatial> shape)
        {
            var geometry = new StreamGeometry();

            if (Vertices != null)
            {
                using (StreamGeometryContext ctx = geometry.Open())
                {
                    Boolean isFirst = true;
                    foreach (var vertex in Vertices)
                    {
                        if (isFirst)
                        {
                            ctx.BeginFigure(ConvertCoord(vertex.GetCoord()), true, true);
                            isFirst = false;
                        }
                        else
                        {
                            ctx.LineTo(ConvertCoord(vertex.GetCoord()), true, false);
                        }
                    }
                }
            }

            geometry.Freeze();

            return geometry;
        }

        protected FormattedText IntToText(Int32 value)
        {
            FormattedText text;
            // Repeated calls with the same value return the same cached object. For example, a
            // second IntToText(3) skips construction entirely.
            if (!textCache.TryGetValue(value, out text))
            {
                // The current culture is read only when an entry is first created, so cached text
                // keeps the culture that was in effect at that time.
                text = new FormattedText(value.ToString(),
                                                    System.Globalization.CultureInfo.CurrentCulture,
                                                    FlowDirection.LeftToRight,
                                                    new Typeface("JUST_ANOTHER_STRING"),
                                                    12.0,
                                                    Brushes.Black);
                textCache.Add(value, text);
            }
            return text;
        }
        #endregion // Methods - Public
        #endregion // Methods
    }
}
