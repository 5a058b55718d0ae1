/*
 * Builds the printed result sheet for one calculated plate exchanger by filling the hooks of the
 * TauscherDrucker base class. The constructor picks one exchanger case that has a solution and
 * keeps it and its Lösung in m_Tauscher and m_Lösung. Every override reads that shared pair. It
 * supplies the general data, the certification flags, the fixed notes, the dimensions column, the
 * picture, the construction and bypass properties, and the delivery parts. The overrides read
 * m_Tauscher without null checks, so they rely on at least one case having had a solution when the
 * printer was built.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using WinPolyLib.AGTextUtilities;
using WinPolyLib.ProjektSystem;
using WinPolyLib.Services;
using WinPolyLib.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using rekplus.Framework.Utilities;
using WinPolyLib.frmAnfrage;
using WinPolyLib.UnitSystem;
using WinPolyLib.UnitSystem.Managers;

namespace CalvoNor.Net
{
    /// <summary>
    /// Printer for plate exchangers; the base class decides when each hook is called and where on
    /// the page its text lands.
    /// </summary>
    internal sealed class PlattentauscherDrucker : TauscherDrucker
    {
        /// <summary>
        /// The chosen exchanger case; it stays null if neither case passed to the constructor has a
        /// solution.
        /// </summary>
        readonly HE m_Tauscher;
        /// <summary>
        /// Solution of the chosen case; some dimensions and the bypass-without-sheet flag are read
        /// from here rather than from the exchanger.
        /// </summary>
        readonly Lösung m_Lösung;
        private readonly string m_ProduktName;
        /// <summary>
        /// Profile dimension texts, printed on one line joined by "; "; a null or empty list prints
        /// no profile section.
        /// </summary>
        private readonly List<string> m_NebenMasse;

        public PlattentauscherDrucker(
            IProdukt produkt,
            HE fall1Tauscher,
            HE fall2Tauscher,
            List<string> nebenMasse,
            TauscherParameter fall1Parameter,
            TauscherParameter fall2Parameter,
            ProjektDaten projektDaten,
            AustrittsAngabeTyp austrittsAngabeTyp,
            List<Meldung> meldungen,
            IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
            string datenbankKennung,
            string produktName,
            IFallDarstellungen fallDarstellungen,
            UnitSystemManager unitSystemManager)
            : base(
                  produkt, 
                  projektDaten, 
                  fall1Parameter, 
                  fall2Parameter, 
                  austrittsAngabeTyp, 
                  meldungen, 
                  unterstützteErgebnisZeilen, 
                  datenbankKennung, 
                  unitSystemManager, 
                  fallDarstellungen)
        {
            // These two values are stored before the case is chosen and do not depend on which
            // case wins.
            m_NebenMasse = nebenMasse;
            m_ProduktName = produktName;

            // Case 1 wins whenever it has a solution, whether or not case 2 has one too; case 2 is
            // used only when case 1 is null or unsolved.
            if (fall1Tauscher != null && fall2Tauscher != null && fall1Tauscher.HatLösung && fall2Tauscher.HatLösung)
            {
                m_Tauscher = fall1Tauscher;
                m_Lösung = m_Tauscher.Lösung;
            }
            else if (fall1Tauscher != null && fall1Tauscher.HatLösung)
            {
                m_Tauscher = fall1Tauscher;
                m_Lösung = m_Tauscher.Lösung;
            }
            else if (fall2Tauscher != null && fall2Tauscher.HatLösung)
            {
                m_Tauscher = fall2Tauscher;
                m_Lösung = m_Tauscher.Lösung;
            }
        }

        /// <summary>
        /// Delivery time is taken from the chosen exchanger through its IProduktDatenObjekt
        /// interface.
        /// </summary>
        protected override LieferzeitInWochen StandardLieferzeit { get { return ((IProduktDatenObjekt)m_Tauscher).StandardLieferzeitInWochen; } }

        override protected bool HoleIstEuroventZertifiziert()
        {
            // Not Eurovent certified when the global ANmit10Spezial switch is on and the exchanger
            // is subtype SK, exhaust spacing type 10 and series AN; Softcool products are never
            // certified either.
            if (PlattentauscherBerechnungen.ANmit10Spezial && m_Tauscher.UnterTyp == PlattentauscherTypen.Unatyp.SK && m_Tauscher.AbluftAbstandTyp == 10 && m_Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return false;
            }
            if (m_Tauscher.IstSoftcoolProdukt)
            {
                return false;
            }
            return true;
        }
        
        override protected bool HoleIstTüvZertifiziert()
        {
            // The TÜV check drops the same SK, spacing type 10 and AN combination, but regardless
            // of the ANmit10Spezial switch. It also excludes Softcool products and any plastic
            // block material.
            if (m_Tauscher.UnterTyp == PlattentauscherTypen.Unatyp.SK && m_Tauscher.AbluftAbstandTyp == 10 && m_Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return false;
            }
            if (m_Tauscher.IstSoftcoolProdukt)
            {
                return false;
            }
            if (PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial))
            {
                return false;
            }
            return true;
        }

        protected override void HoleAllgemeineDaten(
            out string produkt,
            out string typ,
            out string preisMitWährung,
            out string totalPreis)
        {
            // When two exchangers run in opposite direction, the product title gets the "connected
            // in series" suffix after the product name.
            if (m_Tauscher.ZweiTauscherImGegensinn)
            {
                produkt = m_ProduktName + " " + TextService.Get("Allgemein.Ausdruck.InSerieGeschaltetImTitel");
            }
            else
            {
                produkt = m_ProduktName;
            }
            typ = PlattentauscherUtilities.HoleAnzeigeTyp(m_Tauscher);
            // Price and total price come as ready-made texts; the "price on request" text is
            // handed over for the case where no price can be shown.
            PlattentauscherUtilities.HolePreis(
                m_Tauscher,
                m_Lösung,
                false,
                TextService.Get("Allgemein.Ausdruck.PreisAnfragen"),
                out preisMitWährung,
                out totalPreis);
        }

        override protected string HoleFixeHinweise()
        {
            // The fixed notes always begin with the maximum differential pressure text. For a
            // Softcool product wider than 3000 (e.g. 3200), a line about several cooling units
            // being needed is appended.
            var result = PlattentauscherUtilities.HoleMaximalenDifferenzDruckFürAusdruck(UnitSystemManager, m_Tauscher);
            if (m_Tauscher.IstSoftcoolProdukt)
            {
                if (m_Tauscher.Width > 3000)
                {
                    result += Environment.NewLine + TextService.Get("Plattentauscher.Ausdruck.MehrereKühleinheitenNotwendig");
                }
            }
            return result;
        }

        override protected void SchreibeAbmessungen()
        {
            // Abmessungen
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));
            // Main lengths are converted to the current unit system with 0 decimals; only the two
            // plate spacings below use 1 decimal.
            SchreibeSpalte1(TextService.Get("frmMain.lblLänge.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleA1(m_Tauscher, m_Lösung), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblHöheA2.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleA2(m_Tauscher, m_Lösung), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblBreiteB.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBreite(m_Tauscher, m_Lösung), 0), true);
            // Diagonal and built length are printed only for the built-in housing type.
            if (m_Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblDiagonale.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleDiagonale(m_Tauscher, m_Lösung), 0), true);
                SchreibeSpalte1(TextService.Get("frmMain.lblBaulänge.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBaulänge(m_Tauscher, m_Lösung), 0), true);
            }
            SchreibeSpalte1(TextService.Get("Plattentauscher.Ausdruck.PlattenabstandS1"), ConvertLengthToDisplayText(PlattentauscherUtilities.HolePlattenAbstandS1(m_Tauscher, m_Lösung), 1), true);
            SchreibeSpalte1(TextService.Get("Plattentauscher.Ausdruck.PlattenabstandS2"), ConvertLengthToDisplayText(PlattentauscherUtilities.HolePlattenAbstandS2(m_Tauscher, m_Lösung), 1), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblFlanschbreite.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleFlanschBreite(m_Tauscher, m_Lösung), 0), true);
            if (m_Tauscher.MitBypass)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblBypassMass.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBypass(m_Tauscher, m_Lösung), 0), true);
            }
            SchreibeSpalte1(TextService.Get("frmMain.lblAktiveBreite.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleAktiveBreite(m_Tauscher, m_Lösung), 0), true);
            // Exchanger width is shown only when there is a bypass and the solution marks it as a
            // bypass without sheet.
            if (m_Tauscher.MitBypass && m_Lösung.BypassOhneBlech)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblTauscherbreite.Text"), ConvertLengthToDisplayText(PlattentauscherUtilities.HoleTauscherBreite(m_Tauscher, m_Lösung), 0), true);
            }
            SchreibeZeile(0.5f);
            // Weight falls back to "---" when it cannot be given.
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"), PlattentauscherUtilities.HoleGewicht(UnitSystemManager, m_Tauscher, m_Lösung, false, "---"), true);
            
            // The header carries the length unit of the active unit system, so the profile values
            // are expected in that unit.
            if (m_NebenMasse != null && m_NebenMasse.Count > 0)
            {
                SchreibeZeile(0.5f);
                SchreibeZeile(Beschriftungsspalte1, TextTyp.Standard, TextService.Get("Plattentauscher.Ausdruck.Profilmasse") + " [" + UnitSystemManager.GetUnit(PhysicalQuantityType.Length) + "]");
                StringBuilder buffer = null;
                // Separator goes before every item but the first, e.g. ["120", "45"] gives "120;
                // 45".
                foreach (var s in m_NebenMasse)
                {
                    if (buffer == null)
                    {
                        buffer = new StringBuilder();
                    }
                    else
                    {
                        buffer.Append("; ");
                    }
                    buffer.Append(s);
                }

                // buffer is non-null here because the list had at least one item.
                SchreibeZeile(Beschriftungsspalte1, TextTyp.Standard, buffer.ToString());
            }

            SchreibeZeile(0.5f);
        }

        protected override Image HoleBild()
        {
            var bild = PlattentauscherUtilities.HoleTauscherBild(m_Tauscher);
            return bild;
        }

        override protected void SchreibeEigenschaften()
        {
            // The properties column starts a text gap to the right of the page's middle line and
            // is bounded by the right margin.
            var mittelX = HoleMittelLinieX() + HoleAbstandVonText();
            var rechterRand = HoleRechtenRand();

            // Aufbau
            SchreibeZeile(mittelX, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Aufbau"));
            SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.MaterialPlatten"), PlattentauscherUtilities.HoleBlockMaterial(m_Tauscher), true, 33f, rechterRand);
            SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.MaterialRahmen"), PlattentauscherUtilities.HoleGehäuseMaterial(m_Tauscher), true, 33f, rechterRand);
            SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.Anordnung"), PlattentauscherUtilities.HoleAnordnung(m_Tauscher), true, 33f, rechterRand);
            SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.Plattenanordnung"), PlattentauscherUtilities.HolePlattenanordnung(m_Tauscher), true, 33f, rechterRand);
            if (m_Tauscher.IstSoftcoolProdukt)
            {
                SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.Bauform"), PlattentauscherUtilities.HoleSoftcoolBauform(m_Tauscher), true, 33f, rechterRand);
            }
            SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.BreiteGeteilt"), PlattentauscherUtilities.HoleBreiteGeteilt(m_Tauscher), true, 33f, rechterRand);
            // The extra-sealing row is left out for Vapobloc block material.
            if (!PlattentauscherTypen.IstVapoblocBlock(m_Tauscher.Blockmaterial))
            {
                SchreibeSpalte(mittelX, TextService.Get("Plattentauscher.Ausdruck.ZusätzlichGedichtet"), PlattentauscherUtilities.HoleZusätzlichGedichtet(m_Tauscher, m_Lösung), true, 33f, rechterRand);
            }
            SchreibeZeile(0.5f);

            // Dichtstoff
            SchreibeZeile(mittelX, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Dichtstoff"));
            // Sealant description is written without a label text, under its own heading.
            SchreibeSpalte(mittelX, null, PlattentauscherUtilities.HoleDichtstoff(UnitSystemManager, m_Tauscher.Dichtstoff), true, 0, rechterRand);

            // Bypass
            SchreibeZeile(mittelX, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Bypass"));
            SchreibeSpalte(mittelX, null, PlattentauscherUtilities.HoleBypassBeschreibung(m_Tauscher, UnitSystemManager), true, 0, rechterRand);

            // Environment level, ambient pressure, differential pressure and flow type are all
            // taken from the left-hand case parameters.
            SchreibeUmgebungUndBerechnungsmethode(mittelX, rechterRand, LinkerTauscherParameter.Umgebung.Level, LinkerTauscherParameter.Umgebung.Umgebungsdruck, LinkerTauscherParameter.Umgebung.DifferenzDruck, LinkerTauscherParameter.StromTyp);

            // Delivery parts are listed only when the exchanger width is split.
            if (m_Tauscher.BreiteGeteilt)
            {
                SchreibeZeile(0.5f);
                SchreibeZeile(mittelX, TextTyp.Überschrift, TextService.Get("Lieferbestandteile.Titel"));
                SchreibeSpalte(mittelX, null, HoleLieferbestandteile(), true, 0, rechterRand);
            }
        }

        private string HoleLieferbestandteile()
        {
            var lieferbestandteile = new List<string>();
            // The unit count is mx + 1, doubled for two exchangers in opposite direction, e.g. mx
            // = 2 gives 3 units, or 6 in series.
            var anzahlEinzelTauscher = m_Tauscher.mx + 1;
            var anzahl = m_Tauscher.ZweiTauscherImGegensinn ? 2 * anzahlEinzelTauscher : anzahlEinzelTauscher;
            lieferbestandteile.Add(string.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), anzahl));

            // This reads the exchanger's own BypassOhneBlech, not the solution's flag used for the
            // width row. A bypass with sheet adds the bypass part, plus the flap unless it is
            // built without one.
            if (m_Tauscher.MitBypass && !m_Tauscher.BypassOhneBlech)
            {
                lieferbestandteile.Add(TextService.Get("Lieferbestandteile.Bypass"));
                if (!m_Tauscher.BypassOhneKlappe)
                {
                    lieferbestandteile.Add(TextService.Get("Lieferbestandteile.Bypassklappe"));
                }
            }

            if (m_Tauscher.IstSoftcoolProdukt)
            {
                lieferbestandteile.Add(TextService.Get("Lieferbestandteile.Sprühaggregat"));
            }
            // Parts are joined with ", " in the order added: exchangers, bypass, flap, spray unit.
            return string.Join(", ", lieferbestandteile.ToArray());
        }
    }
}
