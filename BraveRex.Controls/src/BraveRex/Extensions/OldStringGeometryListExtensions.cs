using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace BraveRex.Extensions
{
    /// <summary>
    /// Provides extensions for <see cref="IEnumerable{T}"/> whose members are of type <see cref="KeyValuePair{TKey,TValue}"/>
    /// with TKey of type <see cref="string"/> and TValue of type <see cref="BraveRex.Controls.OldPrimitives.LabelDescription"/>.
    /// </summary>
    public static class OldStringGeometryListExtensions
    {
        /// <summary>
        /// Creates an <see cref="ILookup{TKey,TElement}"/> from the specified <see cref="IEnumerable{T}"/> of <see cref="KeyValuePair{TKey,TValue}"/>.
        /// </summary>
        public static ILookup<string, BraveRex.Controls.OldPrimitives.LabelDescription> GetLabelsLookup(this IEnumerable<KeyValuePair<string, BraveRex.Controls.OldPrimitives.LabelDescription>> labels)
        {
            // Duplicate names are kept: each name groups all its labels in list order. Indexing
            // the lookup with an absent name gives an empty sequence, not an exception.
            return labels.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        /// <summary>
        /// Adds an entry to the end of the specified <see cref="IList{T}"/> of <see cref="KeyValuePair{TKey,TValue}"/>,
        /// where the key is the specified <paramref name="name"/> and the corresponding value the specified <paramref name="label"/>.
        /// </summary>
        public static void Add(this IList<KeyValuePair<string, BraveRex.Controls.OldPrimitives.LabelDescription>> geometryList, string name, BraveRex.Controls.OldPrimitives.LabelDescription label)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Action(()=>{Contract.Requires<ArgumentNullException>(geometryList != null);}));
            // The pair goes at the end, so lookups built later list labels in the order they were
            // added. The same name may be added more than once.
            geometryList.Add(new KeyValuePair<string, BraveRex.Controls.OldPrimitives.LabelDescription>(name, label));
        }
    }
}
