/*
 * Builds a WPF stream geometry that outlines a beam, the base blocks at its two bottom corners and
 * its supports, all inside a layout rectangle. Four layout dependency properties and the Supports
 * list each trigger Calculate when they change. Calculate reopens the inherited geometry field and
 * redraws every figure from the current values, so the geometry always reflects the latest full
 * set of properties. Support positions and widths are given in the supports' own coordinate space
 * and are scaled to the rectangle width before drawing.
 */
using System.Collections.Generic;
using System.Linq;
using EC2.Data.MultispanBeam.Database.Rows;
using BraveRex.Media;
using System.Windows;
using System.Windows.Media;


namespace EC2.Viewers.ReinforcementDrawViewer
{
	public class BeamBaseGeometry : GeometryBaseImpl
	{

		#region RectProperty

		public static readonly DependencyProperty RectProperty =
			DependencyProperty.Register(
				"Rect",
				typeof(Rect),
				typeof(BeamBaseGeometry),
				new UIPropertyMetadata(new Rect(), RectPropertyChanged));

		public Rect Rect
		{
			get { return (Rect)GetValue(RectProperty); }
			set { SetValue(RectProperty, value); }
		}

		private static void RectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as BeamBaseGeometry;
			if (obj != null)
				obj.OnRectChanged((Rect)e.OldValue, (Rect)e.NewValue);
		}

		protected virtual void OnRectChanged(Rect oldValue, Rect newValue)
		{
			// Each change handler passes its own new value and reads the other three inputs from
			// the current property values.
			Calculate(newValue, LeftBaseWidth, RightBaseWidth, BaseHeight);
		}

		#endregion
		#region LeftBaseWidthProperty

        /// <summary>
        /// The validation callback rejects negative widths, and also NaN, because NaN &gt;= 0 is
        /// false, so setting such a value throws instead of reaching Calculate.
        /// </summary>
        public static readonly DependencyProperty LeftBaseWidthProperty =
			DependencyProperty.Register(
				"LeftBaseWidth",
				typeof(double),
				typeof(BeamBaseGeometry),
				new UIPropertyMetadata(default(double), LeftBaseWidthPropertyChanged),
				val => (double)val >= 0);

		public double LeftBaseWidth
		{
			get { return (double)GetValue(LeftBaseWidthProperty); }
			set { SetValue(LeftBaseWidthProperty, value); }
		}

