using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// Why a drawer's layers were rebuilt or edited.
    /// </summary>
    public enum LayerInvalidationReason
    {
        DesignValidated,
        ReinforcementAdded,
        DimensionsChanged
    }

    public class LayerChangedEventArgs : EventArgs
    {
        public LayerChangedEventArgs(LayerInvalidationReason reason)
        {
            Reason = reason;
        }

        public LayerInvalidationReason Reason { get; private set; }
    }

    /// <summary>
    /// Builds the geometries, labels and guidelines that a DiagrammaticView shows in its layers,
    /// keyed by layer name, and tells the view when they were rebuilt (LayerInvalidated) or edited
    /// in place (LayerUpdated).
    /// </summary>
    public abstract class Drawer : IWeakEventListener
    {
        public event EventHandler<LayerChangedEventArgs> LayerInvalidated;
        public event EventHandler<LayerChangedEventArgs> LayerUpdated;

        public Dictionary<string, ILookup<string, Geometry>> Geometries { get; protected set; }

        public Dictionary<string, ILookup<string, LabelDescription>> Labels { get; protected set; }

        public Dictionary<string, IDictionary<string, GuidelineSet>> Guidelines { get; protected set; }

        /// <summary>
        /// Gives a new drawer its empty geometry, label and guideline dictionaries.
        /// </summary>
        protected static void InitializeDrawer(Drawer drawer)
        {
            drawer.Geometries = new Dictionary<string, ILookup<string, Geometry>>();
            drawer.Labels = new Dictionary<string, ILookup<string, LabelDescription>>();
            drawer.Guidelines = new Dictionary<string, IDictionary<string, GuidelineSet>>();
        }

        protected virtual void OnLayerInvalidated(LayerChangedEventArgs e)
        {
            LayerInvalidated?.Invoke(this, e);
        }

        protected virtual void OnLayerUpdated(LayerChangedEventArgs e)
        {
            LayerUpdated?.Invoke(this, e);
        }

        public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            return false;
        }
    }
}
