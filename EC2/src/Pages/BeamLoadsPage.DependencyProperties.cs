/*
 * Declares the page's bindable inputs and the fixed colours for its reinforcement curves. Every
 * dependency property here registers the same PlotDataChanged callback, so a new value for any
 * moment, factor, load, length, offset, scheme, load type, self-weight flag or envelope type goes
 * through one shared redraw path. The Plotter property gives outside code read-only access to the
 * plotter field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BraveRex;
using BraveRex.Data;
using EC2.Data;
using EC2.Data.Core;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Win32;

using BraveRex.Converters;

using EC2.Windows;

namespace EC2.Pages
{
    public partial class BeamLoadsPage : Page
    {
        #region Members

        /// <summary>
        /// These four brushes are static, so every page instance draws with the same shared
        /// objects.
        /// </summary>
        private static readonly SolidColorBrush BGMTopReinforcementBrush = Brushes.Red;
        private static readonly SolidColorBrush BGMBottomReinforcementBrush = Brushes.CadetBlue;
        private static readonly SolidColorBrush VFBottomReinforcementBrush = Brushes.Pink;
        private static readonly SolidColorBrush VFTopReinforcementBrush = Brushes.YellowGreen;

        /// <summary>
        /// Because the metadata carries only a callback, this property defaults to null. WPF calls
        /// PlotDataChanged only when the property's value itself changes, so changing data inside
        /// the same DataCell does not raise it.
        /// </summary>
        public static readonly DependencyProperty MAProperty = DependencyProperty.Register("MA", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty MCProperty = DependencyProperty.Register("MC", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty MomentFactorAProperty = DependencyProperty.Register("MomentFactorA", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty MomentFactorCProperty = DependencyProperty.Register("MomentFactorC", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty QProperty = DependencyProperty.Register("Q", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty PProperty = DependencyProperty.Register("P", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty LengthIProperty = DependencyProperty.Register("LengthI", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register("Offset", typeof(DataCell), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        /// <summary>
        /// For enum and bool types with no default given, WPF uses the type's zero value. Setting a
        /// property to that value while it is still at the default does not raise the callback.
        /// </summary>
        public static readonly DependencyProperty SchemeProperty = DependencyProperty.Register("Scheme", typeof(ReinforcementScheme), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty LoadTypeProperty = DependencyProperty.Register("LoadType", typeof(LoadCaseType), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty ConsiderSelfWeightProperty = DependencyProperty.Register("ConsiderSelfWeight", typeof(bool), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        public static readonly DependencyProperty EnvelopeTypeProperty = DependencyProperty.Register("EnvelopeType", typeof(BeamEnvelopeType), typeof(BeamLoadsPage),
            new PropertyMetadata(PlotDataChanged));

        /// <summary>
        /// Read-only, so callers can use the plotter but cannot swap it out.
        /// </summary>
        public ChartPlotter Plotter
        {
            get { return plotter; }
        }

        #endregion
    }
}
