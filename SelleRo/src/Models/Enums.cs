/*
 * Two enums with zero-based values, so P1 and SFP0 are 0.
 */
namespace SelleRo.Models
{
    public enum PmRefClass
    {
        P1, P2, P3, P4, P5, P6, P7
    }
    public enum SfpClass
    {
        SFP0, SFP1, SFP2, SFP3, SFP4, SFP5, SFP6, SFP7
    }
}
