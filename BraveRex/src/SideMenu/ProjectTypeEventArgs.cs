using System;
using System.Runtime.CompilerServices;

namespace BraveRex.SideMenu {
    /// <summary>
    /// Provides information about switching pages event.
    /// </summary>
    public class ProjectTypeEventArgs : EventArgs {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectTypeEventArgs" /> class.
        /// </summary>
        /// <param name="previousIndex">The previous index.</param>
        /// <param name="nextIndex">The next index.</param>
        /// <param name="previousType">The previous type.</param>
        /// <param name="nextType">The next type.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectTypeEventArgs(int previousIndex, int nextIndex, Enum previousType, Enum nextType)
        {
            // Defaults to false so the project type change goes ahead unless a handler sets this
            // to true; as one instance is shared, the last writer decides.
            SkipChanges = false;
            // Indexes are stored without any range check, so a handler should not assume they are
            // valid list positions or that they differ.
            PreviousIndex = previousIndex;
            NextIndex = nextIndex;
            // Types are held as the base Enum, so any enum value fits; compare them with Equals
            // rather than ==, since == on two boxed Enum references compares identity, not value.
            PreviousType = previousType;
            NextType = nextType;
        }

        /// <summary>
        /// Gets the previous index.
        /// </summary>
        /// <value>
        /// The previous index.
        /// </value>
        public int PreviousIndex { get; }

        /// <summary>
        /// Gets the next index.
        /// </summary>
        /// <value>
        /// The next index.
        /// </value>
        public int NextIndex { get; }

        /// <summary>
        /// Gets the previous type.
        /// </summary>
        /// <value>
        /// The previous type.
        /// </value>
        public Enum PreviousType { get; }

        /// <summary>
        /// Gets the next type.
        /// </summary>
        /// <value>
        /// The next type.
        /// </value>
        public Enum NextType { get; }

        /// <summary>
        /// Gets or sets a value indicating whether [skip changes].
        /// </summary>
        /// <value>
        /// <c>true</c> if [skip changes]; otherwise, <c>false</c>.
        /// </value>
        public bool SkipChanges { get; set; }
    }
}
