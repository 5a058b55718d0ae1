/*
 * Chooses heating or cooling operation. Heating is zero, the default value.
 */
namespace QuavaVio
{
    internal enum WorkMode
    {
        Heating,
        Cooling,
    }
}
