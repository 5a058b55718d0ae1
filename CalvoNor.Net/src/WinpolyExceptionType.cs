/*
 * Public error codes numbered implicitly from noError at 0, except BerechnungGescheitert, which is
 * pinned to 51. AnströmVzuKlein therefore lands at 49, 50 has no member, and the members after 51
 * run on to NichMöglichInAHRIVersion at 67.
 */
namespace CalvoNor.Net
{
  public enum WinpolyExceptionType
  {
    noError,

    undef,

    SättigungsdruckUngültig,

    WertZuKlein,

    WertZuGross,

    TemperaturZuGross,

    RelFeuchteUngültig,

    AbsFeuchteUngültig,

    AbsFeuchteZuGross,

    BaureiheNichtDefiniert,

    BerechnungsmethodeNichtDefiniert,

    BlockmaterialNichtDefiniert,

    BlockmaterialUngültig,

    GehäusematerialUngültig,

    TemperaturEintrittFortluftZuGross,

    TemperaturEintrittAussenluftZuGross,

    TemperaturenUngültig,

    BreiteNichtDefiniert,

    HöheNichtDefiniert,

    VolumenstromFortluftNichtDefiniert,

    VolumenstromAussenluftNichtDefiniert,

    MassenstromNichtDefiniert,

    MassenstromFortluftNichtDefiniert,

    MassenstromAussenluftNichtDefiniert,

    FeuchtigkeitNichtDefiniert,

    FeuchtigkeitFortluftNichtDefiniert,

    FeuchtigkeitAussenluftNichtDefiniert,

    RLFFortluftUngültig,

    RLFAussenluftUngültig,

    BreiteUngültig,

    MaximalerDruckverlustNichtDefiniert,

    VorgabeWirkungsgradUngültig,

    BypassbreiteZuKlein,

    EinlesenMisslungen,

    SchreibenMisslungen,

    keineLösung,

    UmgebungsdruckUngültig,

    DruckverlustZuGross,

    BypassZuBreit,

    AnströmgeschwindikeitZuGross,

    DiagonaleZuGross,

    KantenlängeUngültig,

    KeinEvbetoStandard,

    EvbetotypUngültig,

    PlattenabstandUngültig,

    NurStandardtypen,

    KeineGerätetypen,

    WährungUndef,

    BaureiheUndef,

    AnströmVzuKlein,

    /// <summary>
    /// Inserting a member above this point renumbers each later member up to AnströmVzuKlein. Two
    /// insertions would push AnströmVzuKlein onto 51, the value of BerechnungGescheitert.
    /// </summary>
    BerechnungGescheitert = 51,

    UngültigeSpeicherlänge,

    EintrittAbuluftUngültig,

    EintrittAussenluftUngültig,

    DichtstoffUngültig,

    ZusätzlichGedichtetUngültig,

    BypassNichtMöglich,

    HöheUngültig,

    UmluftklappeNichtMöglich,

    LuftmengenverhältnisNichtMöglich,

    PlattenanordnungUngültig,

    InSerieUngültig,

    GehäusetypUngültig,

    DifferenzdruckZuGross,

    LochbildNichtMöglich,

    DruckverlustZuKlein,

    /// <summary>
    /// Appending after this member leaves all existing numbers unchanged; the next member would get
    /// 68.
    /// </summary>
    NichMöglichInAHRIVersion
  }
}
