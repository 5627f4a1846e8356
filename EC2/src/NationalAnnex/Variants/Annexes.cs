using NationalAnnexVariants;
using EC2.NationalAnnex.Countries;

namespace EC2.NationalAnnex.Variants
{
    /// <summary>France.</summary>
    internal class Annex01 : FrenchNationalAnnex
    {
    }

    /// <summary>Recommended values.</summary>
    internal class Annex03 : RecommendedNationalAnnexA
    {
    }

    /// <summary>The Netherlands: the minimum shear strength depends on the effective depth.</summary>
    internal class Annex04 : DepthDependentShearNationalAnnex
    {
    }

    /// <summary>Belgium.</summary>
    internal class Annex05 : RecommendedNationalAnnexB
    {
    }

    /// <summary>United Kingdom.</summary>
    internal class Annex06 : UK
    {
    }

    /// <summary>Italy.</summary>
    internal class Annex07 : RecommendedNationalAnnexC
    {
    }

    /// <summary>Spain.</summary>
    internal class Annex08 : NationalAnnex
    {
    }

    /// <summary>Portugal.</summary>
    internal class Annex09 : NationalAnnex
    {
    }

    /// <summary>China.</summary>
    internal class Annex10 : NationalAnnex
    {
    }

    /// <summary>Denmark.</summary>
    internal class Annex11 : NationalAnnex
    {
    }

    /// <summary>Norway.</summary>
    internal class Annex12 : NationalAnnex
    {
    }
}
