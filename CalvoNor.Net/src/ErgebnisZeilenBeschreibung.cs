using System.Collections.Generic;
using CalvoNor.Net._UI._Main;

namespace CalvoNor.Net
{
    /// <summary>
    /// Beschreibt eine den Typ einer Ergebniszeile <see cref="ErgebnisZeilenTyp"/> sowie die verwendbaren Fallarten <see cref="Fall"/>
    /// </summary>
    class ErgebnisZeilenBeschreibung
    {
        /// <summary>
        /// Die Ergebniszeile welche beschrieben wird.
        /// </summary>
        public ErgebnisZeile ErgebnisZeile { get; private set; }
        /// <summary>
        /// Die Beschreibung/Type der Ergebniszeile.
        /// </summary>
        public ErgebnisZeilenTyp ErgebnisZeilenTyp { get; private set; }
        /// <summary>
        /// Gibt an welche LuftTypen unterstützt werden.
        /// </summary>
        public LuftTyp UnterstützteLuftTypen { get; private set; }
        /// <summary>
        /// Gibt an welche Fälle unterstützt werden.
        /// </summary>
        public Fall UnterstützteFälle { get; private set; }

        public List<ErgebniszeilenAusgabeInfo> AusgabeInfos { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ErgebnisZeilenBeschreibung( ErgebnisZeile ergebnisZeile, Fall unterstützteFälle = Fall.Beide )
        {
            // The type, the air types and the output infos are derived once here from the row.
            // They do not follow later changes.
            ErgebnisZeile = ergebnisZeile;
            ErgebnisZeilenTyp = UIUtilities.HoleErgebnisZeilenTyp( ergebnisZeile );
            UnterstützteLuftTypen = UIUtilities.HoleErgebnisZeilenLuftTyp( ergebnisZeile );
            UnterstützteFälle = unterstützteFälle;
            AusgabeInfos = UIUtilities.HoleErgebnisZeilenAusgabeInfo( ergebnisZeile );
        }


        #region helper

        /// <summary>
        /// Fall.Beide accepts any requested case. Any other value accepts only that exact case.
        /// </summary>
        internal bool IstFallUnterstützt( Fall fall )
        {
            return (UnterstützteFälle == Fall.Beide) || (UnterstützteFälle == fall);
        }

        #endregion

        /// <summary>
        /// Same rule as for cases: LuftTyp.Beide accepts both air types, otherwise only an exact
        /// match.
        /// </summary>
        internal bool IstLuftTypUnterstützt( LuftTyp luftTyp )
        {
            return UnterstützteLuftTypen == LuftTyp.Beide || UnterstützteLuftTypen == luftTyp;
        }
    }



}
