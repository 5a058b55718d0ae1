/*
 * Maps a Fall to an object that gives its label and the labels of two air streams.
 */
namespace CalvoNor.Net
{
  interface IFallDarstellungen
  {
    IFallDarstellung HoleFallDarstellung(Fall fall);
  }

  interface IFallDarstellung
  {
    string Bezeichnung { get; }
    string Luftstrom1Bezeichnung { get; }
    string Luftstrom2Bezeichnung { get; }
  }
}
