using System;
using System.Globalization;
using System.Threading;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// Unit systems as the settings dialog and the main window use them: the global manager built
	/// from the preferences, switched between SI and IP.
	/// </summary>
	public class UnitTests
	{
		static UnitSystemManager HoleManager(string unitSystemId)
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			if (AllgemeineParameter.Einstellungen == null)
			{
				AllgemeineParameter.Einstellungen = new Preferences();
			}
			var manager = new GlobalUnitSystemManager(unitSystemId);
			manager.UnitSystem = manager[unitSystemId];
			return manager;
		}

		// Values in the default (SI) unit; the SI text follows the preferences' defaults (kg/h for air mass).
		// One row per converter path: default unit and Fahrenheit; preference unit (kg/h) and factor.
		[Theory]
		[InlineData("Temperature", 21.5, "21.5°C", "70.7°F")]
		[InlineData("AirMass", 1.5, "5400\u00A0kg/h", "198\u00A0lb/min")]
		public void QuantitiesConvertAndShowInSiAndIp(string quantity, double value, string siText, string ipText)
		{
			var type = (PhysicalQuantityType)Enum.Parse(typeof(PhysicalQuantityType), quantity);
			var si = HoleManager("SI");
			var ip = HoleManager("IP");

			Assert.Equal(siText, si.ConvertToDisplayText(type, value, true));
			Assert.Equal(ipText, ip.ConvertToDisplayText(type, value, true));
			// What the input boxes do with an IP entry: back to the default unit.
			Assert.Equal(value, ip.ConvertToDefault(type, ip.ConvertFromDefault(type, value)), 9);
		}

		[Fact]
		public void IpEnthalpyIsComputedFromTemperatureAndHumidityOfTheConverterParameters()
		{
			var si = HoleManager("SI");
			var ip = HoleManager("IP");
			var parameter = new EnthalpieConverterParameters(20, 7.26);

			Assert.Equal("38.5\u00A0kJ/kg", si.ConvertToDisplayText(PhysicalQuantityType.Enthalpy, 38.52, true, 0, parameter));
			// The value itself is not used in IP: the enthalpy is recomputed from 20 °C and 7.26 g/kg.
			Assert.Equal("24.34\u00A0BTU/lb", ip.ConvertToDisplayText(PhysicalQuantityType.Enthalpy, 0, true, 0, parameter));
			Assert.Throws<NotSupportedException>(() => ip.ConvertToDefault(PhysicalQuantityType.Enthalpy, 24.34));
		}

		[Fact]
		public void ErrorTextParametersFollowTheUnitSystem()
		{
			// As the plate calculation reports a too high differential pressure.
			var ex = new WinpolyException(WinpolyExceptionType.DifferenzdruckZuGross, "Fehlermeldungen.DifferenzdruckZuGross", false,
				new[] { new PhysicalQuantityParameter(PhysicalQuantityType.PressureDifference, 2500, true) });
			string text = TextService.Get("Fehlermeldungen.DifferenzdruckZuGross");
			Assert.Contains("{0}", text);

			Assert.Equal(string.Format(text, "2500\u00A0Pa"), ex.GetSpecificMessage(HoleManager("SI")));
			Assert.Equal(string.Format(text, "10.037\u00A0in WC"), ex.GetSpecificMessage(HoleManager("IP")));
			Assert.Equal("392.0", new PhysicalQuantityParameter(PhysicalQuantityType.Temperature, 200, false).GetText(HoleManager("IP")));
		}
	}
}
