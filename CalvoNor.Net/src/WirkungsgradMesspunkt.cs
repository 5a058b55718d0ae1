namespace CalvoNor.Net
{
	/// <summary>
	/// Gemessener trockener Wirkungsgrad (Rückwärmezahl der Außenluft) eines Gegenstromtyps bei
	/// den Massenströmen (kg/s) und Dichten (kg/m³) beider Luftseiten.
	/// </summary>
	internal class WirkungsgradMesspunkt
	{
		public WirkungsgradMesspunkt(double masseAussenluft, double dichteAussenluft, double masseAbluft, double dichteAbluft, double wirkungsgradAussenluft)
		{
			MasseAussenluft = masseAussenluft;
			DichteAussenluft = dichteAussenluft;
			MasseAbluft = masseAbluft;
			DichteAbluft = dichteAbluft;
			WirkungsgradAussenluft = wirkungsgradAussenluft;
		}

		public double MasseAussenluft { get; private set; }

		public double DichteAussenluft { get; private set; }

		public double MasseAbluft { get; private set; }

		public double DichteAbluft { get; private set; }

		public double WirkungsgradAussenluft { get; private set; }
	}
}
