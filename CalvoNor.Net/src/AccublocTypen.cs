/*
 * Two enums nested in a static class; their implicit values 0 and 1 match StorageMaterialType and
 * VentilatorsLayoutType.
 */
namespace CalvoNor.Net
{
    static class AccublocTypen
    {
        public enum SpeicherMaterial { Aluminium, AluminiumSorption }
        public enum VentilatorenAnordnung { SaugseitigSaugseitig, SaugseitigDruckseitig }
    }
}
