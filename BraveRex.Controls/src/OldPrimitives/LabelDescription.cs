/*
 * Holds a label's text, the segment between two points it is anchored to, its configured and
 * current X/Y alignment, a shift setting and an animation duration, and reports edits through two
 * events. Changed fires on every edit method. SpaceChanged fires only when the segment's squared
 * length changes or CurrentWidth receives a different value. The configured alignment is set only
 * by the constructor or a subclass, while the current alignment can be overridden and restored
 * with ResetAlignment.
 */
namespace BraveRex.Controls.OldPrimitives {
	using System;
	using System.Windows;
	using System.Windows.Media;

	public class LabelDescription {
		/// <summary>
		/// Squared segment length, set in the constructor and after each Edit, and compared to
		/// decide whether SpaceChanged must fire.
		/// </summary>
		private double _lengthSquared;
		private double _currentWidth;
		private string _text;
		private Point _startPoint;
		private Point _endPoint;
		private ShiftOffset _shiftAlignment;
		private AlignmentX _alignmentX;
		private AlignmentY _alignmentY;
		private AlignmentX _currentAlignmentX;
		private AlignmentY _currentAlignmentY;
		private Duration _animationDuration;

		public event EventHandler Changed;
		public event EventHandler SpaceChanged;

		public string Text {
			get { return _text; }
			private set { _text = value; }
		}

		public Point StartPoint {
			get { return _startPoint; }
			private set { _startPoint = value; }
		}

		public Point EndPoint {
			get { return _endPoint; }
			private set { _endPoint = value; }
		}

		public ShiftOffset ShiftAlignment {
			get { return _shiftAlignment; }
			protected set { _shiftAlignment = value; }
		}

		public AlignmentX AlignmentX {
			get { return _alignmentX; }
			protected set { _alignmentX = value; }
		}

		public AlignmentY AlignmentY {
			get { return _alignmentY; }
			protected set { _alignmentY = value; }
		}

		protected internal AlignmentX CurrentAlignmentX {
			get { return _currentAlignmentX; }
			protected set { _currentAlignmentX = value; }
		}

		protected internal AlignmentY CurrentAlignmentY {
			get { return _currentAlignmentY; }
			protected set { _currentAlignmentY = value; }
		}

		public Duration AnimationDuration {
			get { return _animationDuration; }
			protected set { _animationDuration = value; }
		}

		public double CurrentWidth {
			get { return _currentWidth; }

			set {
				// Assigning the same width again raises no SpaceChanged.
				if (_currentWidth != value) {
					_currentWidth = value;

					OnSpaceChanged();
				}
			}
		}

		public LabelDescription(string text, Point startPoint, Point endPoint, 
			AlignmentX alignmentX, AlignmentY alignmentY, ShiftOffset shiftAlignment = ShiftOffset.Auto) {
	
			Text = text;
			StartPoint = startPoint;
			EndPoint = endPoint;
			// Current alignment starts equal to the configured alignment, which ResetAlignment
			// copies back.
			CurrentAlignmentX = AlignmentX = alignmentX;
			CurrentAlignmentY = AlignmentY = alignmentY;
			ShiftAlignment = shiftAlignment;

			_lengthSquared = (endPoint - startPoint).LengthSquared;
		}

		public void Edit(Point startPoint, Point endPoint, Duration animationDuration = default(Duration)) {
			StartPoint = startPoint;
			EndPoint = endPoint;

			AnimationDuration = animationDuration;

			// Changed fires even if the points are unchanged. For example, moving (0,0)-(3,4) to
			// (1,1)-(4,5) keeps a squared length of 25, so only Changed fires.
			OnChanged();

			if (_lengthSquared != (endPoint - startPoint).LengthSquared) {
				_lengthSquared = (endPoint - startPoint).LengthSquared;

				OnSpaceChanged();
			}
		}

		public void EditCurrentAlignment(AlignmentX currentAlignmentX, AlignmentY currentAlignmentY) {
			CurrentAlignmentX = currentAlignmentX;
			CurrentAlignmentY = currentAlignmentY;

			OnChanged();
		}

		public void ResetAlignment() {
			CurrentAlignmentX = AlignmentX;
			CurrentAlignmentY = AlignmentY;

			// Returns the duration to the same default value that Edit uses when no duration is
			// passed.
			AnimationDuration = default(Duration);

			OnChanged();
		}

		public void EditShiftAlignment(ShiftOffset shiftAlignment) {
			ShiftAlignment = shiftAlignment;

			OnChanged();
		}

		private void OnChanged() {
			if (Changed != null) {
				Changed(this, new EventArgs());
			}
		}

		private void OnSpaceChanged() {
			if (SpaceChanged != null) {
				SpaceChanged(this, new EventArgs());
			}
		}
	}
}
