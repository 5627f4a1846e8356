using System;
using System.Runtime.CompilerServices;

namespace BraveRex.SideMenu {
    /// <summary>
    /// Provides information about a <see cref="SideMenuItem"/> event.
    /// </summary>
    public class SideMenuEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="SideMenuEventArgs" /> class.
        /// </summary>
        /// <param name="previousItem">The previously selected item.</param>
        /// <param name="nextItem">The item to be selected.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SideMenuEventArgs(SideMenuItem previousItem, SideMenuItem nextItem)
        {
            // Listeners start from "proceed": a handler has to set this to true to cancel the
            // switch, and every handler shares this one instance, so a later handler can reset
            // what an earlier one set.
            SkipChanges = false;
            // Both items are stored as given, with no null check; a handler should allow for
            // either being null, for example when nothing was selected before.
            PreviousItem = previousItem;
            NextItem = nextItem;
        }

        /// <summary>
        /// Gets the previous <see cref="SideMenuItem"/>.
        /// </summary>
        /// <value>
        /// The previous <see cref="SideMenuItem"/>.
        /// </value>
        public SideMenuItem PreviousItem { get; }

        /// <summary>
        /// Gets the next <see cref="SideMenuItem"/>.
        /// </summary>
        /// <value>
        /// The next <see cref="SideMenuItem"/>.
        /// </value>
        public SideMenuItem NextItem { get; }

        /// <summary>
        /// Gets or sets whether to skip changing pages.
        /// </summary>
        /// <value>
        ///   <c>true</c> if skip changing pages; otherwise, <c>false</c>.
        /// </value>
        public bool SkipChanges { get; set; }
    }
}
