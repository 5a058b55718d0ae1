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
		[Theory]
		[InlineData("Temperature", 21.5, "21.5°C", "70.7°F")]
		[InlineData("AbsoluteHumidity", 8, "8.00\u00A0g/kg", "56.0\u00A0gr/lb")]
		[InlineData("AirVolume", 3600, "3600\u00A0m³/h", "2119\u00A0cfm")]
		[InlineData("StandardAirVolume", 1000, "1000\u00A0m³/h", "589\u00A0scfm")]
		[InlineData("AirMass", 1.5, "5400\u00A0kg/h", "198\u00A0lb/min")]
		[InlineData("Density", 1.2, "1.20\u00A0kg/m³", "0.0749\u00A0lb/ft3")]
		[InlineData("Power", 10, "10.0\u00A0kW", "34144\u00A0BTU/h")]
		[InlineData("PressureLoss", 250, "250\u00A0Pa", "1.00\u00A0in WC")]
		[InlineData("FaceVelocity", 2.5, "2.50\u00A0m/s", "492\u00A0ft/min")]
		[InlineData("Condensate", 10, "10.0\u00A0l/h", "2.6\u00A0USgal/h")]
		[InlineData("HeightAboveSeaLevel", 500, "500\u00A0m", "1640\u00A0ft")]
		[InlineData("PressureDifference", 250, "250\u00A0Pa", "1.004\u00A0in WC")]
		[InlineData("AirPressure", 1013.25, "1013.25\u00A0hPa", "14.70\u00A0psi")]
		[InlineData("WaterDemand", 100, "100.0\u00A0kg/h", "220\u00A0lb/h")]
		[InlineData("Weight", 100, "100\u00A0kg", "220\u00A0lb")]
		[InlineData("Length", 254, "254\u00A0mm", "10.00\u00A0in")]
		[InlineData("Conductibility", 0.5, "0.5\u00A0W/mK", "0.5\u00A0W/mK")]
		public void EachQuantityConvertsAndShowsInSiAndIp(string quantity, double value, string siText, string ipText)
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
