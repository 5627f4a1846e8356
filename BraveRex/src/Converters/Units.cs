/*
 * Converts plain double values between a base unit and its SI-prefixed, squared, cubed, fourth-
 * and sixth-power forms, between fractions and percent or per mille, between degrees and radians,
 * and between inch, foot, pound and kip units and their SI counterparts. Each conversion is a
 * stateless expression-bodied method that multiplies or divides by a fixed factor, so they can be
 * called in any order and from any thread. Convert lets callers choose one of these methods at run
 * time by its name as a string. It invokes the method through reflection and reports failures as
 * double.NaN instead of throwing.
 */
using System;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

//+-----------------+-------------------------+-------------------------+-----------+
//| value name      | value                   | unit name and symbol    | SI-prefix |
//+-----------------+-------------------------+-------------------------+-----------+
//| [q]             | [r] [u]                 |                         |           |
//+---------+-------+---------+---------------+                         |           |
//| name    | symbol| factor  | scientific    |                         |           |
//+-------+---------+---------+---------------+-------------------------+-----------+
//| exto  | E       | *10^18  | *1000000000000000000                      | exa   | E |
//| peta  | P       | *10^15  | *1000000000000000                         | peta  | P |
//| tera  | T       | *10^12  | *1000000000000                            | tera  | T |
//| giga  | G       | *10^9   | *1000000000                               | giga  | G |
//| mega  | M       | *10^6   | *1000000                                  | mega  | M |
//| kilo  | k       | *10^3   | *1000                                     | kilo  | k |
//| hecto | h       | *10^2   | *100                                      | hecto | h |
//| deca  | da      | *10^1   | *10      = Dezimo         (nompl: Yamen) | deca  | da|
//|       |         | *10^0   | *1       = eins           (nompl: ain)   |       |   |
//| deci  | d       | *10^-1  | *0,1     = Dezi           (nompl: ax)    | deci  | d |
//| centi | c       | *10^-2  | *0,01    = Zenti          (nompl: bx)    | centi | c |
//| mill  | m       | *10^-3  | *0,001   = Mili           (nompl: cx)    | mill  | m |
//| micro | μ       | *10^-6  | *0,000001= Mikro          (nompl: dx)    | micro | μ |
//| nan   | n       | *10^-9  | *0,000000001                              | nan   | n |
//| pico  | p       | *10^-12 | *0,000000000001                           | pico  | p |
//| femto | f       | *10^-15 | *0,000000000000001                        | femto | f |
//| ato   | a       | *10^-18 | *0,000000000000000001                     | ato   | a |
//+-------+---------+---------+---------------+-------------------------+-----------+

namespace BraveRex.Converters
{
    /// <summary>
    /// Die Methode Convert dient zum Aufruf von Einheitenkonvertierungsmethoden
    /// </summary>
    public static class Units
    {
        /// <summary>
        /// Convert compares each non-empty converter name against this value and, on a match,
        /// returns double.NaN without looking up any method.
        /// </summary>
        private static readonly string reservedConverterName = "";

        #region let:
        /// <summary>
        /// The ValueTo methods take an amount in the base unit and divide by the prefix factor, so
        /// ValueToKilo(2500) gives 2.5. For deci to micro the factor is below one, which is why
        /// these multiply: ValueToMilli(0.75) gives 750.
        /// </summary>
        public static double ValueToKilo(double value) => value / 1000.0;
        public static double ValueToMega(double value) => value / 1000000.0;
        public static double ValueToGiga(double value) => value / 1000000000.0;
        public static double ValueToDeci(double value) => value * 10.0;
        public static double ValueToCenti(double value) => value * 100.0;
        public static double ValueToMilli(double value) => value * 1000.0;
        public static double ValueToMicro(double value) => value * 1000000.0;

