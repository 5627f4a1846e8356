/*
 * Lays out dimension annotations so that their connection points, extension lines and segments do
 * not crowd or overlap, and then produces their drawable shapes. InitializeDimensions fills the
 * shared state that the other methods read: the set of distinct extension lines and the sorted
 * segment list. Both layout methods repeat the same adjustment steps until a whole pass reports no
 * change. After the loop, InitializeDimensions builds the geometry and label lookups, while
 * UpdateDimensions and ScalePadding only update the existing geometries.
 */
namespace BraveRex.OldControls.Primitives {

  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Media;
  using BraveRex.Extensions;

  public class DimensionDrawer {

    /// <summary>
    /// Used only as the hit-test stroke in ResolveOverlaps, where its thickness is reset on each
    /// call, so its transparent brush never shows.
    /// </summary>
    private readonly Pen outlinePen;
    /// <summary>
    /// Collects the keyed geometries of every dimension and extension line; it becomes Geometries
    /// at the end of InitializeDimensions.
    /// </summary>
    private readonly List<KeyValuePair<string, Geometry>> geometryEntries;
    /// <summary>
    /// Holds one instance per equal extension line, so a duplicate can be swapped for the instance
    /// already stored here.
    /// </summary>
    private readonly HashSet<ExtensionLine> topLevelExtensionLines;
    /// <summary>
    /// Stays empty until InitializeDimensions runs, so UpdateDimensions called earlier resolves no
    /// overlaps.
    /// </summary>
    private List<IConnectedDimension> dimensionSegments;
    public double Padding { get; set; }
    public double ExPadding { get; set; }
    public double Protuberance { get; set; }
    public List<DimensionBase> Dimensions { get; set; }
    public ILookup<string, Geometry> Geometries { get; private set; }
    public ILookup<string, LabelDescription> Labels { get; private set; }

    /// <summary>
    /// Construct a new DimensionDrawer.
    /// </summary>
    public DimensionDrawer() {
      var outlinePen = new Pen();
      outlinePen.Brush = Brushes.Transparent;
      outlinePen.StartLineCap = PenLineCap.Flat;
      outlinePen.EndLineCap = PenLineCap.Flat;
      this.outlinePen = outlinePen;
      geometryEntries = new List<KeyValuePair<string, Geometry>>();
      topLevelExtensionLines = new HashSet<ExtensionLine>();
      dimensionSegments = new List<IConnectedDimension>(0);
      Dimensions = new List<DimensionBase>();
    }

    /// <summary>
    /// Lays the dimensions out and builds their shapes. Equal extension lines (same pin, same
    /// direction) are shared: shorter dimensions register theirs first, and a later equal line is
    /// replaced by the registered one, which takes over its connection point. The layout then runs
    /// as in UpdateDimensions, and Geometries and Labels are rebuilt.
    /// </summary>
    public void InitializeDimensions() {
      // OrderBy is stable, so dimensions of equal squared length register their lines in list
      // order.
      foreach (var dimension in Dimensions.OfType<IConnectedDimension>().OrderBy(d => d.Vector.LengthSquared)) {
        // Add returns false when an equal line is already stored; Single then fetches that stored
        // instance.
        if (dimension.ExtensionLine1 != null && !topLevelExtensionLines.Add(dimension.ExtensionLine1)) {
          var existingLine = topLevelExtensionLines.Single(e => e.Equals(dimension.ExtensionLine1));
          existingLine.SharedPoints.Add(dimension.ConnectionPoint1);
          dimension.ExtensionLine1 = existingLine;
        }
        if (dimension.ExtensionLine2 != null && !topLevelExtensionLines.Add(dimension.ExtensionLine2)) {
          var existingLine = topLevelExtensionLines.Single(e => e.Equals(dimension.ExtensionLine2));
          existingLine.SharedPoints.Add(dimension.ConnectionPoint2);
          dimension.ExtensionLine2 = existingLine;
        }
      }

      dimensionSegments = ExtractDimensionSegments(Dimensions);
      dimensionSegments.Sort((b, c) => b.Vector.LengthSquared.CompareTo(c.Vector.LengthSquared));

      // Each step returns true when it moved something, so the loop exits only after one pass in
      // which no step changes anything.
      bool modified;
      do {
        modified = false;
        // Lines shared by more dimensions are adjusted first in each pass.
        foreach (var extensionLine in topLevelExtensionLines.OrderByDescending(p => p.SharedPoints.Count)) {
          modified |= extensionLine.AdjustSharedPoints(Padding);
        }

        foreach (var dimension in Dimensions) {
          modified |= dimension.RearrangeConnectionPoints(Padding);
        }

        modified |= ResolveOverlaps(dimensionSegments);
      } while (modified);

      foreach (var dimension in Dimensions) {
        dimension.BuildGeometries(Protuberance);
        geometryEntries.AddRange(dimension.Geometries);
      }

      foreach (var extensionLine in topLevelExtensionLines) {
        extensionLine.InitializeGeometries(Protuberance, ExPadding);
        geometryEntries.AddRange(extensionLine.Geometries);
      }

      Geometries = geometryEntries.GetGeometriesLookup();
      Labels = Dimensions.SelectMany(d => d.Labels).ToList().GetLabelsLookup();
    }

