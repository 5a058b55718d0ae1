/*
 * A two-member enum; RelativeHumidity has value 0, so it is the default value.
 */
using System.Diagnostics.CodeAnalysis;

namespace CalvoNor.Net
{
  enum AlternativeHumidityInputType
  {
    RelativeHumidity,
    WetBulbTemperature
  }
}
