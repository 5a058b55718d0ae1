/*
 * Two enums; a default value is Dlight for PunkerGroup and Any for ImpellerMaterial.
 */
namespace SelleRo.DB
{
    public enum PunkerGroup {Dlight, Dprime}
    public enum ImpellerMaterial {Any, Composite, Metal}
}
