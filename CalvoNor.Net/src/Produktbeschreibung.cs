/*
 * Gives the minimum and maximum entry temperature and absolute humidity for one Fall and LuftTyp.
 */
namespace CalvoNor.Net
{
  interface IProduktEintrittMinMaxWerte
  {
    IEintrittMinMaxWerte HoleEintrittMinMaxWerte(Fall fall, LuftTyp typ);
  }

  interface IEintrittMinMaxWerte
  {
    double MinTemperatur { get; }
    double MaxTemperatur { get; }
    double MinAbsoluteFeuchte { get; }
    double MaxAbsoluteFeuchte { get; }
  }
}
