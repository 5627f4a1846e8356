/*
 * Lets lists of name/value pairs for geometries, pens and labels be filled with a two-argument Add
 * and read back grouped by name. Because the backing store is a list, a name can appear more than
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using BraveRex.Controls.Primitives;

namespace BraveRex.Extensions
{
    public static class StringGeometryListExtensions
    {
        public static ILookup<string, Geometry> GetGeometriesLookup(this IEnumerable<KeyValuePair<string, Geometry>> geometries)
        {
            // ToLookup groups entries with the same name in input order. Indexing the lookup with
            // an unknown name yields an empty sequence rather than throwing.
            return geometries.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        public static ILookup<string, ILabel> GetLabelsLookup(this IEnumerable<KeyValuePair<string, ILabel>> labels)
        {
            return labels.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Builds the pair so callers can write list.Add(name, value) as with a dictionary. A
        /// duplicate name is kept rather than replacing the earlier entry.
        /// </summary>
        public static void Add(this IList<KeyValuePair<string, Geometry>> geometryList, string name, Geometry geometry)
        {
            geometryList.Add(new KeyValuePair<string, Geometry>(name, geometry));
        }

        public static void Add(this IList<KeyValuePair<string, Pen>> geometryList, string name, Pen pen)
        {
            geometryList.Add(new KeyValuePair<string, Pen>(name, pen));
        }

        public static void Add(this IList<KeyValuePair<string, ILabel>> geometryList, string name, ILabel label)
        {
            geometryList.Add(new KeyValuePair<string, ILabel>(name, label));
        }
    }
}
