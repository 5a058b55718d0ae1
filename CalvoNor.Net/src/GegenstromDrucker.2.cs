/*
 * Builds the printed data sheet for a single Gegenstrom exchanger by filling in the hooks of
 * TauscherDrucker. The base class receives the product, the project data and both cases'
 * parameters. This class keeps one Gegenstrom and answers every content hook from it. Values are
 * mostly formatted by GegenstromUtilities, labelled through TextService keys and laid out with the
 * base class's SchreibeZeile and SchreibeSpalte helpers. Dimensions and weight go into the first
 * column. Construction, bypass, environment and, for split-width units, the supplied parts go into
 * the right half.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CalvoNor.Net
{
    internal class GegenstromDrucker : TauscherDrucker
    {
        /// <summary>
        /// The one exchanger that every section reads from; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly Gegenstrom m_Tauscher;


        public GegenstromDrucker(IProdukt produkt, 
            Gegenstrom fall1Tauscher, Gegenstrom fall2Tauscher,
            TauscherParameter fall1Parameter, TauscherParameter fall2Parameter,
            ProjektDaten projektDaten, 
            AustrittsAngabeTyp austrittsAngabeTyp, 
            List<Meldung> meldungen, 
            IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
            String datenbankKennung,
            UnitSystemManager unitSystemManager)
            : base(produkt, projektDaten, fall1Parameter, fall2Parameter, 
                   austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen, datenbankKennung, unitSystemManager, null)
        {
            // Case 1 takes precedence: fall2Tauscher is used only when fall1Tauscher is null, and
            // if both are null the field stays null.
            if (fall1Tauscher != null)
                m_Tauscher = fall1Tauscher;

            else
                m_Tauscher = fall2Tauscher;
        }
        protected override string HoleFixeHinweise()
        {
            // Appends a full stop to the maximum differential pressure text, which is formatted in
            // the current unit system.
            return String.Format("{0}.", GegenstromUtilities.HoleMaximalenDifferenzDruckFürAusdruck(UnitSystemManager, m_Tauscher));
        }

        protected override void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung, out string totalPreis)
        {
            produkt = TextService.Get("Produkt.GegenstromTauscher");
            typ = GegenstromUtilities.HoleErweitertenAnzeigeProduktTyp(m_Tauscher);
            preisMitWährung = GegenstromUtilities.HolePreis(m_Tauscher, false, TextService.Get("Allgemein.Ausdruck.PreisAnfragen")); 
            // No total price is produced for this product, so the base class receives null here.
            totalPreis = null;
        }

        protected override void SchreibeAbmessungen()
        {
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));
            // Lengths are shown with no decimals; only the plate spacing row below uses one
            // decimal.
            SchreibeSpalte1(TextService.Get("frmMain.lblA.Text"),
                ConvertLengthToDisplayText(GegenstromUtilities.HoleAbmessungA(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblB.Text"),
                ConvertLengthToDisplayText(GegenstromUtilities.HoleAbmessungB(m_Tauscher), 0), true);
            // C, E and L are nullable and get a row only when set, so this block has five to eight
            // length rows, plus one for the bypass width.
            if (m_Tauscher.AbmessungC != null)
                SchreibeSpalte1(TextService.Get("frmMain.lblC.Text"),
                    ConvertLengthToDisplayText(m_Tauscher.AbmessungC.Value, 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblH.Text"), 
                ConvertLengthToDisplayText(GegenstromUtilities.HoleAbmessungH(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblD.Text"),
                ConvertLengthToDisplayText(GegenstromUtilities.HoleAbmessungD(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblPlattenabstand.Text"), 
                ConvertLengthToDisplayText(GegenstromUtilities.HolePlattenabstand(m_Tauscher), 1), true);
            if (m_Tauscher.AbmessungE != null)
                SchreibeSpalte1(TextService.Get("frmMain.lblE.Text"),
                    ConvertLengthToDisplayText(m_Tauscher.AbmessungE.Value, 0), true);
            if (m_Tauscher.AbmessungL != null)
                SchreibeSpalte1(TextService.Get("frmMain.lblL.Text"),
                    ConvertLengthToDisplayText(m_Tauscher.AbmessungL.Value, 0), true);
            // BypassBreite is read through .Value, so it must be set whenever the bypass is
            // enabled.
            if (m_Tauscher.Bypass.MitBypass)
                SchreibeSpalte1(TextService.Get("frmMain.lblBypassMass.Text"),
                    ConvertLengthToDisplayText(m_Tauscher.BypassBreite.Value, 0), true);
            // Half a line of space separates the weight from the dimensions, and a full line
            // closes the section.
            SchreibeZeile(0.5f);
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"), 
                GegenstromUtilities.HoleGewicht(UnitSystemManager, m_Tauscher, false, "---"), true);
            SchreibeZeile(1);
        }

        protected override Image HoleBild()
        {
            return GegenstromUtilities.HoleTauscherBild(m_Tauscher);
        }

        protected override LieferzeitInWochen StandardLieferzeit
        {
            get
            {
                return m_Tauscher.StandardLieferzeitInWochen;
            }
        }
        protected override void SchreibeEigenschaften()
        {
            // Properties start just right of the page's middle line plus the text spacing and are
            // bounded by the right margin, so this block fills the right half.
            float linkeAngabeX = HoleMittelLinieX() + HoleAbstandVonText();
            float rechteAngabeX = HoleRechtenRand();
            SchreibeZeile(linkeAngabeX, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Aufbau"));
            SchreibeSpalte(linkeAngabeX, TextService.Get("Plattentauscher.Ausdruck.MaterialPlatten"),
                GegenstromUtilities.HoleBlockMaterial(m_Tauscher), true, 33, rechteAngabeX);
            SchreibeSpalte(linkeAngabeX, TextService.Get("Plattentauscher.Ausdruck.MaterialRahmen"),
                GegenstromUtilities.HoleGehäuseMaterial(m_Tauscher), true, 33, rechteAngabeX);
            SchreibeSpalte(linkeAngabeX, TextService.Get("Plattentauscher.Ausdruck.Plattenanordnung"),
                GegenstromUtilities.HoleEinbaulage(m_Tauscher), true, 33, rechteAngabeX);
            SchreibeSpalte(linkeAngabeX, TextService.Get("Plattentauscher.Ausdruck.BreiteGeteilt"), 
                GegenstromUtilities.HoleBreiteGeteilt(m_Tauscher), true, 33, rechteAngabeX);
            SchreibeZeile(linkeAngabeX, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Bypass"));
            // The bypass row has no label; its text comes from the bypass object and depends on
            // the plate arrangement and the unit system.
            SchreibeSpalte(linkeAngabeX, null, m_Tauscher.Bypass.HoleTextBeschreibung(
                UnitSystemManager, m_Tauscher.Plattenanordnung, null, false), true, 0, rechteAngabeX);
            // Environment and calculation method are taken only from the left-hand case
            // parameters.
            SchreibeUmgebungUndBerechnungsmethode(linkeAngabeX, rechteAngabeX,
                                LinkerTauscherParameter.Umgebung.Level, LinkerTauscherParameter.Umgebung.Umgebungsdruck,
                                LinkerTauscherParameter.Umgebung.DifferenzDruck,
                                LinkerTauscherParameter.StromTyp);
            // The supplied-parts list appears only for units with split width.
            if (m_Tauscher.BreiteGeteilt)
            {
                SchreibeZeile(0.5f);
                SchreibeZeile(linkeAngabeX, TextTyp.Überschrift, TextService.Get("Lieferbestandteile.Titel"));
                SchreibeSpalte(linkeAngabeX, null, HoleLieferbestandteile(), true, 0, rechteAngabeX);
            }
        }

        /// <summary>
        /// The three certification flags pass straight through from the exchanger.
        /// </summary>
        protected override bool HoleIstEuroventZertifiziert()
        {
            return m_Tauscher.IstEuroventZertifiziert;
        }

        protected override bool HoleIstTüvZertifiziert()
        {
            return m_Tauscher.IstTüvZertifiziert;
        }

        protected override bool HoleIstHygZertifiziert()
        {
            return m_Tauscher.IstHygZertifiziert;
        }

        /// <summary>
        /// Builds a comma-separated list. The exchanger count always comes first, the bypass is
        /// added only when it is enabled and has a sheet, and the flap only in addition to that
        /// bypass. Example: AnzahlTeilungen 2 with a sheet and a flap gives the count text
        /// formatted with 3, then bypass, then flap.
        /// </summary>
        private string HoleLieferbestandteile()
        {
            var teile = new List<string>();
            // n divisions yield n + 1 exchangers; 0 divisions gives 1.
            int anzahlWt = m_Tauscher.AnzahlTeilungen + 1;
            teile.Add(String.Format(TextService.Get("Lieferbestandteile.AnzahlWärmetauscher"), anzahlWt));
            if (m_Tauscher.Bypass.MitBypass && ! m_Tauscher.Bypass.OhneBlech)
            {
                teile.Add(TextService.Get("Lieferbestandteile.Bypass"));
                if (!m_Tauscher.Bypass.OhneKlappe)
                    teile.Add(TextService.Get("Lieferbestandteile.Bypassklappe"));
            }
            return String.Join(", ", teile.ToArray());
        }


        /// <summary>
        /// This layout hook and the one below tell the base class to place the picture in the
        /// certificate area and to apply a width offset of -12 mm to it.
        /// </summary>
        protected override bool ZertifikatBereichFürBildVerwenden()
        {
            return true;
        }

        protected override float BreitenOffsetFürBildInMillimeter()
        {
            return -12;
        }
    }
}
