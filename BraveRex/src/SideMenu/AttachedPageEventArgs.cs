using System;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace BraveRex.SideMenu {
    /// <summary>
    /// Provides information about navigation event.
    /// </summary>
    public class AttachedPageEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="AttachedPageEventArgs" /> class.
        /// </summary>
        /// <param name="previousPage">The page being left.</param>
        /// <param name="nextPage">The page being opened.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AttachedPageEventArgs(Page previousPage, Page nextPage)
        {
            // Stored as given with no null check, so either page may be null, such as when no page
            // was shown yet; handlers must test before use.
            PreviousPage = previousPage;
            // Only these references are kept; the args never own or change the pages.
            NextPage = nextPage;
        }

        /// <summary>
        /// Gets the previous <see cref="Page"/> instance.
        /// </summary>
        /// <value>
        /// The previous <see cref="Page"/> instance.
        /// </value>
        public Page PreviousPage { get; }

        /// <summary>
        /// Gets the next <see cref="Page"/> instance.
        /// </summary>
        /// <value>
        /// The next <see cref="Page"/> instance.
        /// </value>
        public Page NextPage { get; }
    }
}
