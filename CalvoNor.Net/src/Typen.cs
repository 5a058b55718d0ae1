/*
 * Baureihe numbers CR, CV and CK as 1 to 3; an IGegenstromAufbau exposes a width and a type
 * filter.
 */
namespace CalvoNor.Net
{
    static class GegenstromTypen
    {
        public enum Baureihe { undef = 0, CR = 1, CV = 2, CK = 3 }
    }

    interface IGegenstromAufbau
    {
        double Breite { get; }
        GegenstromTypFilter TypFilter { get; }
    }
}
