/*
 * Turns a thermistor resistance into a temperature with the Steinhart-Hart equation:
 * 1 / T = A + B ln R + C (ln R)^3, T in kelvin.
 */
using System;

namespace AddressableStrings.Utils
{
    public class SteinhartHart
    {
        private readonly double _a;
        private readonly double _b;
        private readonly double _c;

        public SteinhartHart(double a, double b, double c)
        {
            _a = a;
            _b = b;
            _c = c;
        }

        public double Celcius(double ohms)
        {
            double lnR = Math.Log(ohms);
            return 1 / (_a + _b * lnR + _c * lnR * lnR * lnR) - 273.15;
        }
    }
}
