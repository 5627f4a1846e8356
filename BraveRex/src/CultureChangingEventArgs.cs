/*
 * Carries the data of a culture change as event arguments: the culture in effect before, the one
 * to switch to, and a CultureType value, all set at construction and exposed read-only. The only
 * writable part is SkipChanges, a flag that code receiving this object can set.
 */
namespace BraveRex
{
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;

    public class CultureChangingEventArgs : EventArgs
    {
        private CultureInfo PreviousCulture_Backing;

        private CultureInfo NextCulture_Backing;

        private CultureType CultureType_Backing;

        /// <summary>
        /// The constructor never assigns this, so it starts false until some code sets it through
        /// SkipChanges.
        /// </summary>
        private bool SkipChanges_Backing;

        /// <summary>
        /// Stores the arguments as given, with no null checks, so PreviousCulture or NextCulture
        /// may return null.
        /// </summary>
        public CultureChangingEventArgs(CultureInfo previousCulture, CultureInfo nextCulture, CultureType cultureType)
        {
            this.PreviousCulture_Backing = previousCulture;
            this.NextCulture_Backing = nextCulture;
            this.CultureType_Backing = cultureType;
        }

        public CultureInfo PreviousCulture
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get => this.PreviousCulture_Backing;
        }

        public CultureInfo NextCulture
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get => this.NextCulture_Backing;
        }

        public CultureType CultureType
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get => this.CultureType_Backing;
        }

        public bool SkipChanges
        {
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            get => this.SkipChanges_Backing;
            [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
            set => this.SkipChanges_Backing = value;
        }
    }
}
