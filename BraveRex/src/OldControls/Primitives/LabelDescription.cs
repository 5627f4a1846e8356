using System;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
	#region enum

	/// <summary>Represents shifting of label in defined position.</summary>
	public enum ShiftOffset
	{
		/// <summary>Represents automatic math of shifting.</summary>
		Auto,

		/// <summary>Represents leaving label in defined alignment and position.</summary>
		Off,

		/// <summary>Represents shift label to right (parentVertex - currentVertex = 40px; width/height of label = 20px; Shifted to the right of the parent vertex by adding half the width/height (10px) = 50px).</summary>
		Right,

		/// <summary>Represents shift label to left (parentVertex - currentVertex = 40px; width/height of label = 20px; Shifted to the left of the parent vertex by subtracting half the width/height (10px) = 30px).</summary>
		Left,

		/// <summary>Represents shift label to the top.</summary>
		Top,

		/// <summary>Other shifts the section drawers (EC2) name; no label placement treats them apart.</summary>
		Aside,
		Bulging,
		Expand,
		Limiting,
		Medium,
		MediumNegative,
		Negative,
		ParallelOut,
		PerpendicularIn,
		Small,
		Valuable
	}

	#endregion

	/// <summary>Represents the LabelDescription for the <see cref="BraveRex.Controls.Primitives.Label"/> control.</summary>
	public class LabelDescription
	{
		#region Events

		/// <summary>
		/// Occurs when a Label is changed.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// Occurs when space of Label is changed.
		/// </summary>
		public event EventHandler SpaceChanged;

		#endregion

		#region Properties

		#region Text

		private String _text;
		/// <summary>Gets the text.</summary>
		/// <value>The text.</value>
		public String Text
		{
			get { return this._text; }
			private set { this._text = value; }
		}

		#endregion

		#region StartPoint

		/// <summary>
		/// Gets the start point.
		/// </summary>
		/// <value>The start point.</value>
		public Point StartPoint { get; private set; }

		#endregion

		#region EndPoint

		/// <summary>
		/// Gets the end point.
		/// </summary>
		/// <value>The end point.</value>
		public Point EndPoint { get; private set; }

		#endregion

		#region Offset

		/// <summary>
		/// Gets or sets the shift of the text from the position its alignment gives it.
		/// </summary>
		public Vector Offset { get; set; }

		#endregion

		#region ShiftAlignment

		/// <summary>Gets the shift alignment.</summary>
		/// <value>The shift alignment.</value>
		public ShiftOffset ShiftAlignment { get; protected set; }

		#endregion

		#region AlignmentX

		/// <summary>
		/// Gets the horizontal alignment.
		/// </summary>
		/// <value>The horizontal alignment.</value>
		public AlignmentX AlignmentX { get; protected set; }

		#endregion

		#region AlignmentY

		/// <summary>
		/// Gets the vertical alignment.
		/// </summary>
		/// <value>The vertical alignment.</value>
		public AlignmentY AlignmentY { get; protected set; }

		#endregion

		#region CurrentAlignmentX

		/// <summary>
		/// Gets the current horizontal alignment.
		/// </summary>
		/// <value>The current horizontal alignment.</value>
		protected internal AlignmentX CurrentAlignmentX { get; protected set; }

		#endregion

		#region CurrentAlignmentY

		/// <summary>
		/// Gets the current vertical alignment.
		/// </summary>
		/// <value>The current vertical alignment.</value>
		protected internal AlignmentY CurrentAlignmentY { get; protected set; }

		#endregion ;

		#endregion

		#region AnimationDuration

		/// <summary>
		/// Gets the animation duration.
		/// </summary>
		/// <value>The animation duration.</value>
		public Duration AnimationDuration { get; protected set; }

		#endregion

		
		#region Fields

		/// <summary>
		/// Holds the squared distance last reported, not the live one; only the constructor and
		/// Edit update it.
		/// </summary>
		private Double currentLengthSqr;
		private Double currentWidth;

		#endregion

		#region CurrentWidth

		/// <summary>Gets the width of the current.</summary>
		/// <value>The width of the current.</value>
		public Double CurrentWidth
		{
			get { return currentWidth; }
			set
			{
				// Exact Double comparison; setting the same width again raises no SpaceChanged,
				// while any tiny difference does.
				if (currentWidth != value)
				{
					currentWidth = value;
					this.OnSpaceChanged();
				}
			}
		}

		#endregion
		#region .ctor

		/// <summary>
		/// Initializes a new instance of the <see cref="LabelDescription" /> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="startPoint">The start point.</param>
		/// <param name="endPoint">The end point.</param>
		/// <param name="alignmentX">Specified alignment x.</param>
		/// <param name="alignmentY">Specified alignment y.</param>
		/// <param name="shiftAlignment">The shift alignment.</param>
		public LabelDescription(String text, Point startPoint, Point endPoint, AlignmentX alignmentX, AlignmentY alignmentY, ShiftOffset shiftAlignment = ShiftOffset.Auto)
		{
			this.Text = text;

			this.StartPoint = startPoint;
			this.EndPoint = endPoint;

			this.ShiftAlignment = shiftAlignment;

			// Both the default and the current alignment start equal; ResetAlignment later copies
			// the defaults back into the current ones.
			this.CurrentAlignmentX = this.AlignmentX = alignmentX;
			this.CurrentAlignmentY = this.AlignmentY = alignmentY;

			// Seeds the squared length so the first Edit only reports SpaceChanged when the
			// distance really differs from the constructed one.
			this.currentLengthSqr = (endPoint - startPoint).LengthSquared;
		}
		#endregion
		#region Methods

		#region Edit

		/// <summary>
		/// Edits the specified start point. Same as edit all other option to default.
		/// </summary>
		/// <param name="startPoint">The start point.</param>
		/// <param name="endPoint">The end point.</param>
		/// <param name="animationDuration">Duration of the animation.</param>
		public void Edit(Point startPoint, Point endPoint, Duration animationDuration = new Duration())
		{
			// Before assigning the start/end points we have 
			// to check the if the length has been changed 
			// to call OnSpaceChanged manually.
			Double length = (endPoint - startPoint).LengthSquared;

			// The default Duration() is Automatic; Edit without a duration therefore clears any
			// animation time set by an earlier call.
			this.AnimationDuration = animationDuration;

			this.StartPoint = startPoint;
			this.EndPoint = endPoint;

			// Changed is raised on every call, even when the points and duration equal the current
			// ones; SpaceChanged follows it, so listeners see the new points before being told the
			// space changed.
			this.OnChanged();

			// Compared as squared lengths, so no square root is taken; a move that keeps the
			// distance between the points, e.g. (0,0)-(3,4) to (10,10)-(13,14), both 25, raises
			// only Changed, not SpaceChanged.
			if (this.currentLengthSqr != length)
			{
				this.currentLengthSqr = length;
				this.OnSpaceChanged();
			}
		}

		#endregion
		#region EditCurrentAlignment

		/// <summary>
		/// Edits the current alignment.
		/// </summary>
		/// <param name="currentAlignmentX">The current horizontal alignment.</param>
		/// <param name="currentAlignmentY">The current vertical alignment.</param>
		public void EditCurrentAlignment(AlignmentX currentAlignmentX, AlignmentY currentAlignmentY)
		{
			if (this.CurrentAlignmentX != currentAlignmentX)
			{
				this.CurrentAlignmentX = currentAlignmentX;
			}
			if (this.CurrentAlignmentY != currentAlignmentY)
			{
				this.CurrentAlignmentY = currentAlignmentY;
			}
			// Changed is raised whether or not either alignment actually changed.
			this.OnChanged();
		}

		#endregion

		/// <summary>
		/// Restets the alignment to default value.
		/// </summary>
		public void ResetAlignment()
		{
			if (this.CurrentAlignmentX != this.AlignmentX)
				this.CurrentAlignmentX = this.AlignmentX;

			if (this.CurrentAlignmentY != this.AlignmentY)
				this.CurrentAlignmentY = this.AlignmentY;


			// Resetting also clears the animation time to the default Duration, so the return to
			// the default alignment is reported without one.
			this.AnimationDuration = new Duration();

			// Raised even when nothing was different, so every reset reaches the listeners.
			this.OnChanged();
		}

		/// <summary>
		/// Edits the shift alignment.
		/// </summary>
		/// <param name="shiftAlignment">The shift alignment.</param>
		public void EditShiftAlignment(ShiftOffset shiftAlignment)
		{
			// No equality check here, so setting the same shift still raises Changed.
			this.ShiftAlignment = shiftAlignment;
			this.OnChanged();
		}

		#region OnChanged

		/// <summary>
		/// Raises the Changed event.
		/// </summary>
		/// <remarks>Better use this event if you need it instead of "LayoutUpdated". Because sometimes it could act unexpectly.</remarks>
		private void OnChanged()
		{
			// The null-conditional call reads the delegate once, so a handler removed between the
			// check and the call does not cause a NullReferenceException.
			this.Changed?.Invoke(this, new EventArgs());
		}

		#endregion
		#region OnSpaceChanged
		/// <summary>
		/// Raises the SpaceChanged event.
		/// </summary>
		private void OnSpaceChanged()
		{
			this.SpaceChanged?.Invoke(this, new EventArgs());
		}
		#endregion

		#endregion
	}
}
