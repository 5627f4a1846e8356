namespace BraveRex.ViewerDV2.Interfaces
{
    using System.ComponentModel;

    public interface ISelectable
    {
        /// <summary>
        /// Writable by callers, so several items can be selected at once unless a caller clears the
        /// others.
        /// </summary>
        bool IsSelected { get; set; }
    }

    /// <summary>
    /// A section vertex: its position and selection live on the point itself.
    /// </summary>
    public interface ISelectablePoint : ISpatial, ISelectable
    {
    }

    public interface ISelectableValidatableRod : ISpatial, ISelectable, INotifyPropertyChanged, IValidatable
    {
        /// <summary>
        /// Change notification comes through INotifyPropertyChanged; whether Diameter raises it is
        /// up to the implementer.
        /// </summary>
        double Diameter { get; set; }
    }
}
