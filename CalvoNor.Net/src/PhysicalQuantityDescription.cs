/*
 * Immutable description of one unit for a quantity type: id, unit text, display precision,
 * converter and a numeric format string derived from the precision. The constructor rejects an
 * empty id or unit and a null converter.
 */
using System;

namespace CalvoNor.Net
{
    internal class PhysicalQuantityDescription
    {
        public IUnitConverter Converter { get; private set; }
        public string Unit { get; private set; }
        public string Id { get; private set; }
        public PhysicalQuantityType Type { get; private set; }

        public int Precision { get; private set; }

        public string Format { get; private set; }

        public bool NoSpaceBeforeUnit { get; private set; }

        public PhysicalQuantityDescription(string id, string unit, int precision, IUnitConverter converter, PhysicalQuantityType type, bool noSpaceBeforeUnit = false)
        {
            // Empty strings are rejected too, though still reported as ArgumentNullException.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            if (string.IsNullOrEmpty(unit))
            {
                throw new ArgumentNullException("unit");
            }
            if (converter == null)
            {
                throw new ArgumentNullException("converter");
            }
            this.Id = id;
            this.Unit = unit;
            this.Precision = precision;
            this.Converter = converter;
            this.Type = type;
            this.Format = GetFormat(precision);
            this.NoSpaceBeforeUnit = noSpaceBeforeUnit;
        }

        public static string GetFormat(int precision)
        {
            if (precision == 0)
            {
                return "0";
            }

            // PadRight counts the "0." prefix, so width 2 + precision leaves exactly precision
            // zeros: precision 2 gives "0.00". Precision -1 or -2 gives "0.", since PadRight never
            // shortens, and below -2 PadRight throws.
            return "0.".PadRight(2 + precision, '0');
        }
    }
}
