/*
 * Supplies the print-out data for one Gegenstrom exchanger to the TauscherDrucker base through its
 * overrides: the product header and price, the dimensions, the image and its hint, the certificate
 * flags and the properties column. The constructor picks the exchanger to print from the two
 * calculation cases, preferring case 1, and fixes the AHRI flag once from both cases. Every other
 * member reads only that chosen exchanger. Labels come from TextService keys, and values are
 * formatted through GegenstromUtilities, the length conversion and the UnitSystemManager.
 */
using System.Collections.Generic;
using CalvoNor.Net;
using System.Drawing;

namespace CalvoNor.Net
{
    class GegenstromDrucker : TauscherDrucker
    {
        /// <summary>
        /// Set once in the constructor. It stays false when neither case supplies an exchanger.
        /// </summary>
        private readonly bool m_IstAhriZertifiziert = false;
        /// <summary>
        /// Holds the case 1 exchanger when present, otherwise the case 2 exchanger. It is the
        /// source of every printed value except the AHRI flag.
        /// </summary>
        private readonly Gegenstrom m_Tauscher;

        public GegenstromDrucker(IProdukt produkt, Gegenstrom fall1Tauscher, Gegenstrom fall2Tauscher,
            TauscherParameter fall1Parameter, TauscherParameter fall2Parameter,
            ProjektDaten projektDaten, AustrittsAngabeTyp austrittsAngabeTyp, 
            List<Meldung> meldungen, IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
            EnvironmentMode mode, string datenbankKennung, UnitSystemManager unitSystemManager)
            : base(produkt, projektDaten, fall1Parameter, fall2Parameter, austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen,
            mode, datenbankKennung, unitSystemManager)
        {
            // Case 1 takes precedence. Case 2 is used only when case 1 is null.
            if (fall1Tauscher != null)
            {
                m_Tauscher = fall1Tauscher;
            }
            else
            {
                m_Tauscher = fall2Tauscher;
            }

            // With both cases present, AHRI certification holds if either case has inlet values
            // inside the AHRI range. For example, if case 1 is outside the range and case 2 is
            // inside, the result is true.
            if ((fall1Tauscher != null) && (fall2Tauscher != null))
            {
                m_IstAhriZertifiziert = GegenstromBerechnungen.SindEintrittsWerteImAhriAnwendungsbereich(fall1Tauscher) 
                    || GegenstromBerechnungen.SindEintrittsWerteImAhriAnwendungsbereich(fall2Tauscher);
            }
            else if (fall1Tauscher != null)
            {
                // Here m_Tauscher is fall1Tauscher, and in the next branch it is fall2Tauscher, so
                // each single-case branch checks the one exchanger that exists.
                m_IstAhriZertifiziert = GegenstromBerechnungen.SindEintrittsWerteImAhriAnwendungsbereich(m_Tauscher);
            }
            else if (fall2Tauscher != null)
            {
                m_IstAhriZertifiziert = GegenstromBerechnungen.SindEintrittsWerteImAhriAnwendungsbereich(m_Tauscher);
            }
        }

        /// <summary>
        /// The standard delivery time is read from the chosen exchanger only.
        /// </summary>
        protected override LieferzeitInWochen StandardLieferzeit
        {
            get { return this.m_Tauscher.StandardLieferzeitInWochen; }
        }

        /// <summary>
        /// The Eurovent, TÜV and hygiene flags reflect only the chosen exchanger, whereas AHRI
        /// considers both cases.
        /// </summary>
        protected override bool HoleIstEuroventZertifiziert()
        {
            return this.m_Tauscher.IstEuroventZertifiziert;
        }

        protected override bool HoleIstTüvZertifiziert()
        {
            return this.m_Tauscher.IstTüvZertifiziert;
        }

        protected override bool HoleIstAhriZertifiziert()
        {
            return this.m_IstAhriZertifiziert;
        }

        protected override bool HoleIstHygZertifiziert()
        {
            return this.m_Tauscher.IstHygZertifiziert;
        }

        protected override bool ZertifikatBereichFürBildVerwenden()
        {
            return true;
        }

        /// <summary>
        /// Returns a fixed image offset of -12 millimetres.
        /// </summary>
        protected override float BreitenOffsetFürBildInMillimeter()
        {
            return -12;
        }

        protected override void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung, out string totalPreis)
        {
            // The CV series gets its own product text. All other series share the generic
            // Gegenstrom product text.
            if (this.m_Tauscher.GegenstromTyp.Baureihe == GegenstromTypen.Baureihe.CV)
            {
                produkt = TextService.Get("Produkt.VapoblocGegenstromTauscher");
            }
            else
            {
                produkt = TextService.Get("Produkt.GegenstromTauscher");
            }

            typ = GegenstromUtilities.HoleErweitertenAnzeigeProduktTyp(m_Tauscher);
            // The localized text for the key Allgemein.Ausdruck.PreisAnfragen is passed to the
            // price helper together with the exchanger.
            preisMitWährung = GegenstromUtilities.HolePreis(m_Tauscher, false, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"));
            // No total price is supplied for this product.
            totalPreis = null;
        }

        /// <summary>
        /// Writes the dimensions heading and rows in a fixed order: A, B, optional C and T, H, D,
        /// optional F, plate spacing, optional E and L, then the bypass width. A half-line gap
        /// follows, then the weight, then a full-line gap.
        /// </summary>
        protected override void SchreibeAbmessungen()
        {
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));
            SchreibeSpalte1(TextService.Get("frmMain.lblA.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungA), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblB.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungB), true);

            // Nullable dimensions produce a row only when they have a value, so exchangers without
            // C, T, F, E or L simply omit those rows.
            if (m_Tauscher.AbmessungC.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblC.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungC.Value), true);
            }

