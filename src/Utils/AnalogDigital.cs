/*
 * Turns a 16-bit A/D count of the thermistor divider into ohms:
 * R = reference * raw / (65535 - raw) + offset.
 */
namespace AddressableStrings.Utils
{
    public class AnalogDigital
    {
        private readonly SensorParameters _parameters;

        public AnalogDigital(SensorParameters parameters)
        {
            _parameters = parameters;
        }

        public double ToResistance(ushort raw)
        {
            return _parameters.Reference * raw / (65535.0 - raw) + _parameters.Offset;
        }
    }
}
