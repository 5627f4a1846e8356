using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Načítá konstanty pro převod mezi enum a jejich jmény ve formulářích.
    /// </summary>
    /// <seealso cref="BraveRex.Data.EnumValuePair{TKey}"/>
    public class SectionTypeMap : EnumToValueMap<SectionType>
    {
        #region Methods

        static SectionTypeMap()
        {
            // Runs only when SectionTypeMap itself is first used.
            Names = new SectionTypeMap();
        }

        #endregion
    }

    /// <summary>
    /// Načítá konstanty pro převod mezi enum a jejich jmény ve formulářích.
    /// </summary>
    /// <seealso cref="BraveRex.Data.EnumValuePair{TKey}"/>
    public class SectionDescriptionMap : EnumToValueMap<SectionType>
    {
        #region Methods

        /// <summary>
        /// Shares the base EnumToValueMap&lt;SectionType&gt; with SectionTypeMap, so both
        /// constructors set one Names. Whichever runs last wins.
        /// </summary>
        static SectionDescriptionMap()
        {
            Names = new SectionDescriptionMap();
        }

        #endregion
    }
}
