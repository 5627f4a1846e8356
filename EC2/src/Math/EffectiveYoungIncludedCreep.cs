/*
 * Computes an effective modulus including creep: Ecm divided by one plus a creep coefficient that
 * Calculator derives from the element's shape, concrete, Ac, relative humidity and loading ages.
 */
using System;
using BraveRex.Data;
using EC2.Data;

namespace EC2.Math
{
    public class EffectiveYoungIncludedCreep
    {
        public double EffectiveYoung(ProjectData data,double Ac, double Ecm)
        {
            double age = data.Element.AgeConcreteFirstLoading;
            double termsOfLoading = data.Element.AgeOfConcrete;
            double humidity = PercentageConvertToNumber(data.Element.HumidityInPercentage);
            var shape = data.Element.ShapeData;
            var type = data.Element.Type;
            double fik;

            // Other section types replace the caller's Ac with the value Calculator outputs.
            if (type != SectionType.UserDefined)
            {
                Calculator.ConditionForDeflectionIsSatisfied(data, out fik, out Ac);
            }
            double creepCoefficient = Calculator.CalcCreepCoefficient(
                shape, data.Element.ConcreteMaterial.SelectedClone, Ac, humidity, termsOfLoading, age);
            // Example: Ecm 33000 with creep coefficient 2.0 gives 11000.
            double Eceff = Ecm / (1 + creepCoefficient);
            return Eceff;
        }
        public double PercentageConvertToNumber(double valueInPercentage)
        {
            // 80 becomes 0.8.
            double numberValue = valueInPercentage / 100;
            return numberValue;
        }
    }
}
