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

    public interface ISelectableValidatableRod : ISpatial, ISelectable, INotifyPropertyChanged, IValidatable
    {
        /// <summary>
        /// Change notification comes through INotifyPropertyChanged; whether Diameter raises it is
        /// up to the implementer.
        /// </summary>
        double Diameter { get; set; }
    }
}
