/*
 * Combines SectionType values into the set of section shapes each calculation group accepts, and
 * holds one shared instance of an enum-keyed value map.
 */
namespace EC2.Data
{
    public class SectionTypeMaskForCalcGroup
    {
        public const SectionType Column = SectionType.Rectangular | SectionType.Circular | SectionType.Polygonal;

        public const SectionType Beam = SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape;

        /// <summary>
        /// Every shape that Column or Beam accepts, but not UserDefined, which only Expertise
        /// accepts.
        /// </summary>
        public const SectionType Section = SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape | SectionType.Circular | SectionType.Polygonal;

        /// <summary>
        /// This is the same set as Beam.
        /// </summary>
        public const SectionType MultispanBeam = SectionType.Rectangular | SectionType.LShape | SectionType.TShape | SectionType.HShape;

        public const SectionType Expertise = SectionType.UserDefined;
    }

    public class SectionDescriptionMap : BraveRex.Data.EnumToValueMap<SectionType>
    {
        public static SectionDescriptionMap Names = new SectionDescriptionMap();
    }
}
