/*
 * Extension helpers for lists of name/label pairs: one groups pairs into a lookup by name, the
 * other appends a pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using System.Runtime.CompilerServices;

using System.Diagnostics.Contracts;

using BraveRex.Controls.OldPrimitives;


namespace BraveRex.Extensions {
    public static class OldStringGeometryListExtensions {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILookup<String, LabelDescription> GetLabelsLookup(this IEnumerable<KeyValuePair<String, LabelDescription>> labels) {
            // ToLookup keeps all pairs, so duplicate names share one key in input order; an
            // unknown name yields an empty sequence.
            return labels.ToLookup(kvp => kvp.Key, kvp => kvp.Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Add(this IList<KeyValuePair<String, LabelDescription>> geometryList, String name, LabelDescription label) {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate {
                Contract.Requires<ArgumentNullException>(geometryList != null);
            }));
            // Appends at the end; an existing pair with the same name is kept, not replaced.
            geometryList.Add(new KeyValuePair<String, LabelDescription>(name, label));
        }
    }
}