        /// <summary>
        /// Area versions apply the square of the prefix factor, because a square kilo-unit is 1e3 ×
        /// 1e3 base square units: ValueToSquareKilo(3e6) gives 3 and ValueToSquareCenti(1.5) gives
        /// 15000.
        /// </summary>
        public static double ValueToSquareKilo(double value) => value * 1e-6;
        public static double ValueToSquareMega(double value) => value * 1e-12;
        public static double ValueToSquareGiga(double value) => value * 1e-18;
        public static double ValueToSquareDeci(double value) => value * 100.0;
        public static double ValueToSquareCenti(double value) => value * 10000.0;
        public static double ValueToSquareMilli(double value) => value * 1000000.0;
        public static double ValueToSquareMicro(double value) => value * 1e12;

        /// <summary>
        /// Volume versions use the cube of the prefix factor: one cubic deci-unit is 0.1^3 = 0.001
        /// base cubic units, so ValueToCubicDeci(0.002) gives 2.
        /// </summary>
        public static double ValueToCubicKilo(double value) => value * 1e-9;
        public static double ValueToCubicMega(double value) => value * 1e-18;
        public static double ValueToCubicGiga(double value) => value * 1e-27;
        public static double ValueToCubicDeci(double value) => value * 1000.0;
        public static double ValueToCubicCenti(double value) => value * 1000000.0;
        public static double ValueToCubicMilli(double value) => value * 1000000000.0;
        public static double ValueToCubicMicro(double value) => value * 1e18;

        /// <summary>
        /// Tetra methods scale by the fourth power of the prefix factor; for kilo that is (1e3)^4 =
        /// 1e12, so ValueToTetraKilo(5e12) gives 5.
        /// </summary>
        public static double ValueToTetraKilo(double value) => value * 1e-12;
        public static double ValueToTetraMega(double value) => value * 1e-24;
        public static double ValueToTetraGiga(double value) => value * 1e-36;
        public static double ValueToTetraDeci(double value) => value * 10000.0;
        public static double ValueToTetraCenti(double value) => value * 100000000.0;
        public static double ValueToTetraMilli(double value) => value * 1e12;
        public static double ValueToTetraMicro(double value) => value * 1e24;

        /// <summary>
        /// Hexa methods scale by the sixth power; for milli that is (1e3)^6 = 1e18, so
        /// ValueToHexaMilli(2) gives 2e18.
        /// </summary>
        public static double ValueToHexaKilo(double value) => value * 1e-18;
        public static double ValueToHexaMega(double value) => value * 1e-36;
        public static double ValueToHexaGiga(double value) => value * 1e-54;
        public static double ValueToHexaDeci(double value) => value * 1000000.0;
        public static double ValueToHexaCenti(double value) => value * 1e12;
        public static double ValueToHexaMilli(double value) => value * 1e18;
        public static double ValueToHexaMicro(double value) => value * 1e36;

        /// <summary>
        /// Each ToValue method undoes the matching ValueTo method by applying the same factor the
        /// other way, so KiloToValue(ValueToKilo(x)) returns x up to floating-point rounding, and
        /// KiloToValue(2.5) gives 2500.
        /// </summary>
        public static double KiloToValue(double value) => value * 1000.0;
        public static double MegaToValue(double value) => value * 1000000.0;
        public static double GigaToValue(double value) => value * 1000000000.0;
        public static double DeciToValue(double value) => value / 10.0;
        public static double CentiToValue(double value) => value / 100.0;
        public static double MilliToValue(double value) => value / 1000.0;
        public static double MicroToValue(double value) => value / 1000000.0;

        /// <summary>
        /// The same inverse rule holds here with the squared factor, e.g. SquareCentiToValue(15000)
        /// gives 1.5.
        /// </summary>
        public static double SquareKiloToValue(double value) => value * 1000000.0;
        public static double SquareMegaToValue(double value) => value * 1e12;
        public static double SquareGigaToValue(double value) => value * 1e18;
        public static double SquareDeciToValue(double value) => value / 100.0;
        public static double SquareCentiToValue(double value) => value / 10000.0;
        public static double SquareMilliToValue(double value) => value * 1e-6;
        public static double SquareMicroToValue(double value) => value * 1e-12;

