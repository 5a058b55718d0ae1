/*
 * Computes an enthalpy from the temperature and humidity in EnthalpieConverterParameters through
 * HX, with the temperature shifted by a fixed offset, then scales it by a constant factor;
 * converting back always throws.
 */
namespace CalvoNor.Net
{
    internal class BtuLbConverter : IUnitConverter
    {
        public double ConvertFromDefault(double value, object parameters = null)
        {
            var btuLb = 0.4299226139295;
            // parameters must be an EnthalpieConverterParameters: any other type makes this cast
            // throw InvalidCastException, and null makes the property reads below throw.
            var convertParameters = (EnthalpieConverterParameters)parameters;

            const double temperaturAufschlag = 17.77777777777778;

            var hx = new HX(0d);

            var enthalpie = hx.EnthalpieAusTempUndFeuchte(convertParameters.Temperatur + temperaturAufschlag, convertParameters.Feuchte);

            return enthalpie * btuLb;
        }

        public double ConvertToDefault(double value)
        {
            throw new System.NotSupportedException();
        }
    }

    public class EnthalpieConverterParameters
    {
        public double Temperatur { get; }
        public double Feuchte { get; }

        public EnthalpieConverterParameters(double t, double feuchte)
        {
            Temperatur = t;
            Feuchte = feuchte;
        }
    }
}
