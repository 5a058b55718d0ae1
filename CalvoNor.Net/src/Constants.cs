namespace CalvoNor.Net
{
	static class Constants
	{
		/// <summary>Sekunden pro Stunde.</summary>
		public const double HourToSeconds = 3600;
	}
}
