/*
 * Describes a thermistor read through a resistor divider: the three Steinhart-Hart coefficients,
 * an offset in ohms added to each converted resistance, and the reference resistance in ohms of
 * the divider. The parameterless form is the 3 kOhm thermistor of Constants.COEF_A/B/C.
 */
using TransportReadWrite;

namespace AddressableStrings.Utils
{
    public class SensorParameters
    {
        public SensorParameters()
            : this(Constants.COEF_A, Constants.COEF_B, Constants.COEF_C, 0, 3000)
        {
        }

        public SensorParameters(double a, double b, double c, double offset, double reference)
        {
            SteinhartCoefficents = new SteinhartHart(a, b, c);
            Offset = offset;
            Reference = reference;
        }

        public SteinhartHart SteinhartCoefficents { get; private set; }

        public double Offset { get; private set; }

        public double Reference { get; private set; }
    }
}
