/*
 * Names seven coefficient tables for Eurocode 2 concrete: three ULS situations (persistent or
 * transient, seismic, accidental), one SLS cracking table (quasi-permanent) and three SLS
 * deflection tables (characteristic, frequent, quasi-permanent).
 */
namespace BraveRex.Kombinator.Tables
{
    public enum CoefficientsTableType
    {
        ULSConcreteEurocode2PersistentOrTransient,
        ULSConcreteEurocode2SeismicLoading,
        ULSConcreteEurocode2Accidental,
        SLSCrackingConcreteEurocode2QuasiPermanent,
        SLSDeflectionConcreteEurocode2Characteristic,
        SLSDeflectionConcreteEurocode2Frequent,
        SLSDeflectionConcreteEurocode2QuasiPermanent
    }
}
