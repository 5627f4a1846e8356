/*
 * Draws a rectangular cross-section for a diagram. It sizes the outline and, depending on
 * scaledData.LoadStyle, lays out reinforcement lines or stirrups, rod pens, labels and dimension
 * lines. Each Initialize method builds new objects and publishes them into the base Geometries and
 * Labels dictionaries under ShapeSkins skin names. Each Edit method instead finds the objects
 * stored in reinforecementGeometries, labels and the PinPoint fields and moves them using the
 * inherited Duration, so it needs a prior Initialize pass for the same load style. CalculateSizes
 * fills the shared size fields and is called only from the two reinforcement methods; the label
 * and dimension methods read whatever those fields last held.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BraveRex.Extensions;
using BraveRex.OldControls.Primitives;
using EC2.Data;

namespace EC2.Viewers.DiagrammaticView
{
    /// <summary> 
    /// Класс, описывающий процесс отрисовки прямоугольной фигуры для схемы. 
    /// </summary> 
    public class RectangleDrawer : ShapeDrawer
	{
        /// <summary>
        /// Gives the base a fresh RectangleGeometry as the outline; InitializeOutline and
        /// EditOutline cast Outline back to RectangleGeometry, so the outline must stay of this
        /// type.
        /// </summary>
        public RectangleDrawer()
        {
			InitializeOutlineGeometry(new RectangleGeometry());
        }

        #region Fields

        /// <summary>
        /// The four corner pins anchor the width and height dimensions; EditDimensions moves these
        /// same objects so that the Dimension instances built in InitializeDimensions follow them.
        /// </summary>
        private PinPoint topLeftPoint;

		private PinPoint topRightPoint;

		private PinPoint bottomLeftPoint;

		private PinPoint bottomRightPoint;

		/// <summary>
		/// Anchor for the single cover dimension, used by every load style except SimpleBending and
		/// AxialForceWithBending.
		/// </summary>
		private PinPoint coverPoint;

		/// <summary>
		/// Anchors for the separate bottom and top cover dimensions, created only for SimpleBending
		/// and AxialForceWithBending.
		/// </summary>
		private PinPoint bottomCoverPoint;

		private PinPoint topCoverPoint;

		/// <summary>
		/// Width minus two edge distances, e.g. Width 300 with DistanceToEdge 40 gives 220; set
		/// only for ShearAndTorsion, AxialForce and AxialForceWithBiaxialBending.
		/// </summary>
		private double innerWidth;

		/// <summary>
		/// Height minus two edge distances, e.g. Height 500 with DistanceToEdge 40 gives 420; set
		/// for the same styles as innerWidth.
		/// </summary>
		private double innerHeight;

		/// <summary>
		/// Holds DistanceToEdge, except in the two bending styles, where it holds
		/// BottomDistanceToEdge instead.
		/// </summary>
		private double edgeDistance;

		/// <summary>
		/// Set only in the bending styles, from TopDistanceToEdge.
		/// </summary>
		private double topEdgeDistance;

		/// <summary>
		/// Bending-style sizes based on the bottom distance, e.g. Width 300 with bottom distance 50
		/// gives 200.
		/// </summary>
		private double bottomInnerWidth;

		/// <summary>
		/// Height minus twice the bottom distance, so bottomInnerHeight + edgeDistance is the
		/// bottom line's y, e.g. 500 - 100 + 50 = 450.
		/// </summary>
		private double bottomInnerHeight;

		/// <summary>
		/// Bending-style sizes based on the top distance, e.g. Width 300 with top distance 30 gives
		/// 240.
		/// </summary>
		private double topInnerWidth;

		private double topInnerHeight;

		/// <summary>
		/// Taken from CornerR, only for ShearAndTorsion, and applied to both radii of the stirrup
		/// rectangle.
		/// </summary>
		private double cornerRadius;

		/// <summary>
		/// Inset applied at both ends of the side lines in AxialForceWithBiaxialBending when the
		/// second rod group fails its check.
		/// </summary>
		private double denseSideOffset;

		/// <summary>
		/// Either 0 or denseSideOffset, chosen anew each time the biaxial side lines are built or
		/// edited.
		/// </summary>
		private double sideOffset;

        #endregion

        /// <summary> 
		/// Инициализация контура фигуры
        /// </summary> 
        protected override void InitializeOutline()
        {
			// The cast relies on the RectangleGeometry passed to the base in the constructor.
			RectangleGeometry outline = Outline as RectangleGeometry;
			// Applies the scaled size with default(Duration), whereas EditOutline passes the
			// inherited Duration.
			outline.Edit(new Size(scaledData.Width, scaledData.Height), default(Duration), null);
			// Guidelines sit half a unit outside each edge, e.g. Width 200 gives X guidelines at
			// -0.5 and 200.5, so WPF snaps the outline strokes to device pixels.
			OutlineGuidelines.GuidelinesX.Add(-0.5);
			OutlineGuidelines.GuidelinesX.Add(scaledData.Width + 0.5);
			OutlineGuidelines.GuidelinesY.Add(-0.5);
			OutlineGuidelines.GuidelinesY.Add(scaledData.Height + 0.5);
        }

        /// <summary> 
		/// Изменить контур фигуры 
        /// </summary> 
        protected override void EditOutline()
        {
			(Outline as RectangleGeometry).Edit(new Size(scaledData.Width, scaledData.Height), Duration, null);
        }

		/// <summary>
		/// Derives the inner sizes from scaledData for the current load style; no branch covers
		/// other styles, so for them the fields keep their previous values.
		/// </summary>
		private void CalculateSizes()
		{
			switch (scaledData.LoadStyle)
			{
				// Example: Width 300, Height 500, DistanceToEdge 40 gives an inner rectangle of
				// 220 by 420, offset 40 from the outline.
				case LoadsType.ShearAndTorsion:
					cornerRadius = scaledData.CornerR;
					edgeDistance = scaledData.DistanceToEdge;
					innerWidth = scaledData.Width - 2 * edgeDistance;
					innerHeight = scaledData.Height - 2 * edgeDistance;
					break;
				case LoadsType.AxialForce:
				case LoadsType.AxialForceWithBiaxialBending:
					edgeDistance = scaledData.DistanceToEdge;
					innerWidth = scaledData.Width - 2 * edgeDistance;
					innerHeight = scaledData.Height - 2 * edgeDistance;
					break;
				// The bending styles keep separate cover distances for the top and bottom bars, so
				// each gets its own inner width and height.
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					edgeDistance = scaledData.BottomDistanceToEdge;
					topEdgeDistance = scaledData.TopDistanceToEdge;
					bottomInnerWidth = scaledData.Width - 2 * edgeDistance;
					bottomInnerHeight = scaledData.Height - 2 * edgeDistance;
					topInnerWidth = scaledData.Width - 2 * topEdgeDistance;
					topInnerHeight = scaledData.Height - 2 * topEdgeDistance;
					break;
			}
		}

		/// <summary>
		/// Инициализация арматуры фигуры 
		/// </summary>
		protected override void InitializeReinforcement()
		{
			// Sizes are computed first because both the pens and the line endpoints below read the
			// inner sizes.
			CalculateSizes();
			InitializeRodsPens();
			// Clearing avoids keeping lines from a previous pass, since lines are added rather
			// than replaced.
			GeometryList.Clear();
			// Hatch is reset here and set again only by the ShearAndTorsion branch, so other
			// styles show no hatch.
			base.Geometries[ShapeSkins.SkinName.Hatch] = null;
			Geometry topLine;
			Geometry bottomLine;
			Geometry leftLine;
			Geometry rightLine;
			switch (scaledData.LoadStyle)
			{
				case LoadsType.AxialForce:
					// Each line is stored by name in reinforecementGeometries so EditReinforcement
					// can move it later, and is also grouped in GeometryList under its key for the
					// Rod skin.
					topLine = new LineGeometry(new Point(edgeDistance, edgeDistance), new Point(innerWidth + edgeDistance, edgeDistance));
					reinforecementGeometries[topLineName] = topLine;
					GeometryList.Add(As, topLine);
					bottomLine = new LineGeometry(new Point(edgeDistance, innerHeight + edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight));
					reinforecementGeometries[bottomLineName] = bottomLine;
					GeometryList.Add(As, bottomLine);
					leftLine = new LineGeometry(new Point(edgeDistance, edgeDistance), new Point(edgeDistance, edgeDistance + innerHeight));
					reinforecementGeometries[leftLineName] = leftLine;
					GeometryList.Add(As, leftLine);
					rightLine = new LineGeometry(new Point(edgeDistance + innerWidth, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight));
					reinforecementGeometries[rightLineName] = rightLine;
					GeometryList.Add(As, rightLine);
					break;
				// Top and bottom lines are grouped under As1 and the two side lines under As2.
				case LoadsType.AxialForceWithBiaxialBending:
					topLine = new LineGeometry(new Point(edgeDistance, edgeDistance), new Point(innerWidth + edgeDistance, edgeDistance));
					reinforecementGeometries[topLineName] = topLine;
					GeometryList.Add(As1, topLine);
					bottomLine = new LineGeometry(new Point(edgeDistance, innerHeight + edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight));
					reinforecementGeometries[bottomLineName] = bottomLine;
					GeometryList.Add(As1, bottomLine);
					// Full-length side lines require the second rod group to be dispatched, not
					// too dense and to have at least two entries; otherwise both ends are pulled
					// in, e.g. edge 40, innerHeight 420 and offset 20 give a line from y 60 to y
					// 440.
					if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 2)
					{
						sideOffset = 0;
					}
					else
					{
						sideOffset = denseSideOffset;
					}
					leftLine = new LineGeometry(new Point(edgeDistance, edgeDistance + sideOffset), new Point(edgeDistance, edgeDistance + innerHeight - sideOffset));
					reinforecementGeometries[leftLineName] = leftLine;
					GeometryList.Add(As2, leftLine);
					rightLine = new LineGeometry(new Point(edgeDistance + innerWidth, edgeDistance + sideOffset), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight - sideOffset));
					reinforecementGeometries[rightLineName] = rightLine;
					GeometryList.Add(As2, rightLine);
					break;
				// Only top and bottom lines exist here: the top line uses the top distance and
				// goes under As2, the bottom line uses the bottom distance and goes under As1.
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					topLine = new LineGeometry(new Point(topEdgeDistance, topEdgeDistance), new Point(topEdgeDistance + topInnerWidth, topEdgeDistance));
					reinforecementGeometries[topLineName] = topLine;
					GeometryList.Add(As2, topLine);
					bottomLine = new LineGeometry(new Point(edgeDistance, bottomInnerHeight + edgeDistance), new Point(edgeDistance + bottomInnerWidth, edgeDistance + bottomInnerHeight));
					reinforecementGeometries[bottomLineName] = bottomLine;
					GeometryList.Add(As1, bottomLine);
					break;
				case LoadsType.ShearAndTorsion:
					ShearGeometryList.Clear();
					// Example: inner 220 by 420 gives minSide 220, step 220 / 4.2 ≈ 52.38 and
					// shift 44, so the first diagonal runs from (84, 40) to about (136.38, 92.38)
					// when the edge distance is 40.
					double minSide = System.Math.Min(innerWidth, innerHeight);
					double step = minSide / 3.0 / 1.4;
					double shift = minSide / 5.0;
					GeometryGroup stirrups = new GeometryGroup();
					// The two short 45-degree diagonals mirror each other across the corner's
					// bisector, one offset along x and the other along y.
					LineGeometry firstShearLine = new LineGeometry(new Point(edgeDistance + shift, edgeDistance), new Point(edgeDistance + shift + step, edgeDistance + step));
					LineGeometry secondShearLine = new LineGeometry(new Point(edgeDistance, edgeDistance + shift), new Point(edgeDistance + step, edgeDistance + shift + step));
					reinforecementGeometries[shearLine1] = firstShearLine;
					reinforecementGeometries[shearLine2] = secondShearLine;
					stirrups.Children.Add(firstShearLine);
					stirrups.Children.Add(secondShearLine);
					// The rounded rectangle traces the inner contour and joins the two diagonals
					// in a single GeometryGroup under As.
					Geometry roundedRectangle = new RectangleGeometry(new Rect(edgeDistance, edgeDistance, innerWidth, innerHeight), cornerRadius, cornerRadius);
					reinforecementGeometries[roundedRectangleName] = roundedRectangle;
					stirrups.Children.Add(roundedRectangle);
					GeometryList.Add(As, stirrups);
					// innerWidth + 2 * edgeDistance equals the full Width, so the stroke area
					// covers the whole outline and is published as the Hatch skin.
					Geometry strokeArea = new RectangleGeometry(new Rect(0, 0, innerWidth + 2 * edgeDistance, innerHeight + 2 * edgeDistance));
					reinforecementGeometries[strokeAreaName] = strokeArea;
					ShearGeometryList.Add(As, strokeArea);
					base.Geometries[ShapeSkins.SkinName.Hatch] = ShearGeometryList.GetGeometriesLookup();
					break;
			}
			// Published for every style; a style with no branch above leaves GeometryList empty.
			base.Geometries[ShapeSkins.SkinName.Rod] = GeometryList.GetGeometriesLookup();
		}

		/// <summary> 
		/// Изменить арматуру фигуры 
		/// </summary> 
		protected override void EditReinforcement()
        {
			// Sizes are recomputed from the current scaledData before any geometry is moved.
			CalculateSizes();
			EditRodsPens();
			LineGeometry topLine;
			LineGeometry bottomLine;
			LineGeometry leftLine;
			LineGeometry rightLine;
			switch (scaledData.LoadStyle)
			{
				case LoadsType.AxialForce:
					// Endpoints repeat those used in InitializeReinforcement; the two methods must
					// be kept in step, or a resize moves lines somewhere other than where a fresh
					// build puts them.
					topLine = reinforecementGeometries[topLineName] as LineGeometry;
					topLine.Edit(edgeDistance, edgeDistance, edgeDistance + innerWidth, edgeDistance, Duration, null);
					bottomLine = reinforecementGeometries[bottomLineName] as LineGeometry;
					bottomLine.Edit(edgeDistance, innerHeight + edgeDistance, edgeDistance + innerWidth, edgeDistance + innerHeight, Duration, null);
					leftLine = reinforecementGeometries[leftLineName] as LineGeometry;
					leftLine.Edit(edgeDistance, edgeDistance, edgeDistance, edgeDistance + innerHeight, Duration, null);
					rightLine = reinforecementGeometries[rightLineName] as LineGeometry;
					rightLine.Edit(edgeDistance + innerWidth, edgeDistance, edgeDistance + innerWidth, edgeDistance + innerHeight, Duration, null);
					break;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					bottomLine = reinforecementGeometries[bottomLineName] as LineGeometry;
					bottomLine.Edit(edgeDistance, bottomInnerHeight + edgeDistance, edgeDistance + bottomInnerWidth, edgeDistance + bottomInnerHeight, Duration, null);
					topLine = reinforecementGeometries[topLineName] as LineGeometry;
					topLine.Edit(topEdgeDistance, topEdgeDistance, topEdgeDistance + topInnerWidth, topEdgeDistance, Duration, null);
					break;
				case LoadsType.AxialForceWithBiaxialBending:
					topLine = reinforecementGeometries[topLineName] as LineGeometry;
					topLine.Edit(edgeDistance, edgeDistance, edgeDistance + innerWidth, edgeDistance, Duration, null);
					bottomLine = reinforecementGeometries[bottomLineName] as LineGeometry;
					bottomLine.Edit(edgeDistance, innerHeight + edgeDistance, edgeDistance + innerWidth, edgeDistance + innerHeight, Duration, null);
					leftLine = reinforecementGeometries[leftLineName] as LineGeometry;
					// Same rule as in InitializeReinforcement, re-evaluated because the rod data
					// may have changed since the first build.
					if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 2)
					{
						sideOffset = 0;
					}
					else
					{
						sideOffset = denseSideOffset;
					}
					leftLine.Edit(edgeDistance, edgeDistance + sideOffset, edgeDistance, edgeDistance + innerHeight - sideOffset, Duration, null);
					rightLine = reinforecementGeometries[rightLineName] as LineGeometry;
					rightLine.Edit(edgeDistance + innerWidth, edgeDistance + sideOffset, edgeDistance + innerWidth, edgeDistance + innerHeight - sideOffset, Duration, null);
					break;
				case LoadsType.ShearAndTorsion:
					// step and shift use the same formulas as in InitializeReinforcement so the
					// diagonals keep their shape when resized.
					double minSide = System.Math.Min(innerWidth, innerHeight);
					double step = minSide / 3.0 / 1.4;
					double shift = minSide / 5.0;
					LineGeometry firstShearLine = reinforecementGeometries[shearLine1] as LineGeometry;
					LineGeometry secondShearLine = reinforecementGeometries[shearLine2] as LineGeometry;
					firstShearLine.Edit(new Point(edgeDistance + shift, edgeDistance), new Point(edgeDistance + shift + step, edgeDistance + step), Duration, null);
					secondShearLine.Edit(new Point(edgeDistance, edgeDistance + shift), new Point(edgeDistance + step, edgeDistance + shift + step), Duration, null);
					RectangleGeometry roundedRectangle = reinforecementGeometries[roundedRectangleName] as RectangleGeometry;
					roundedRectangle.Edit(edgeDistance, edgeDistance, innerWidth, innerHeight, Duration, null);
					// Corners are edited separately from the bounds because CornerR can change
					// independently of the size.
					roundedRectangle.EditCorners(cornerRadius, Duration, null);
					RectangleGeometry strokeArea = reinforecementGeometries[strokeAreaName] as RectangleGeometry;
					strokeArea.Edit(0, 0, innerWidth + 2 * edgeDistance, innerHeight + 2 * edgeDistance, Duration, null);
					break;
			}
		}

		/// <summary> 
		/// Инициализация графических карандашей арматуры фигуры 
		/// </summary> 
		protected override void InitializeRodsPens()
        {
			// Both the list and RodPens are reset, so any style that returns early is left with
			// RodPens null.
			PenList.Clear();
			RodPens = null;
			switch (scaledData.LoadStyle)
			{
				case LoadsType.AxialForce:
					// Pens are built only when the rods are dispatched, not too dense and have at
					// least four entries; otherwise RodPens stays null.
					if (!rods.IsRodsDispatched || rods.IsRodsTooDense || rods.RodsNumbers.Length < 4)
					{
						return;
					}
					int[] rodsNumbers = rods.RodsNumbers;
					// Entries 0 and 2 use the inner width and entries 3 and 1 use the inner
					// height. This order matches the top, bottom, left, right order in which the
					// As lines are added in InitializeReinforcement.
					PenList.Add(As, CreateRodPen(innerWidth, rodsNumbers[0]));
					PenList.Add(As, CreateRodPen(innerWidth, rodsNumbers[2]));
					PenList.Add(As, CreateRodPen(innerHeight, rodsNumbers[3]));
					PenList.Add(As, CreateRodPen(innerHeight, rodsNumbers[1]));
					break;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					// When a rod group fails its check, a plain Pen is added in its place so that
					// As1 and As2 each still get one pen.
					if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 1)
					{
						PenList.Add(As1, CreateRodPen(bottomInnerWidth, rods.RodsNumbers1[0]));
					}
					else
					{
						PenList.Add(As1, new Pen());
					}
					if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 1)
					{
						PenList.Add(As2, CreateRodPen(topInnerWidth, rods.RodsNumbers2[0]));
					}
					else
					{
						PenList.Add(As2, new Pen());
					}
					break;
				case LoadsType.AxialForceWithBiaxialBending:
					// Each key gets two pens, matching the two lines per key in the biaxial
					// layout; placeholders keep that count when the check fails.
					if (rods.IsRodsDispatched1 && !rods.IsRodsTooDense1 && rods.RodsNumbers1.Length >= 2)
					{
						PenList.Add(As1, CreateRodPen(innerWidth, rods.RodsNumbers1[0]));
						PenList.Add(As1, CreateRodPen(innerWidth, rods.RodsNumbers1[1]));
					}
					else
					{
						PenList.Add(As1, new Pen());
						PenList.Add(As1, new Pen());
					}
					if (rods.IsRodsDispatched2 && !rods.IsRodsTooDense2 && rods.RodsNumbers2.Length >= 2)
					{
						PenList.Add(As2, CreateRodPen(innerHeight, rods.RodsNumbers2[0]));
						PenList.Add(As2, CreateRodPen(innerHeight, rods.RodsNumbers2[1]));
					}
					else
					{
						PenList.Add(As2, new Pen());
						PenList.Add(As2, new Pen());
					}
					break;
				// ShearAndTorsion and any other style leave RodPens null.
				default:
					return;
			}
			RodPens = ShapeDrawerExtensions.GetPensLookup(PenList);
		}

		/// <summary> 
		/// Изменить графические карандаши арматуры фигуры 
		/// </summary> 
		protected override void EditRodsPens()
        {
			// During an edit the pens are not rebuilt; RodPens is only cleared.
			RodPens = null;
        }

        /// <summary> 
		/// Инициализация подписей фигуры 
        /// </summary> 
        protected override void InitializeLabels()
		{
			// An existing LabelDescription found in labels is edited in place and reused;
			// otherwise a new one is created. Either way it is stored back in labels and added to
			// the freshly cleared LabelList.
			LabelDescription label;
			LabelList.Clear();
			switch (scaledData.LoadStyle)
			{
				case LoadsType.AxialForce:
					if (labels.TryGetValue(As, out label))
					{
						// The label spans the top reinforcement line and is centered above it.
						label.Edit(new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), default(Duration));
					}
					else
					{
						label = new LabelDescription(As, new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), AlignmentX.Center, AlignmentY.Top, ShiftOffset.Bulging);
					}
					labels[As] = label;
					LabelList.Add(As, label);
					break;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					// The As2 label follows the top line using the top distance; the As1 label
					// below follows the bottom line and is aligned to the bottom.
					if (labels.TryGetValue(As2, out label))
					{
						label.Edit(new Point(topEdgeDistance, topEdgeDistance), new Point(topEdgeDistance + topInnerWidth, topEdgeDistance), default(Duration));
					}
					else
					{
						label = new LabelDescription(As2, new Point(topEdgeDistance, topEdgeDistance), new Point(topEdgeDistance + topInnerWidth, topEdgeDistance), AlignmentX.Center, AlignmentY.Top, ShiftOffset.Bulging);
					}
					labels[As2] = label;
					LabelList.Add(As2, label);
					if (labels.TryGetValue(As1, out label))
					{
						label.Edit(new Point(edgeDistance, edgeDistance + bottomInnerHeight), new Point(edgeDistance + bottomInnerWidth, edgeDistance + bottomInnerHeight), default(Duration));
					}
					else
					{
						label = new LabelDescription(As1, new Point(edgeDistance, edgeDistance + bottomInnerHeight), new Point(edgeDistance + bottomInnerWidth, edgeDistance + bottomInnerHeight), AlignmentX.Center, AlignmentY.Bottom, ShiftOffset.Bulging);
					}
					labels[As1] = label;
					LabelList.Add(As1, label);
					break;
				case LoadsType.AxialForceWithBiaxialBending:
					// Keys in labels for this style are formed by appending ProtectedStrings.Get
					// results to the names, so several labels can be stored for the same name.
					if (labels.TryGetValue(As1 + ProtectedStrings.Get(53024), out label))
					{
						label.Edit(new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), default(Duration));
					}
					else
					{
						label = new LabelDescription(As1, new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), AlignmentX.Center, AlignmentY.Top, ShiftOffset.Bulging);
					}
					labels[As1 + ProtectedStrings.Get(53030)] = label;
					LabelList.Add(As1, label);

					// For a Column the bottom label is under As2; for other groups it is a second
					// As1 label.
					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						if (labels.TryGetValue(As2 + ProtectedStrings.Get(53048), out label))
						{
							label.Edit(new Point(edgeDistance, edgeDistance + innerHeight), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight), default(Duration));
						}
						else
						{
							label = new LabelDescription(As2, new Point(edgeDistance, edgeDistance + innerHeight), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight), AlignmentX.Center, AlignmentY.Bottom, ShiftOffset.Bulging);
						}
						labels[As2 + ProtectedStrings.Get(53054)] = label;
						LabelList.Add(As2, label);
					}
					else
					{
						if (labels.TryGetValue(As1 + ProtectedStrings.Get(53036), out label))
						{
							label.Edit(new Point(edgeDistance, edgeDistance + innerHeight), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight), default(Duration));
						}
						else
						{
							label = new LabelDescription(As1, new Point(edgeDistance, edgeDistance + innerHeight), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight), AlignmentX.Center, AlignmentY.Bottom, ShiftOffset.Bulging);
						}
						labels[As1 + ProtectedStrings.Get(53042)] = label;
						LabelList.Add(As1, label);
					}

					// The mid-height label spans the left half, from (edge, edge + innerHeight /
					// 2) to (edge + innerWidth / 2, same y); it goes under As3 for a Column and
					// under As2 otherwise.
					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						if (labels.TryGetValue(As3 + ProtectedStrings.Get(53072), out label))
						{
							label.Edit(new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), default(Duration));
						}
						else
						{
							label = new LabelDescription(As3, new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), AlignmentX.Left, AlignmentY.Center, ShiftOffset.Left);
							// Only newly created labels subscribe to SpaceChanged, so a reused
							// label is never subscribed twice. The current alignment then starts
							// at Left/Top while the default stays Left/Center.
							label.SpaceChanged += labelDescription_SpaceChanged;
							label.EditCurrentAlignment(AlignmentX.Left, AlignmentY.Top);
						}
						labels[As3 + ProtectedStrings.Get(53078)] = label;
						LabelList.Add(As3, label);
					}
					else
					{
						if (labels.TryGetValue(As2 + ProtectedStrings.Get(53060), out label))
						{
							label.Edit(new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), default(Duration));
						}
						else
						{
							label = new LabelDescription(As2, new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), AlignmentX.Left, AlignmentY.Center, ShiftOffset.Left);
							label.SpaceChanged += labelDescription_SpaceChanged;
							label.EditCurrentAlignment(AlignmentX.Left, AlignmentY.Top);
						}
						labels[As2 + ProtectedStrings.Get(53066)] = label;
						LabelList.Add(As2, label);
					}

					// The right-half label mirrors the left one, under As4 for a Column and under
					// As2 otherwise, starting at Right/Bottom.
					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						if (labels.TryGetValue(As4 + ProtectedStrings.Get(53096), out label))
						{
							label.Edit(new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), default(Duration));
						}
						else
						{
							label = new LabelDescription(As4, new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), AlignmentX.Right, AlignmentY.Center, ShiftOffset.Right);
							label.SpaceChanged += labelDescription_SpaceChanged;
							label.EditCurrentAlignment(AlignmentX.Right, AlignmentY.Bottom);
						}
						labels[As4 + ProtectedStrings.Get(53102)] = label;
						LabelList.Add(As4, label);
					}
					else
					{
						if (labels.TryGetValue(As2 + ProtectedStrings.Get(53084), out label))
						{
							label.Edit(new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), default(Duration));
						}
						else
						{
							label = new LabelDescription(As2, new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), AlignmentX.Right, AlignmentY.Center, ShiftOffset.Right);
							label.SpaceChanged += labelDescription_SpaceChanged;
							label.EditCurrentAlignment(AlignmentX.Right, AlignmentY.Bottom);
						}
						labels[As2 + ProtectedStrings.Get(53090)] = label;
						LabelList.Add(As2, label);
					}
					break;
				case LoadsType.ShearAndTorsion:
					// The Asw label spans the full inner width at mid-height and is aligned left.
					if (labels.TryGetValue(Asw, out label))
					{
						label.Edit(new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), default(Duration));
					}
					else
					{
						label = new LabelDescription(Asw, new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), AlignmentX.Left, AlignmentY.Center, ShiftOffset.Bulging);
					}
					labels[Asw] = label;
					LabelList.Add(Asw, label);
					break;
			}
			// Published under the Rod skin for every style; a style with no branch above publishes
			// an empty lookup.
			base.Labels[ShapeSkins.SkinName.Rod] = LabelList.GetLabelsLookup();
		}

		/// <summary> 
		/// Изменить подписи фигуры 
		/// </summary> 
		protected override void EditLabels()
        {
			// Looks up labels with the keys InitializeLabels stored for the same style and
			// CalcGroup, and moves them with Duration to the same endpoints InitializeLabels uses.
			LabelDescription label;
			switch (scaledData.LoadStyle)
			{
				case LoadsType.AxialForce:
					label = labels[As];
					label.Edit(new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), Duration);
					break;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					label = labels[As2];
					label.Edit(new Point(topEdgeDistance, topEdgeDistance), new Point(topEdgeDistance + topInnerWidth, topEdgeDistance), Duration);
					label = labels[As1];
					label.Edit(new Point(edgeDistance, edgeDistance + bottomInnerHeight), new Point(edgeDistance + bottomInnerWidth, edgeDistance + bottomInnerHeight), Duration);
					break;
				case LoadsType.ShearAndTorsion:
					label = labels[Asw];
					label.Edit(new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), Duration);
					break;
				case LoadsType.AxialForceWithBiaxialBending:
					label = labels[As1 + ProtectedStrings.Get(53108)];
					label.Edit(new Point(edgeDistance, edgeDistance), new Point(edgeDistance + innerWidth, edgeDistance), Duration);

					// Picks the same label as InitializeLabels for the bottom position, depending
					// on CalcGroup.
					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						label = labels[As2 + ProtectedStrings.Get(53120)];
					}
					else
					{
						label = labels[As1 + ProtectedStrings.Get(53114)];
					}
					label.Edit(new Point(edgeDistance, edgeDistance + innerHeight), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight), Duration);

					// The left-half and right-half labels follow the same CalcGroup choice as in
					// InitializeLabels.
					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						label = labels[As3 + ProtectedStrings.Get(53132)];
					}
					else
					{
						label = labels[As2 + ProtectedStrings.Get(53126)];
					}
					label.Edit(new Point(edgeDistance, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), Duration);

					if (CalcGroup == EC2.Data.Core.CalculationGroup.Column)
					{
						label = labels[As4 + ProtectedStrings.Get(53144)];
					}
					else
					{
						label = labels[As2 + ProtectedStrings.Get(53138)];
					}
					label.Edit(new Point(edgeDistance + innerWidth / 2, edgeDistance + innerHeight / 2), new Point(edgeDistance + innerWidth, edgeDistance + innerHeight / 2), Duration);
					break;
			}
		}

		/// <summary> 
		/// Инициализация размеров фигуры 
		/// </summary> 
		protected override void InitializeDimensions()
        {
			// Dimensions are rebuilt from scratch, with new corner pins at the outline's corners
			// in scaled coordinates.
			dimensionDrawer.Clear();
			topLeftPoint = new PinPoint(new Point(0, 0));
			topRightPoint = new PinPoint(new Point(scaledData.Width, 0));
			bottomLeftPoint = new PinPoint(new Point(0, scaledData.Height));
			bottomRightPoint = new PinPoint(new Point(scaledData.Width, scaledData.Height));

			// The width dimension runs along the bottom edge and the height dimension along the
			// right edge.
			Dimension widthDimension = new Dimension(DimensionKind.Width, bottomRightPoint, bottomLeftPoint, ShiftOffset.Bulging, null, 0);
			dimensionDrawer.Dimensions.Add(widthDimension);
			Dimension heightDimension = new Dimension(DimensionKind.Height, topRightPoint, bottomRightPoint, ShiftOffset.Bulging, null, 0);
			dimensionDrawer.Dimensions.Add(heightDimension);

			switch (scaledData.LoadStyle)
			{
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					// The bottom cover spans from the bottom-left corner up by the bottom
					// distance, e.g. Height 500 with bottom distance 50 puts the pin at y 450; the
					// top cover spans from y = topEdgeDistance up to the top-left corner.
					bottomCoverPoint = new PinPoint(new Point(0, scaledData.Height - edgeDistance));
					Dimension bottomCoverDimension = new Dimension(DimensionKind.BottomCover, bottomLeftPoint, bottomCoverPoint, ShiftOffset.Valuable, null, 0);
					dimensionDrawer.Dimensions.Add(bottomCoverDimension);
					topCoverPoint = new PinPoint(new Point(0, topEdgeDistance));
					Dimension topCoverDimension = new Dimension(DimensionKind.TopCover, topCoverPoint, topLeftPoint, ShiftOffset.Limiting, null, 0);
					dimensionDrawer.Dimensions.Add(topCoverDimension);
					break;
				default:
					// Uses edgeDistance as CalculateSizes last set it, which for the non-bending
					// styles is DistanceToEdge.
					coverPoint = new PinPoint(new Point(0, scaledData.Height - edgeDistance));
					Dimension coverDimension = new Dimension(DimensionKind.Cover, DimensionKind.BottomCover, bottomLeftPoint, coverPoint, ShiftOffset.Valuable, null, 0);
					dimensionDrawer.Dimensions.Add(coverDimension);
					break;
			}

			// The drawer builds its geometries and labels only after all dimensions are added, and
			// the results are then published under the Dimensions skin.
			dimensionDrawer.InitializeDimensions();
			base.Geometries[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Geometries;
			base.Labels[ShapeSkins.SkinName.Dimensions] = dimensionDrawer.Labels;
		}

		/// <summary> 
		/// Изменить размеры фигуры 
		/// </summary> 
		protected override void EditDimensions()
        {
			// Only the pins created in InitializeDimensions for the same load style are moved; the
			// Dimension objects hold these pins, so no dimension is recreated.
			switch (scaledData.LoadStyle)
			{
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					bottomCoverPoint.Point = new Point(0, scaledData.Height - edgeDistance);
					topCoverPoint.Point = new Point(0, topEdgeDistance);
					break;
				default:
					coverPoint.Point = new Point(0, scaledData.Height - edgeDistance);
					break;
			}
			// Corner pins are reset to the current scaled size, e.g. Width 300 and Height 500 put
			// bottomRightPoint at (300, 500).
			topLeftPoint.Point = new Point(0, 0);
			topRightPoint.Point = new Point(scaledData.Width, 0);
			bottomLeftPoint.Point = new Point(0, scaledData.Height);
			bottomRightPoint.Point = new Point(scaledData.Width, scaledData.Height);
			// Recomputes all dimensions from the moved pins, using the inherited Duration.
			dimensionDrawer.UpdateDimensions(Duration);
		}
	}
}
