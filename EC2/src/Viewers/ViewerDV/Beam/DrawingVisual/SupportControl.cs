/*
 * Draws one beam support as a WPF drawing visual from the SupportRow held in the SupportData
 * dependency property. When a row is assigned, the control subscribes to that row's
 * PropertyChanged and redraws, and it unsubscribes from the row it replaces. Render fills support
 * rectangles according to the support type, then adds a width label and ruler ticks. Lengths meant
 * to look fixed on screen are divided by ZoomMultiplier.
 */
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Viewers.ViewerDV.Beam.Base;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace EC2.Viewers.ViewerDV.Beam.DrawingVisual
{
  public class SupportControl : DrawingVisualBeam
  {
    /// <summary>
    /// Created once in the static constructor and shared by every instance.
    /// </summary>
    private static readonly Brush SupportBrush;
    public static readonly DependencyProperty SupportDataProperty;

    public SupportRow SupportData
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return (SupportRow) GetValue(SupportControl.SupportDataProperty);
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        SetValue(SupportControl.SupportDataProperty, value);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static void SupportDataDependencyPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
    {
      SupportControl instance = element as SupportControl;
      SupportRow newValue = e.NewValue as SupportRow;
      SupportRow oldValue = e.OldValue as SupportRow;
      // The new row is hooked and drawn before the old row is unhooked, so edits to the old row
      // stop triggering redraws. A null new value causes no redraw.
      if (newValue != null)
      {
        newValue.PropertyChanged += new PropertyChangedEventHandler(instance.OnSupportDataPropertyChanged);
        instance.Measure();
        instance.Render();
      }
      if (oldValue != null)
        oldValue.PropertyChanged -= new PropertyChangedEventHandler(instance.OnSupportDataPropertyChanged);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnSupportDataPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Changes to the X coordinates run Measure and then Render, while changes to the Y
      // coordinates only run Render.
      if (e.PropertyName == "LeftPointX" || e.PropertyName == "RightPointX")
      {
        this.Measure();
        this.Render();
      }
      if (e.PropertyName == "RightPointY" || e.PropertyName == "LeftPointY")
        this.Render();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Measure()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Render()
    {
      // Returning here happens before RenderOpen, so whatever was drawn last stays visible.
      if (this.SupportData == null || this.Host == null || this.Host.MediaKit == null)
        return;
      // A reversed span is skipped because it would give a negative rectangle width. Equal X
      // values pass and give a zero-width support.
      if (this.SupportData.RightPoint.X < this.SupportData.LeftPoint.X)
        return;
      DrawingContext drawingContext = this.RenderOpen();
      // The height comes from the top support band and is reused for the bottom rectangle.
      double supportHeight = System.Math.Abs(this.MediaKit.TopSupportUpperLine - this.MediaKit.TopSupportLowerLine);
      // Pinned fills only the bottom band and Fixed fills both bands. Any other type, Cantilever
      // included, gets no rectangle because the switch has no default case.
      switch (this.SupportData.Type)
      {
        case SupportType.Pinned:
          drawingContext.DrawGeometry(SupportControl.SupportBrush, this.MediaKit.SupportBorderPen, new RectangleGeometry(new Rect(this.SupportData.LeftPoint.X, this.MediaKit.ButtomSupportUpperLine, this.SupportData.RightPoint.X - this.SupportData.LeftPoint.X, supportHeight)));
          break;
        case SupportType.Fixed:
          drawingContext.DrawGeometry(SupportControl.SupportBrush, this.MediaKit.SupportBorderPen, new RectangleGeometry(new Rect(this.SupportData.LeftPoint.X, this.MediaKit.TopSupportUpperLine, this.SupportData.RightPoint.X - this.SupportData.LeftPoint.X, supportHeight)));
          drawingContext.DrawGeometry(SupportControl.SupportBrush, this.MediaKit.SupportBorderPen, new RectangleGeometry(new Rect(this.SupportData.LeftPoint.X, this.MediaKit.ButtomSupportUpperLine, this.SupportData.RightPoint.X - this.SupportData.LeftPoint.X, supportHeight)));
          break;
      }
      double leftX = this.SupportData.LeftPoint.X;
      double rightX = this.SupportData.RightPoint.X;
      // Only non-cantilever supports get the width label, the horizontal ruler line and the right
      // tick. The left tick below is drawn for every type.
      if (this.SupportData.Type != SupportType.Cantilever)
      {
        double width = this.SupportData.Width;
        // The en-US culture keeps a dot as the decimal separator, and "0.##" turns 1.5 into "1.5"
        // and 2.0 into "2". A font size of 12 / ZoomMultiplier gives 6 units at zoom 2.
        FormattedText formattedText = new FormattedText(width.ToString("0.##"), CultureInfo.GetCultureInfo("en-US"), FlowDirection.LeftToRight, new Typeface("Arial"), 12.0 / this.ZoomMultiplier, Brushes.Black);
        // The text is centred over the span: leftX 100, rightX 200 and a text width of 20 put it
        // at x = 140.
        drawingContext.DrawText(formattedText, new Point((leftX + rightX) / 2.0 - formattedText.Width / 2.0, this.MediaKit.ButtomTextUpperLine));
        drawingContext.DrawLine(this.MediaKit.RulerBorderPen, new Point(leftX, (this.MediaKit.RulerLowerLine + this.MediaKit.RulerUpperLine) / 2.0), new Point(rightX, (this.MediaKit.RulerLowerLine + this.MediaKit.RulerUpperLine) / 2.0));
        drawingContext.DrawLine(this.MediaKit.RulerBorderPen, new Point(rightX, this.MediaKit.RulerLowerLine), new Point(rightX, this.MediaKit.RulerUpperLine));
        // A short diagonal stroke crosses the tick, with offsets of 8 and 3 scaled by zoom.
        drawingContext.DrawLine(this.MediaKit.RulerBorderPen, new Point(rightX - 8.0 / this.ZoomMultiplier, this.MediaKit.RulerLowerLine - 3.0 / this.ZoomMultiplier), new Point(rightX + 8.0 / this.ZoomMultiplier, this.MediaKit.RulerUpperLine + 3.0 / this.ZoomMultiplier));
      }
      drawingContext.DrawLine(this.MediaKit.RulerBorderPen, new Point(leftX, this.MediaKit.RulerLowerLine), new Point(leftX, this.MediaKit.RulerUpperLine));
      drawingContext.DrawLine(this.MediaKit.RulerBorderPen, new Point(leftX - 8.0 / this.ZoomMultiplier, this.MediaKit.RulerLowerLine - 3.0 / this.ZoomMultiplier), new Point(leftX + 8.0 / this.ZoomMultiplier, this.MediaKit.RulerUpperLine + 3.0 / this.ZoomMultiplier));
      // Closing the context commits the drawing to the visual.
      drawingContext.Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Render(double time)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SupportControl()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static SupportControl()
    {
      SupportControl.SupportBrush = new LinearGradientBrush(Colors.WhiteSmoke, (Color) ColorConverter.ConvertFromString("Silver"), 45.0);
      // The default is null, and the callback wires up the row's change notifications on every
      // assignment.
      SupportControl.SupportDataProperty = DependencyProperty.Register("SupportData", typeof (SupportRow), typeof (SupportControl), new PropertyMetadata(null, new PropertyChangedCallback(SupportControl.SupportDataDependencyPropertyChanged)));
    }
  }
}
