using static CalvoNor.Net.AllgemeineTypen;

namespace CalvoNor.Net
{
	class GDEintrittMinMaxWerte : DefaultEintrittMinMaxWerte
	{
		public override double MaxTemperatur
		{
			get
			{
				// Evbeto users get a higher inlet temperature limit, 900 instead of 600.
				return AllgemeineParameter.IstEvbetoBenutzer() ? 900 : 600;
			}
		}
	}
}
