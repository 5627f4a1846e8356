/*
 * Wraps a WPF Geometry in an Animatable so that geometry queries and a bindable Transform property
 * go through one object. Subclasses supply the wrapped instance through DefiningGeometry. Every
 * query method, both ToString overloads and the implicit conversion forward to that instance and
 * return its result unchanged. The Transform dependency property is the only state held here: when
 * its value changes, the static callback dispatches to OnTransformChanged, which copies the new
 * transform onto the wrapped geometry.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BraveRex.Media
{
    public abstract class GeometryBase : Animatable

    {
        /// <summary>
        /// Defaults to Transform.Identity. The callback runs only when the effective value changes,
        /// so the default is never copied onto the wrapped geometry, which keeps its own transform
        /// until a different one is set.
        /// </summary>
        public static readonly DependencyProperty TransformProperty = DependencyProperty.Register("Transform", typeof(Transform), typeof(GeometryBase), new UIPropertyMetadata(Transform.Identity, new PropertyChangedCallback(GeometryBase.TransformPropertyChanged)));
        /// <summary>
        /// Must return a non-null geometry, since every member dereferences it. It should also
        /// return the same instance on each call: OnTransformChanged writes onto whatever instance
        /// is returned at that moment, and later queries read whatever instance is returned then.
        /// </summary>
        protected abstract Geometry DefiningGeometry
        {
            get;
        }
        public override string ToString()
        {
            return this.DefiningGeometry.ToString();
        }
        /// <summary>
        /// Turns the metadata callback into an instance call on the object whose value changed,
        /// passing both the old and the new transform.
        /// </summary>
        private static void TransformPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            GeometryBase geometryBase = (GeometryBase)o;
            geometryBase.OnTransformChanged((Transform)e.OldValue, (Transform)e.NewValue);
        }
        /// <summary>
        /// An override that skips the base call stops the Transform property from reaching the
        /// wrapped geometry; oldValue is not used here.
        /// </summary>
        protected virtual void OnTransformChanged(Transform oldValue, Transform newValue)
        {
            this.DefiningGeometry.Transform = newValue;
        }
        public Transform Transform
        {
            get
            {
                return (Transform)base.GetValue(GeometryBase.TransformProperty);
            }
            set
            {
                base.SetValue(GeometryBase.TransformProperty, value);
            }
        }
        public Rect Bounds
        {
            get
            {
                return this.DefiningGeometry.Bounds;
            }
        }
        public bool FillContains(Geometry geometry)
        {
            return this.DefiningGeometry.FillContains(geometry);
        }
        public bool FillContains(Point hitPoint)
        {
            return this.DefiningGeometry.FillContains(hitPoint);
        }
        /// <summary>
        /// The tolerance overloads pass tolerance and type through unchanged, so their meaning is
        /// the one Geometry gives them.
        /// </summary>
        public bool FillContains(Geometry geometry, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.FillContains(geometry, tolerance, type);
        }
        public bool FillContains(Point hitPoint, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.FillContains(hitPoint, tolerance, type);
        }
        public IntersectionDetail FillContainsWithDetail(Geometry geometry)
        {
            return this.DefiningGeometry.FillContainsWithDetail(geometry);
        }
        /// <summary>
        /// Only this overload is virtual. The one-argument overload calls the wrapped geometry
        /// directly, so overriding this one does not change its result.
        /// </summary>
        public virtual IntersectionDetail FillContainsWithDetail(Geometry geometry, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.FillContainsWithDetail(geometry, tolerance, type);
        }
        public double GetArea()
        {
            return this.DefiningGeometry.GetArea();
        }
        public double GetArea(double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.GetArea(tolerance, type);
        }
        public PathGeometry GetFlattenedPathGeometry()
        {
            return this.DefiningGeometry.GetFlattenedPathGeometry();
        }
        public PathGeometry GetFlattenedPathGeometry(double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.GetFlattenedPathGeometry(tolerance, type);
        }
        public PathGeometry GetOutlinedPathGeometry()
        {
            return this.DefiningGeometry.GetOutlinedPathGeometry();
        }
        public PathGeometry GetOutlinedPathGeometry(double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.GetOutlinedPathGeometry(tolerance, type);
        }
        public Rect GetRenderBounds(Pen pen)
        {
            return this.DefiningGeometry.GetRenderBounds(pen);
        }
        public Rect GetRenderBounds(Pen pen, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.GetRenderBounds(pen, tolerance, type);
        }
        public PathGeometry GetWidenedPathGeometry(Pen pen)
        {
            return this.DefiningGeometry.GetWidenedPathGeometry(pen);
        }
        public PathGeometry GetWidenedPathGeometry(Pen pen, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.GetWidenedPathGeometry(pen, tolerance, type);
        }
        public bool IsEmpty()
        {
            return this.DefiningGeometry.IsEmpty();
        }
        public bool MayHaveCurves()
        {
            return this.DefiningGeometry.MayHaveCurves();
        }
        public bool StrokeContains(Pen pen, Point hitPoint)
        {
            return this.DefiningGeometry.StrokeContains(pen, hitPoint);
        }
        public bool StrokeContains(Pen pen, Point hitPoint, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.StrokeContains(pen, hitPoint, tolerance, type);
        }
        public IntersectionDetail StrokeContainsWithDetail(Pen pen, Geometry geometry)
        {
            return this.DefiningGeometry.StrokeContainsWithDetail(pen, geometry);
        }
        public IntersectionDetail StrokeContainsWithDetail(Pen pen, Geometry geometry, double tolerance, ToleranceType type)
        {
            return this.DefiningGeometry.StrokeContainsWithDetail(pen, geometry, tolerance, type);
        }
        public string ToString(IFormatProvider provider)
        {
            return this.DefiningGeometry.ToString(provider);
        }
        /// <summary>
        /// Returns the wrapped instance itself, not a copy, so a GeometryBase can be passed
        /// wherever a Geometry is expected. Changes made through the result, including to its
        /// Transform, affect this object's later queries.
        /// </summary>
        public static implicit operator Geometry(GeometryBase geometry)
        {
            return geometry.DefiningGeometry;
        }
    }
}