		private static void LeftBaseWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as BeamBaseGeometry;
			if (obj != null)
				obj.OnLeftBaseWidthChanged((double)e.OldValue, (double)e.NewValue);
		}

		protected virtual void OnLeftBaseWidthChanged(double oldValue, double newValue)
		{
			Calculate(Rect, newValue, RightBaseWidth, BaseHeight);
		}

		#endregion
		#region RightBaseWidthProperty

		public static readonly DependencyProperty RightBaseWidthProperty =
			DependencyProperty.Register(
				"RightBaseWidth",
				typeof(double),
				typeof(BeamBaseGeometry),
				new UIPropertyMetadata(default(double), RightBaseWidthPropertyChanged),
				val => (double)val >= 0);

		public double RightBaseWidth
		{
			get { return (double)GetValue(RightBaseWidthProperty); }
			set { SetValue(RightBaseWidthProperty, value); }
		}

		private static void RightBaseWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as BeamBaseGeometry;
			if (obj != null)
				obj.OnRightBaseWidthChanged((double)e.OldValue, (double)e.NewValue);
		}

		protected virtual void OnRightBaseWidthChanged(double oldValue, double newValue)
		{
			Calculate(Rect, LeftBaseWidth, newValue, BaseHeight);
		}

		#endregion
		#region BaseHeightProperty

		public static readonly DependencyProperty BaseHeightProperty =
			DependencyProperty.Register(
				"BaseHeight",
				typeof(double),
				typeof(BeamBaseGeometry),
				new UIPropertyMetadata(default(double), BaseHeightPropertyChanged),
				val => (double)val >= 0);

		public double BaseHeight
		{
			get { return (double)GetValue(BaseHeightProperty); }
			set { SetValue(BaseHeightProperty, value); }
		}

		private static void BaseHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as BeamBaseGeometry;
			if (obj != null)
				obj.OnBaseHeightChanged((double)e.OldValue, (double)e.NewValue);
		}

		protected virtual void OnBaseHeightChanged(double oldValue, double newValue)
		{
			Calculate(Rect, LeftBaseWidth, RightBaseWidth, newValue);
		}

		#endregion
		/// <summary>
		/// Freezable cloning needs this override, which returns a fresh instance for the clone to
		/// be copied into.
		/// </summary>
		protected override Freezable CreateInstanceCore()
		{
			return new BeamBaseGeometry();
		}

		public BeamBaseGeometry()
		{
		}


		#region SupportsProperty

		public static readonly DependencyProperty SupportsProperty =
			DependencyProperty.Register(
				"Supports",
				typeof(IList<SupportRow>),
				typeof(BeamBaseGeometry),
				new PropertyMetadata(null, SupportsPropertyChanged));

		public IList<SupportRow> Supports
		{
			get { return (IList<SupportRow>)GetValue(SupportsProperty); }
			set { SetValue(SupportsProperty, value); }
		}

		/// <summary>
		/// Only assigning a different list reference raises this callback, so adding items to the
		/// same list in place does not redraw.
		/// </summary>
		private static void SupportsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var obj = d as BeamBaseGeometry;
			if (obj != null)
				obj.Calculate(obj.Rect, obj.LeftBaseWidth, obj.RightBaseWidth, obj.BaseHeight);
		}

		#endregion

		void Calculate(Rect r, double lbw, double rbw, double baseHeight)
		{
			// Y grows downward in WPF, so the base lies below the rectangle. With Rect
			// (0,0,100,20), lbw 10, rbw 15 and baseHeight 5: botleft (10,20), botLeftBase (10,25),
			// botLeftHeight (0,25), botRight (85,20), botRightBase (85,25), botRightHeight
			// (100,25).
			var heightOffset = new Vector(0, baseHeight);
			var botLeftHeight = r.BottomLeft + heightOffset;
			var botleft = r.BottomLeft + new Vector(lbw, 0);
			var botLeftBase = botleft + heightOffset;
			var botRightHeight = r.BottomRight + heightOffset;
			var botRight = r.BottomRight - new Vector(rbw, 0);
			var botRightBase = botRight + heightOffset;


			using (var str = geometry.Open())
			{

				// The top and bottom edges are stroked and the two vertical sides are not, since
				// isStroked is false on those segments.
				str.BeginFigure(r.TopLeft, true, true);
				str.LineTo(r.TopRight, true, true);
				str.LineTo(r.BottomRight, false, true);
				str.LineTo(r.BottomLeft, true, true);
				str.LineTo(r.TopLeft, false, true);

				// This figure walks from the bottom-right corner inward, down, and back out to the
				// outer edge, then closes upward along the outer edge without a stroke.
				str.BeginFigure(r.BottomRight, true, true);
				str.PolyLineTo(new[] { botRight, botRightBase, botRightHeight }, true, true);
				str.LineTo(r.BottomRight, false, true);

				str.BeginFigure(r.BottomLeft, true, true);
				str.PolyLineTo(new[] { botleft, botLeftBase, botLeftHeight }, true, true);
				str.LineTo(r.BottomLeft, false, true);

				// At least two supports are needed because the scale comes from the span between
				// the first and last axial points. For example, a rect 100 wide and axial X values
				// 0 and 500 give a ratio of 0.2.
				if (Supports != null && Supports.Count > 1)
				{
					var ratio = (r.TopRight.X - r.TopLeft.X) / (Supports.Last().AxialPoint.X - Supports.First().AxialPoint.X);

					for (int i = 0; i < Supports.Count; i++)
					{
						var first = Supports[i];
						var isLeft = i == 0;
						var isRight = i == Supports.Count - 1;
						// Only Pinned and Fixed supports are drawn, and any other type is skipped.
						// Fixed also draws a block above the top edge, starting baseHeight above
						// it and ending at the top.
						switch (first.Type)
						{
							case SupportType.Pinned:
								HandleSupportDrawing(str, r.BottomLeft, first, ratio, baseHeight, isLeft, isRight);
								break;
							case SupportType.Fixed:
								var start = r.TopLeft;
								start.Y -= baseHeight;
								HandleSupportDrawing(str, start, first, ratio, baseHeight, isLeft, isRight);
								HandleSupportDrawing(str, r.BottomLeft, first, ratio, baseHeight, isLeft, isRight);
								break;
						}
					}
				}

			}

		}

		private void HandleSupportDrawing(StreamGeometryContext context, Point origin, SupportRow supportPoint, double ratio, double heightOffset, bool isFirst = false, bool isLast = false)
        {
            // The first and last supports are drawn at half width, and the first one is also
            // shifted right by that half. For example, a width of 50 at ratio 0.2 gives 10, so the
            // first support is drawn 5 wide and offset by 5.
            var widthRatio = supportPoint.Width * ratio;
            double widthOffset = 0;

            if (isFirst)
            {
                widthRatio /= 2;
                widthOffset = widthRatio;
            }

            if (isLast)
            {
                widthRatio /= 2;
            }

            var topLeft = origin;
            // Every support subtracts half of the first support's width rather than its own. For
            // example, LeftPoint.X 100 with a first support width of 50 at ratio 0.2 puts the left
            // edge 15 from the origin.
            topLeft.X += (supportPoint.LeftPoint.X - Supports.First().Width / 2) * ratio + widthOffset;
            var topRight = topLeft;
            topRight.X += widthRatio;
            var botRight = topRight;
            botRight.Y += heightOffset;
            var botLeft = topLeft;
            botLeft.Y += heightOffset;

            // Each support rectangle is a closed, filled figure with all four sides stroked.
            context.BeginFigure(topLeft, true, true);
            context.LineTo(topRight, true, false);
            context.LineTo(botRight, true, false);
            context.LineTo(botLeft, true, false);
            context.LineTo(topLeft, true, false);
        }
	}
}
