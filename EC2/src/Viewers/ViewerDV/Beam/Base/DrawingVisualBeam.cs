using System.Windows;
using EC2.Viewers.ViewerDV.Base;
using EC2.Viewers.ViewerDV.Beam.VisualHost;

namespace EC2.Viewers.ViewerDV.Beam.Base
{
    /// <summary>
    /// Базовый класс дл¤ DrawingVisual, реализующих одну линию
    /// </summary>
    public abstract class DrawingVisualBeam : DrawingVisualBase
    {
        /// <summary>
        /// Нужно ли выделить данную линию
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof (bool), typeof (DrawingVisualBeam), new PropertyMetadata(false, IsSelectedPropertyChanged));
        /// <summary>
        /// Defaults to false; each change redraws the element and notifies the host.
        /// </summary>
        public bool IsSelected { get { return (bool) GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        /// <summary>
        /// Видимость линии
        /// </summary>
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(DrawingVisualBeam), new PropertyMetadata(true, IsVisualPropertyChanged));
        /// <summary>
        /// Defaults to true, so a new element starts visible; each change redraws it at once.
        /// </summary>
        public bool IsVisible { get { return (bool) GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }


        /// <summary>
        /// Действия при изменении выделения
        /// </summary>
        /// <param name="element">Объект, поменявший свойс тво выделения</param>
        /// <param name="e">Параметры вызова</param>
        static protected void IsSelectedPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only by DrawingVisualBeam, so the cast yields the changed
            // element itself.
            var dv = element as DrawingVisualBeam;

            // On every selection change, in either direction, the element is handed to the host's
            // RemoveFromMediaKit before it is redrawn.
            dv.Host.RemoveFromMediaKit(dv);

            dv.Render();//Перерисовываем объект
         }

        static protected void IsVisualPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var dv = element as DrawingVisualBeam;

            dv.Render();
        }

        /// <summary>
        /// Хост, на котором расположен DrawingVisual
        /// </summary>
        public BeamControl Host { get {  return Parent as BeamControl;} }

        /// <summary>
        /// Null when the element has no BeamControl parent or when the host's MediaKit is not a
        /// MediaKitBeam.
        /// </summary>
        public MediaKitBeam MediaKit { get { return Host != null ? Host.MediaKit as MediaKitBeam : null; } }
    }
}
