/*
 * Two function contracts: one maps x to y, the other maps two inputs to y.
 */
namespace CalvoNor.Net
{
  interface IFunktion
  {
    double BerechneY(double x);
  }

  interface IFunktion2
  {
    double BerechneY(double x1, double x2);
  }
}