        public static double CubicKiloToValue(double value) => value * 1000000000.0;
        public static double CubicMegaToValue(double value) => value * 1e18;
        public static double CubicGigaToValue(double value) => value * 1e27;
        public static double CubicDeciToValue(double value) => value / 1000.0;
        public static double CubicCentiToValue(double value) => value * 1e-6;
        public static double CubicMilliToValue(double value) => value * 1e-9;
        public static double CubicMicroToValue(double value) => value * 1e-18;

        public static double TetraKiloToValue(double value) => value * 1e12;
        public static double TetraMegaToValue(double value) => value * 1e24;
        public static double TetraGigaToValue(double value) => value * 1e36;
        public static double TetraDeciToValue(double value) => value / 10000.0;
        public static double TetraCentiToValue(double value) => value * 1e-8;
        public static double TetraMilliToValue(double value) => value * 1e-12;
        public static double TetraMicroToValue(double value) => value * 1e-24;

        /// <summary>
        /// Factors up to 1e54 mean inputs larger in magnitude than about 1.8e254 overflow to
        /// positive or negative infinity here, because double tops out near 1.8e308.
        /// </summary>
        public static double HexaKiloToValue(double value) => value * 1e18;
        public static double HexaMegaToValue(double value) => value * 1e36;
        public static double HexaGigaToValue(double value) => value * 1e54;
        public static double HexaDeciToValue(double value) => value * 1e-6;
        public static double HexaCentiToValue(double value) => value * 1e-12;
        public static double HexaMilliToValue(double value) => value * 1e-18;
        public static double HexaMicroToValue(double value) => value * 1e-36;

        /// <summary>
        /// The value is treated as a fraction of one: ValueToPercent(0.25) gives 25,
        /// ValueToPromil(0.025) gives 25, and the ToValue pair divides back.
        /// </summary>
        public static double ValueToPercent(double value) => value * 100.0;
        public static double ValueToPromil(double value) => value * 1000.0;
        public static double PercentToValue(double value) => value / 100.0;
        public static double PromilToValue(double value) => value / 1000.0;

        /// <summary>
        /// Uses π/180 per degree: DegreeToRadian(180) gives Math.PI and RadianToDegree(Math.PI / 2)
        /// gives 90.
        /// </summary>
        public static double DegreeToRadian(double value) => value * System.Math.PI / 180.0;
        public static double RadianToDegree(double value) => value * 180.0 / System.Math.PI;

        /// <summary>
        /// One kip is taken as 4448.2216150 newtons, so KipToNewton(2) gives about 8896.44;
        /// NewtonToKip divides by the same constant.
        /// </summary>
        public static double KipToNewton(double value) => value * 4448.2216150;
        public static double NewtonToKip(double value) => value / 4448.2216150;
        /// <summary>
        /// One kip per square inch is taken as 6894760 pascals, so an input of 1.5 gives 10342140.
        /// </summary>
        public static double KipOnSquareInchToPascal(double value) => value * 6894760.0;
        public static double PascalToKipOnSquareInch(double value) => value / 6894760.0;
        /// <summary>
        /// The factor is the kip force divided by the cubic-inch volume that CubicInchToCubicMeter
        /// uses, about 2.714e8, which keeps both directions consistent with those two constants.
        /// </summary>
        public static double KipOnCubicInchToNewtonOnCubicMeter(double value) => value * (4448.2216150 / 1.6387064e-5);
        public static double NewtonOnCubicMeterToKipOnCubicInch(double value) => value / (4448.2216150 / 1.6387064e-5);

        /// <summary>
        /// The area, volume, Tetra and Hexa factors are the square, cube, fourth and sixth power of
        /// 0.0254: 0.0254^2 = 0.00064516 and 0.00064516^2 = 4.162314256e-7.
        /// </summary>
        public static double InchToMeter(double value) => value * 0.0254;
        public static double SquareInchToSquareMeter(double value) => value * 0.00064516;
        public static double CubicInchToCubicMeter(double value) => value * 1.6387064e-5;
        public static double TetraInchToTetraMeter(double value) => value * 4.162314256e-7;
        public static double HexaInchToHexaMeter(double value) => value * 2.685358665401e-10;

