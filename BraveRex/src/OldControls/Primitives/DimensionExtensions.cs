using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BraveRex.OldControls.Primitives;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// Moves a dimension away from the drawing along its extension lines: both connection points
    /// and its line by the same offset, so the dimension keeps its shape (the dimension drawer's
    /// overlap pass).
    /// </summary>
    internal static class DimensionExtensions
    {
        internal static void MoveOutward(IConnectedDimension dimension, double distance)
        {
            Vector shift = DimensionBase.GetExtensionLineVector(dimension.Vector) * distance;
            dimension.ConnectionPoint1.SetPosition(dimension.ConnectionPoint1.GetPosition() + shift);
            dimension.ConnectionPoint2.SetPosition(dimension.ConnectionPoint2.GetPosition() + shift);
            dimension.Geometry.StartPoint = dimension.Geometry.StartPoint + shift;
            dimension.Geometry.EndPoint = dimension.Geometry.EndPoint + shift;
        }
    }
}

namespace BraveRex.Extensions
{
    /// <summary>
    /// Lists of named labels of the old drawing controls, where one name may appear more than once.
    /// </summary>
    public static class LabelDescriptionListExtensions
    {
        public static ILookup<string, LabelDescription> GetLabelsLookup(this IEnumerable<KeyValuePair<string, LabelDescription>> labels)
        {
            return labels.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        public static void Add(this IList<KeyValuePair<string, LabelDescription>> labelList, string name, LabelDescription label)
        {
            labelList.Add(new KeyValuePair<string, LabelDescription>(name, label));
        }
    }
}