            if (m_Tauscher.AbmessungT.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblT.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungT.Value), true);
            }

            SchreibeSpalte1(TextService.Get("frmMain.lblH.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungH), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblD.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungD), true);

            if (m_Tauscher.AbmessungF.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblF.Text"), this.ConvertLengthToDisplayText(this.m_Tauscher.AbmessungF.Value), true);
            }

            // The plate spacing is derived by GegenstromUtilities from the exchanger rather than
            // read from a stored dimension, and it is converted with the extra argument 1.
            SchreibeSpalte1(TextService.Get("frmMain.lblPlattenabstand.Text"), this.ConvertLengthToDisplayText(GegenstromUtilities.HolePlattenabstand(m_Tauscher), 1), true);

            if (m_Tauscher.AbmessungE.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblE.Text"), this.ConvertLengthToDisplayText(m_Tauscher.AbmessungE.Value), true);
            }

            if (m_Tauscher.AbmessungL.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblL.Text"), this.ConvertLengthToDisplayText(m_Tauscher.AbmessungL.Value), true);
            }

            // The bypass width is printed only with a bypass. BypassBreite.Value requires a value
            // whenever MitBypass is true; otherwise Nullable throws InvalidOperationException.
            if (m_Tauscher.Bypass.MitBypass)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblBypassMass.Text"), this.ConvertLengthToDisplayText(m_Tauscher.BypassBreite.Value), true);
            }

            SchreibeZeile(0.5f);
            // Passes "---" to the weight helper alongside the exchanger and unit system.
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"), GegenstromUtilities.HoleGewicht(this.UnitSystemManager, m_Tauscher, false, "---"), true);
            SchreibeZeile(1f);
        }

        protected override Image HoleBild()
        {
            return GegenstromUtilities.HoleTauscherBild(m_Tauscher).Bild;
        }

        /// <summary>
        /// Returns the hint text only when the image is not realistic. A realistic image yields
        /// null.
        /// </summary>
        protected override string HoleBildHinweis()
        {
            if (!GegenstromUtilities.HoleTauscherBild(m_Tauscher).IstRealistisch)
            {
                return TextService.Get("frmMain.lblBildHinweis.Text");
            }
            else
            {
                return null;
            }
        }

        protected override string HoleFixeHinweise()
        {
            // A period is appended to the maximum differential pressure text produced by the
            // helper.
            return GegenstromUtilities.HoleMaximalenDifferenzDruckFürAusdruck(this.UnitSystemManager, m_Tauscher) + ".";
        }

        protected override void SchreibeEigenschaften()
        {
            // This is the label column width. The bypass and delivery rows pass 0 instead because
            // they have no label.
            const float spaltenBreite = 33;

            // The properties block occupies the right half of the page: it starts at the middle
            // line plus the text gap and ends at the right margin.
            float absenderSpalte = HoleMittelLinieX() + HoleAbstandVonText();
            float inhaltSpalte = HoleRechtenRand();

            SchreibeZeile(absenderSpalte, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Aufbau"));
            SchreibeSpalte(absenderSpalte, TextService.Get("Plattentauscher.Ausdruck.MaterialPlatten"), GegenstromUtilities.HoleBlockMaterial(m_Tauscher), true, spaltenBreite, inhaltSpalte);
            SchreibeSpalte(absenderSpalte, TextService.Get("Plattentauscher.Ausdruck.MaterialRahmen"), GegenstromUtilities.HoleGehäuseMaterial(m_Tauscher), true, spaltenBreite, inhaltSpalte);
            SchreibeSpalte(absenderSpalte, TextService.Get("Plattentauscher.Ausdruck.Plattenanordnung"), GegenstromUtilities.HoleEinbaulage(m_Tauscher), true, spaltenBreite, inhaltSpalte);
            SchreibeSpalte(absenderSpalte, TextService.Get("Plattentauscher.Ausdruck.BreiteGeteilt"), GegenstromUtilities.HoleBreiteGeteilt(m_Tauscher), true, spaltenBreite, inhaltSpalte);

            SchreibeZeile(absenderSpalte, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Bypass"));
            // Prints the bypass description with no label. The description is built from the unit
            // system and the plate arrangement, and its parts are joined with ", ".
            SchreibeSpalte(absenderSpalte, null, m_Tauscher.Bypass.HoleTextBeschreibung(this.UnitSystemManager, m_Tauscher.Plattenanordnung, ", "), true, 0, inhaltSpalte);

            // Environment and calculation method are taken from LinkerTauscherParameter only.
            SchreibeUmgebungUndBerechnungsmethode(absenderSpalte, inhaltSpalte, LinkerTauscherParameter.Umgebung.Level, LinkerTauscherParameter.Umgebung.Umgebungsdruck, LinkerTauscherParameter.Umgebung.DifferenzDruck, LinkerTauscherParameter.StromTyp);

            string lieferBestandteile = GegenstromUtilities.HoleLieferbestandteile(m_Tauscher);
            // The delivery-components section, including its half-line gap and heading, is written
            // only when the helper returns a non-empty text.
            if (!string.IsNullOrEmpty(lieferBestandteile))
            {
                SchreibeZeile(0.5f);
                SchreibeZeile(absenderSpalte, TextTyp.Überschrift, TextService.Get("Lieferbestandteile.Titel"));
                SchreibeSpalte(absenderSpalte, null, lieferBestandteile, true, 0, inhaltSpalte);
            }
        }
    }
}
