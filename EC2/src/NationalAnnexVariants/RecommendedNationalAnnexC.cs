/*
 * Adds no overrides, so every calculation uses the inherited NationalAnnex behaviour.
 */
using NationalAnnexVariants;
using System.Xml.Serialization;
using EC2.NationalAnnex;

namespace NationalAnnexVariants
{
    internal class RecommendedNationalAnnexC : NationalAnnex
	{
	}
}
