/*
 * Immutable description of how one quantity type is displayed: id, unit text, decimal precision,
 * the converter from default units, and whether the unit follows the number without a space. The
 * constructor rejects an empty id or unit and a null converter, and it precomputes the number
 * format.
 */
using System;
namespace CalvoNor.Net {
	internal class PhysicalQuantityDescription {
		public IUnitConverter Converter {
			get;
			private set;
		}
		public string Unit {
			get;
			private set;
		}
		public string Id {
			get;
			private set;
		}
		public PhysicalQuantityType Type {
			get;
			private set;
		}
		public int Precision {
			get;
			private set;
		}
		public string Format {
			get;
			private set;
		}
		public bool NoSpaceBeforeUnit {
			get;
			private set;
		}
		public PhysicalQuantityDescription(string id, string unit,
				int precision, IUnitConverter converter,
				PhysicalQuantityType type, bool noSpaceBeforeUnit = false) {
			if (string.IsNullOrEmpty(id)) {
				throw new ArgumentNullException("id");
			}
			if (string.IsNullOrEmpty(unit)) {
				throw new ArgumentNullException("unit");
			}
			if (converter == null) {
				throw new ArgumentNullException("converter");
			}
			Id = id;
			Unit = unit;
			Precision = precision;
			Converter = converter;
			Type = type;
			Format = GetFormat(precision);
			NoSpaceBeforeUnit = noSpaceBeforeUnit;
		}
		public static string GetFormat(int precision) {
			// Examples: precision 0 gives "0", precision 2 gives "0.00".
			if (precision == 0) {
				return "0";
			}
			return "0.".PadRight(2 + precision, '0');
		}
	}
}
