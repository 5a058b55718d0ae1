/*
 * A public contract whose typ parameter is a plain object, so each implementation decides which
 * types it accepts.
 */
namespace CalvoNor.Net
{
  public interface IRfzBerechnung
  {
    double BerechneAnströmGeschwindigkeit(object typ, double breiteOderAktiveBreite, double masseProSekunde, double dichte);
    /// <summary>
    /// Takes the mass flow and density of both AUL and ABL, plus the winter flag and environment
    /// mode.
    /// </summary>
    double BerechneRWZFaktor(object typ, double breiteOderAktiveBreite, double masseAUL, double dichteAUL, double masseABL, double dichteABL, bool istWinterfall, EnvironmentMode environmentMode);
  }
}
