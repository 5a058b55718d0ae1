/*
 * An internal list of physical quantities numbered implicitly from Temperature at 0 to
 * Conductibility at 17, so the declaration order sets the values.
 */
namespace CalvoNor.Net
{
  internal enum PhysicalQuantityType
  {
    Temperature,
    AbsoluteHumidity,
    Enthalpy,
    AirVolume,
    StandardAirVolume,
    AirMass,
    Density,
    Power,
    PressureLoss,
    FaceVelocity,
    Condensate,
    HeightAboveSeaLevel,
    PressureDifference,
    AirPressure,
    WaterDemand,
    Weight,
    Length,
    Conductibility
  }
}