        /// <summary>
        /// The inverse directions divide by exactly the same constants, so a round trip returns the
        /// input up to rounding; MeterToInch(1) gives about 39.37.
        /// </summary>
        public static double MeterToInch(double value) => value / 0.0254;
        public static double SquareMeterToSquareInch(double value) => value / 0.00064516;
        public static double CubicMeterToCubicInch(double value) => value / 1.6387064e-5;
        public static double TetraMeterToTetraInch(double value) => value / 4.162314256e-7;
        public static double HexaMeterToHexaInch(double value) => value / 2.685358665401e-10;

        /// <summary>
        /// The foot factors are powers of 0.3048: 0.3048^2 = 0.09290304 and 0.3048^3 =
        /// 0.028316846592.
        /// </summary>
        public static double FootToMeter(double value) => value * 0.3048;
        public static double SquareFootToSquareMeter(double value) => value * 0.09290304;
        public static double CubicFootToCubicMeter(double value) => value * 0.028316846592;
        public static double TetraFootToTetraMeter(double value) => value * 0.008630974841242;
        public static double HexaFootToHexaMeter(double value) => value * 0.0008018438009149;

        /// <summary>
        /// Divides by the same constants as the foot-to-meter methods; MeterToFoot(1) gives about
        /// 3.2808.
        /// </summary>
        public static double MeterToFoot(double value) => value / 0.3048;
        public static double SquareMeterToSquareFoot(double value) => value / 0.09290304;
        public static double CubicMeterToCubicFoot(double value) => value / 0.028316846592;
        public static double TetraMeterToTetraFoot(double value) => value / 0.008630974841242;
        public static double HexaMeterToHexaFoot(double value) => value / 0.0008018438009149;

        /// <summary>
        /// One pound is 0.45359237 kg, so PoundToKilogramm(10) gives 4.5359237, and
        /// KilogrammToPound divides by the same constant.
        /// </summary>
        public static double PoundToKilogramm(double value) => value * 0.45359237;
        public static double KilogrammToPound(double value) => value / 0.45359237;
        #endregion
        /// <summary>
        /// This method executes the selected conversion method in this class.
        /// </summary>
        /// <param name="converter"></param>
        /// <param name="value"></param>
        /// <returns>Returns the converted value. On failur double.NaN.</returns>
        public static double Convert(string converter, double value)
        {
            // Every branch below assigns returnedValue once, and the single return at the end
            // hands it back.
            double returnedValue;
            bool nameOfConverterIsInvalid = false;
            // A null or empty name skips any lookup, and the input comes back unchanged rather
            // than as NaN.
            if (!string.IsNullOrEmpty(converter))
            {
                nameOfConverterIsInvalid = converter == reservedConverterName;
                if (nameOfConverterIsInvalid)
                {
                    returnedValue = double.NaN;
                }
                else if (!double.IsNaN(value) && !double.IsInfinity(value))
                {
                    // Reached only for finite inputs. NaN and positive or negative infinity fall
                    // to the else branch and are returned as given, so such inputs never reach a
                    // conversion method.
                    try
                    {
                        // InvokeMember looks up a public static method of Units with exactly this
                        // name that accepts one double. The match is case-sensitive because no
                        // IgnoreCase flag is set. It calls the method without a target instance
                        // and unboxes the result, so Convert("InchToMeter", 10) returns 0.254.
                        returnedValue = (double)typeof(Units).InvokeMember(converter, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, null, new object[] { value });
                    }
                    catch (Exception ex)
                    {
                        ex = ex.GetBaseException();
                        // Any failure is swallowed and reported as NaN, so callers must test with
                        // double.IsNaN. Failures include an unknown name, a name whose parameters
                        // do not match a single double, and an exception thrown inside the
                        // conversion.
                        returnedValue = double.NaN;
                    }
                }
                else
                    returnedValue = value;
            }
            else
            {
                // Same pass-through as for non-finite values: with no name given, no conversion
                // takes place.
                returnedValue = value;
            }
            return returnedValue;
        }
    }
}