    /// <summary>
    /// Unlike InitializeDimensions, this method also calls ArrangeConnectionPoints on every
    /// DirectDimension in each pass. It animates the existing geometries over the given duration
    /// and does not rebuild the Geometries or Labels lookups.
    /// </summary>
    public void UpdateDimensions(Duration duration) {
      bool modified;
      foreach (var extensionLine in topLevelExtensionLines) {
        extensionLine.ClearSharedPoints();
      }

      // Ascending by squared length, so shorter segments stay nearer the drawing.
      dimensionSegments.Sort((b, c) => b.Vector.LengthSquared.CompareTo(c.Vector.LengthSquared));

      do {
        modified = false;
        foreach (var extensionLine in topLevelExtensionLines.OrderByDescending(p => p.SharedPoints.Count)) {
          modified |= extensionLine.AdjustSharedPoints(Padding);
        }

        foreach (DirectDimension dimension in Dimensions.OfType<DirectDimension>()) {
          dimension.ArrangeConnectionPoints();
        }

        foreach (var dimension in Dimensions) {
          modified |= dimension.RearrangeConnectionPoints(Padding);
        }

        modified |= ResolveOverlaps(dimensionSegments);
      } while (modified);

      foreach (var dimension in Dimensions) {
        dimension.UpdateGeometries(duration, Protuberance);
      }

      foreach (var extensionLine in topLevelExtensionLines) {
        extensionLine.EditGeometries(duration, Protuberance, ExPadding);
      }
    }

    private List<IConnectedDimension> ExtractDimensionSegments(List<DimensionBase> dimensions) {

      // A MultiDimension can contribute several segments, so the capacity is only a starting size.
      var outputSegments = new List<IConnectedDimension>(dimensions.Count);
      //we need to extract the dimension segments from every dimension.
      foreach (var element in dimensions) {
        // The interface check comes first, so an element that is also a MultiDimension is added
        // whole rather than split into figures.
        if (element is IConnectedDimension)
          outputSegments.Add(element as IConnectedDimension);
        else if (element is MultiDimension) {
          var multiDim = element as MultiDimension;
          foreach (DimensionFigure figure in multiDim.Figures)
            outputSegments.AddRange(figure.Segments);
        }
      }
      return outputSegments;
    }

    /// <summary>
    /// Each segment is tested against every earlier, and so shorter, segment, and only the later
    /// one is moved. The stroke is 1.1 × Padding wide; with Padding 10 it is 11. Full containment
    /// moves the segment by Padding (10) and a crossing by half of it (5). A segment that hits two
    /// earlier ones is moved twice in the same pass.
    /// </summary>
    private bool ResolveOverlaps(List<IConnectedDimension> dimensionSegments) {
      bool dimensionModified = false;
      outlinePen.Thickness = Padding * 1.1;
      dimensionModified = false;
      for (int i = 1; i < dimensionSegments.Count; i++) {
        var b = dimensionSegments[i];
        for (int j = 0; j < i; j++) {
          switch (b.Geometry.StrokeContainsWithDetail(outlinePen, dimensionSegments[j].Geometry)) {
          case IntersectionDetail.FullyContains:
            DimensionExtensions.MoveOutward(b, Padding);
            dimensionModified = true;
            break;
          case IntersectionDetail.Intersects:
            DimensionExtensions.MoveOutward(b, Padding / 2.0);
            dimensionModified = true;
            break;
          default:
            break;
          }
        }
      }
      return dimensionModified;
    }
    /// <summary>
    /// Uses Padding × scale for one adjustment pass only and leaves Padding unchanged. There is no
    /// overlap loop here, and extension lines are redrawn with an extension padding of 0 instead of
    /// ExPadding.
    /// </summary>
    public void ScalePadding(double scale) {
      foreach (var extensionLine in topLevelExtensionLines) {
        extensionLine.AdjustSharedPoints(Padding * scale);
      }

      foreach (var dimension in Dimensions) {
        dimension.UpdateGeometries(new Duration(), Protuberance);
      }

      foreach (var extensionLine in topLevelExtensionLines) {
        extensionLine.EditGeometries(new Duration(), Protuberance, 0.0);
      }
    }

    /// <summary>
    /// Geometries, Labels and the segment list keep their old values until InitializeDimensions
    /// runs again.
    /// </summary>
    public void Clear() {
      geometryEntries.Clear();
      Dimensions.Clear();
      topLevelExtensionLines.Clear();
    }
  }
}
