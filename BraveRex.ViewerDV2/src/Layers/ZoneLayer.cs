/*
 * Draws polygon zones, each given as a sequence of points, through one MultiShapeDV child that
 * holds the points, fill and outline. Assigning ZoneList hands the new point lists to that child
 * and redraws it at once. ZoneBackground and ZoneBorder read and write the child's brush and pen
 * directly.
 */
using BraveRex.ViewerDV2.Base.Host;
using BraveRex.ViewerDV2.LayersItems;
using EC2.Math;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
namespace BraveRex.ViewerDV2.Layers
{
    public class ZoneLayer : Layer
    {
        public static readonly DependencyProperty ZoneListProperty;
        protected MultiShapeDV zonesDV;

        static ZoneLayer()
        {
            // Defaults to null, so ZoneList stays null until assigned; each later change runs
            // OnZoneListChanged.
            ZoneListProperty = DependencyProperty.Register(nameof(ZoneList), typeof(IEnumerable<IEnumerable<Point>>), typeof(ZoneLayer), new UIPropertyMetadata(null, new PropertyChangedCallback(OnZoneListChanged)));
        }

        public ZoneLayer()
        {
            zonesDV = new MultiShapeDV();
            // Default fill is blue at alpha 80 of 255, so the zone interiors stay partly
            // transparent.
            ZoneBackground = new SolidColorBrush(Color.FromArgb(80, 0, 120, 255));
            ZoneBorder = new Pen(Brushes.Blue, 1);
            Reload();
        }

        public IEnumerable<IEnumerable<Point>> ZoneList
        {
            get { return (IEnumerable<IEnumerable<Point>>) GetValue(ZoneListProperty); }
            set { SetValue(ZoneListProperty, value); }
        }
        private static void OnZoneListChanged(DependencyObject e, DependencyPropertyChangedEventArgs x)
        {
            ZoneLayer layer = e as ZoneLayer;
            // The new value, which may be null, goes straight to the child and is drawn
            // immediately, without waiting for the layer's own Render.
            layer.zonesDV.ShapeList = (IEnumerable<IEnumerable<Point>>) x.NewValue;
            layer.zonesDV.Render();
        }
        public Brush ZoneBackground
        {
            get => zonesDV.Brush;
            set => zonesDV.Brush = value;
        }
        public Pen ZoneBorder
        {
            get => zonesDV.Pen;
            set => zonesDV.Pen = value;
        }

        public override void Reload()
        {
            // Clearing first keeps the same child from being added twice when Reload runs again.
            Children.Clear();
            Children.Add(zonesDV);
        }

        public override void Render()
        {
            base.Render();
        }
    };
}
