/*
 * Draws a red ruler along one edge of its area: a base line, tick marks at each ScalePoints
 * entry's Position, and numeric labels at every omit-th tick. Refresh checks the size, opens the
 * visual held in adornedRulerControl and calls Render. Render picks one of four edge-specific
 * methods from RulerPosition. Each method calls CalculateOmit to space labels so they fit, and
 * DoubleToText to reuse cached label text. The pen and text cache are static and shared by every
 * Ruler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.ViewerDV.Ruler.VisualHost {
    public class Ruler : EC2.Viewers.ViewerDV.Base.VisualHostBase {

		#region Fields
		private const int SmallTickLength = 4;
		private const int BigTickLength = 6;
		private const int TextMargin = 2;

		private static Pen _pen;
		/// <summary>
		/// Keyed by the numeric value only; font, size and brush are fixed, so one entry serves
		/// every ruler. Entries are only ever added.
		/// </summary>
		private static Dictionary<Double, FormattedText> _textsCache;

		private DrawingVisual.RulerControl adornedRulerControl;

		public List<SimpleViewerRulerTick> ScalePoints {
			get { return (List<SimpleViewerRulerTick>)GetValue(ScalePointsProperty); }
			set { SetValue(ScalePointsProperty, value); }
		}
		public static readonly DependencyProperty ScalePointsProperty = DependencyProperty.Register("ScalePoints", typeof(List<SimpleViewerRulerTick>), typeof(Ruler), new UIPropertyMetadata(null));

		public Position RulerPosition {
			get { return (Position)GetValue(RulerPositionProperty); }
			set { SetValue(RulerPositionProperty, value); }
		}
		public static readonly DependencyProperty RulerPositionProperty = DependencyProperty.Register("RulerPosition", typeof(Position), typeof(Ruler), new UIPropertyMetadata(Position.Left));

		#endregion

		#region Initialization
		/// <summary>
		/// Passes null to the base constructor.
		/// </summary>
		public Ruler()
			: base(null) {
		}

		/// <summary>
		/// Runs once per type, so all instances share one red 1 px pen and one cache.
		/// </summary>
		static Ruler() {
			_pen = new Pen(Brushes.Red, 1);
			_textsCache = new Dictionary<double, FormattedText>();
		}
		#endregion

		/// <summary>
		/// Main rendering method.
		/// </summary>
		protected void Render(DrawingContext dc) {
			// Nothing is drawn when ScalePoints is null, and the visual is left empty.
			Position rulerPosition = RulerPosition;
			if (ScalePoints != null) {
				switch (rulerPosition) {
					case Position.Bottom: RenderBottom(dc); break;
					case Position.Right: RenderRight(dc); break;
					case Position.Left: RenderLeft(dc); break;
					case Position.Top: RenderTop(dc); break;
				}
			}
		}




		#region Rendering

		protected void RenderTop(DrawingContext dc) {
			dc.DrawLine(_pen, new Point(0, ActualHeight), new Point(ActualWidth, ActualHeight));
			// The width of the label for 888, plus 3, is used as the room one label needs along
			// the width.
			int omit = CalculateOmit(ScalePoints.Count, ActualWidth, DoubleToText(888).Width + 3);
			double tickHeight;
			for (int i = 0; i < ScalePoints.Count; i++) {
				SimpleViewerRulerTick point = ScalePoints[i];
				// When omit is 5 or more, only labelled ticks are drawn. Below that, all ticks are
				// drawn. Example: omit 3 gives big, labelled ticks at 0, 3 and 6 and small ticks
				// between them.
				if (omit >= 5 && i % omit != 0)
					continue;

				if (i % omit == 0) {
					tickHeight = BigTickLength;
				} else {
					tickHeight = SmallTickLength;
				}
				dc.DrawLine(_pen, new Point(point.Position, ActualHeight - tickHeight), new Point(point.Position, ActualHeight));

				if (i % omit == 0) {
					FormattedText text = DoubleToText(point.Value);
					// The label is centred on the tick and sits above the big tick, leaving
					// TextMargin between them.
					dc.DrawText(text, new Point(point.Position - (text.Width / 2), ActualHeight - BigTickLength - TextMargin - text.Height));
				}
			}
		}

		protected void RenderBottom(DrawingContext dc) {
			dc.DrawLine(_pen, new Point(0, 0), new Point(ActualWidth, 0));
			int omit = CalculateOmit(ScalePoints.Count, ActualWidth, DoubleToText(888).Width + 3);
			double tickTop;
			for (int i = 0; i < ScalePoints.Count; i++) {
				SimpleViewerRulerTick point = ScalePoints[i];
				if (omit >= 5 && i % omit != 0)
					continue;
				if (i % omit == 0) {
					tickTop = BigTickLength;
				} else {
					tickTop = SmallTickLength;
				}

				dc.DrawLine(_pen, new Point(point.Position, 0), new Point(point.Position, tickTop));

				if (i % omit == 0) {
					FormattedText text = DoubleToText(point.Value);
					// 8 is BigTickLength plus TextMargin, so the label starts just below the
					// longest tick.
					dc.DrawText(text, new Point(point.Position - (text.Width / 2), 8));
				}
			}
		}

		protected void RenderRight(DrawingContext dc) {
			dc.DrawLine(_pen, new Point(0, 0), new Point(0, ActualHeight));
			// Vertical rulers stack labels, so label height plus 8 is the room each label needs.
			int omit = CalculateOmit(ScalePoints.Count, ActualHeight, DoubleToText(888).Height + 8);
			double tickWidth;
			for (int i = 0; i < ScalePoints.Count; i++) {
				SimpleViewerRulerTick point = ScalePoints[i];
				if (omit >= 5 && i % omit != 0)
					continue;
				if (i % omit == 0) {
					tickWidth = BigTickLength;
				} else {
					tickWidth = SmallTickLength;
				}
				
				dc.DrawLine(_pen, new Point(0, point.Position), new Point(tickWidth, point.Position));

				if (i % omit == 0) {
					FormattedText text = DoubleToText(point.Value);
					// The label starts 8 px right of the base line and is centred vertically on
					// the tick.
					dc.DrawText(text, new Point(8, point.Position - (text.Height / 2)));
				}
			}
		}

		protected void RenderLeft(DrawingContext dc) {
			dc.DrawLine(_pen, new Point(ActualWidth, 0), new Point(ActualWidth, ActualHeight));
			int omit = CalculateOmit(ScalePoints.Count, ActualHeight, DoubleToText(888).Height + 8);
			double tickWidth;
			for (int i = 0; i < ScalePoints.Count; i++) {
				SimpleViewerRulerTick point = ScalePoints[i];
				if (omit >= 5 && i % omit != 0)
					continue;
				if (i % omit == 0) {
					tickWidth = BigTickLength;
				} else {
					tickWidth = SmallTickLength;
				}

				dc.DrawLine(_pen, new Point(ActualWidth - tickWidth, point.Position), new Point(ActualWidth, point.Position));

				if (i % omit == 0) {
					FormattedText text = DoubleToText(point.Value);
					// The label is right-aligned against the big tick, leaving TextMargin before
					// it.
					dc.DrawText(text, new Point(ActualWidth - BigTickLength - TextMargin - text.Width, point.Position - (text.Height / 2)));
				}
			}
		}

		protected FormattedText DoubleToText(double value) {
			FormattedText text;
			// The first request for a value builds its text and stores it; later calls return that
			// same instance.
			if (!_textsCache.TryGetValue(value, out text)) {
				text = new FormattedText(
					  value.ToString("0.##"),
					  System.Globalization.CultureInfo.CurrentCulture,
					  FlowDirection.LeftToRight,
					  new Typeface("Arial"),
					  9,
					  System.Windows.Media.Brushes.Black);
				_textsCache.Add(value, text);
			}
			return text;
		}

		/// <summary>
		/// Example: count 50, canvas 300 and text 30 give 10 labels that fit, so ceil(50/10) = 5.
		/// Count 5 gives ceil(0.5) = 1, so every tick is labelled. Count 0 returns 0, and the
		/// render loops then never run, so no modulo by zero occurs.
		/// </summary>
		protected int CalculateOmit(int count, double canvasLength, double textLength) {
			// Tolik textů (maximální), který se vejdou vejdou na Canvas.
			double maxTexts = canvasLength / textLength;

			// Kolikátý bod se popíše - zaokrouhleno nahoru.
			double maxTextsInt = System.Math.Ceiling(count / maxTexts);

			return Convert.ToInt32(maxTextsInt);
		}

		#endregion


		public void Refresh() {
			// A zero or infinite size would make CalculateOmit divide by zero or produce an
			// unusable step, so drawing is skipped.
			if (this.ActualHeight == 0)
				return;
			if (Double.IsInfinity(this.ActualHeight))
				return;

			if (this.ActualWidth == 0)
				return;
			if (Double.IsInfinity(this.ActualWidth))
				return;

			// RenderOpen replaces the visual's previous drawing, and Close commits the new one.
			DrawingContext dc = adornedRulerControl.RenderOpen();
			Render(dc);
			dc.Close();
		}


		#region Layout

		protected override Size MeasureOverride(Size constraint) {
			// An unbounded constraint falls back to 27 px, so the ruler still gets a finite size.
			double width = (Double.IsInfinity(constraint.Width)) ? 27 : constraint.Width;
			double height = (Double.IsInfinity(constraint.Height)) ? 27 : constraint.Height;
			return new Size(width, height);
		}

		#endregion


		public enum Position : int {
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3,
		}
    }
}
