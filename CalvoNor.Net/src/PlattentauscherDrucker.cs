/*
 * Builds the printed datasheet section for a plate heat exchanger on top of the shared
 * TauscherDrucker layout, which calls these overrides to get certification flags, header data,
 * notes, picture and the dimension and construction blocks. The constructor picks one exchanger
 * result from the two operating cases, and every later override reads it through m_Tauscher and
 * m_Lösung. Dimension rows go into the left column and construction properties into the right half
 * of the page. Labels come from TextService, and lengths are converted for display through the
 * UnitSystemManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace CalvoNor.Net
{
    internal sealed class PlattentauscherDrucker : TauscherDrucker
    {
        /// <summary>
        /// Exchanger whose data fills the whole printout: case 1 is preferred, and case 2 is used
        /// only when case 1 has no solution.
        /// </summary>
        private readonly HE m_Tauscher;
        private readonly Lösung m_Lösung;
        private readonly string m_ProduktName;
        /// <summary>
        /// Secondary profile dimensions, printed as one semicolon-separated line under the
        /// dimensions block; null or empty skips that block.
        /// </summary>
        private readonly List<string> m_NebenMasse;
        /// <summary>
        /// Computed once in the constructor, because it may depend on both cases while m_Tauscher
        /// holds only one of them.
        /// </summary>
        private readonly bool m_IsAhriZertifiziert;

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
            EnvironmentMode mode,
            string datenbankKennung,
            string produktName, 
            IFallDarstellungen fallDarstellungen,
            UnitSystemManager unitSystemManager)
            : base(produkt, projektDaten, fall1Parameter, fall2Parameter, austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen, mode, datenbankKennung, unitSystemManager, fallDarstellungen)
        {
            this.m_NebenMasse = nebenMasse;
            this.m_ProduktName = produktName;

            // When both cases have a solution, case 1 supplies the data, but AHRI certification
            // holds if either case's inlet values are in the AHRI range. If neither case has a
            // solution, all three fields keep their defaults.
            if (fall1Tauscher != null && fall2Tauscher != null && fall1Tauscher.HatLösung && fall2Tauscher.HatLösung)
            {
                m_Tauscher = fall1Tauscher;
                m_Lösung = m_Tauscher.Lösung;
                m_IsAhriZertifiziert = PlattentauscherUtilities.SindEintrittsWerteImAhriAnwendungsbereich(fall1Tauscher, mode)
                                    || PlattentauscherUtilities.SindEintrittsWerteImAhriAnwendungsbereich(fall2Tauscher, mode);
            }
            else if(fall1Tauscher != null && fall1Tauscher.HatLösung)
            {
                m_Tauscher = fall1Tauscher;
                m_Lösung = m_Tauscher.Lösung;
                m_IsAhriZertifiziert = PlattentauscherUtilities.SindEintrittsWerteImAhriAnwendungsbereich(m_Tauscher, mode);
            }
            else if (fall2Tauscher != null && fall2Tauscher.HatLösung)
            {
                m_Tauscher = fall2Tauscher;
                m_Lösung = m_Tauscher.Lösung;
                m_IsAhriZertifiziert = PlattentauscherUtilities.SindEintrittsWerteImAhriAnwendungsbereich(m_Tauscher, mode);
            }
        }

        protected override LieferzeitInWochen StandardLieferzeit
        {
            // Delivery time comes from the selected exchanger's product data, reached through its
            // IProduktDatenObjekt interface.
            get { return ((IProduktDatenObjekt)this.m_Tauscher).StandardLieferzeitInWochen; }
        }

        protected override bool HoleIstEuroventZertifiziert()
        {
            //AN10 is not a valid type for Euroventtester.CalculateMatrixOperation.
            if(PlattentauscherBerechnungen.ANmit10Spezial
            && m_Tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb
            && m_Tauscher.AbluftAbstandTyp == 10
            && m_Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return false;
            }

            return !m_Tauscher.IstSoftcoolProdukt;
        }

        protected override bool HoleIstTüvZertifiziert()
        {
            // The same AN, type 10 and softcool cooling combination is excluded here regardless of
            // the ANmit10Spezial switch. Softcool products and plastic blocks are never TÜV
            // certified.
            if (m_Tauscher.UnterTyp == PlattentauscherTypen.PlattentauscherUnterTyp.SoftcoolKühlBetrieb
            && m_Tauscher.AbluftAbstandTyp == 10
            && m_Tauscher.Baureihe == PlattentauscherTypen.Baureihe.AN)
            {
                return false;
            }

            return !m_Tauscher.IstSoftcoolProdukt && !PlattentauscherTypen.IstKunststoffBlock(m_Tauscher.Blockmaterial);
        }

        protected override bool HoleIstAhriZertifiziert()
        {
            return this.m_IsAhriZertifiziert;
        }

        protected override void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung, out string totalPreis)
        {
            // When two exchangers are connected in opposite directions, the product name is
            // followed by the localized "in series" wording.
            if (!m_Tauscher.ZweiTauscherImGegensinn)
            {
                produkt = this.m_ProduktName;
            }
            else
            {
                produkt = this.m_ProduktName + " " + TextService.Get("Allgemein.Ausdruck.InSerieGeschaltetImTitel");
            }

            typ = PlattentauscherUtilities.HoleAnzeigeTyp(m_Tauscher);

            // The false argument and the "price on request" text are passed on to HolePreis, which
            // fills both price outputs.
            PlattentauscherUtilities.HolePreis(m_Tauscher, m_Lösung, false, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"), out preisMitWährung, out totalPreis);
        }

        protected override string HoleFixeHinweise()
        {
            // The maximum differential pressure resistance is always printed. A note that several
            // cooling units are needed is appended on a new line only for softcool products whose
            // Width exceeds 3000.
            string maxDruckFestigkeit = PlattentauscherUtilities.HoleMaximaleDifferenzDruckFestigkeitFürAusdruck(this.UnitSystemManager, m_Tauscher);

            if (this.m_Tauscher.IstSoftcoolProdukt && this.m_Tauscher.Width > 3000)
            {
                maxDruckFestigkeit = maxDruckFestigkeit + Environment.NewLine + TextService.Get("Plattentauscher.Ausdruck.MehrereKühleinheitenNotwendig");
            }

            return maxDruckFestigkeit;
        }

        protected override void SchreibeAbmessungen()
        {
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));

            // The second argument to ConvertLengthToDisplayText is 1 for the two plate spacings
            // and 0 for every other length.
            SchreibeSpalte1(TextService.Get("frmMain.lblLänge.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleA1(m_Tauscher, m_Lösung), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblHöheA2.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleA2(m_Tauscher, m_Lösung), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblBreiteB.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBreite(m_Tauscher, m_Lösung), 0), true);

            // Diagonal and overall length are printed only for the built-in housing type.
            if (m_Tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblDiagonale.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleDiagonale(m_Tauscher, m_Lösung), 0), true);
                SchreibeSpalte1(TextService.Get("frmMain.lblBaulänge.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBaulänge(m_Tauscher, m_Lösung), 0), true);
            }

            SchreibeSpalte1(TextService.Get("Plattentauscher.Ausdruck.PlattenabstandS1"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HolePlattenAbstandS1(m_Tauscher, m_Lösung), 1), true);
            SchreibeSpalte1(TextService.Get("Plattentauscher.Ausdruck.PlattenabstandS2"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HolePlattenAbstandS2(m_Tauscher, m_Lösung), 1), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblFlanschbreite.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleFlanschBreite(m_Tauscher, m_Lösung), 0), true);

            if (m_Tauscher.MitBypass)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblBypassMass.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleBypass(m_Tauscher, m_Lösung), 0), true);
            }

            SchreibeSpalte1(TextService.Get("frmMain.lblAktiveBreite.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleAktiveBreite(m_Tauscher, m_Lösung), 0), true);

            // Exchanger widths T and C are optional, so each row appears only when the exchanger
            // has that value. The helper result is then unwrapped with .Value.
            if (m_Tauscher.TauscherBreiteT.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblTauscherbreite.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleTauscherBreiteT(m_Tauscher, m_Lösung).Value, 0), true);
            }

            if (m_Tauscher.TauscherBreiteC.HasValue)
            {
                SchreibeSpalte1(TextService.Get("frmMain.lblTauscherbreiteC.Text"), this.ConvertLengthToDisplayText(PlattentauscherUtilities.HoleTauscherBreiteC(m_Tauscher, m_Lösung).Value, 0), true);
            }

            // Half-line gap that separates the length rows from the weight row.
            SchreibeZeile(0.5f);

            // The helper formats the weight, with "---" as its fallback text.
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"), PlattentauscherUtilities.HoleGewicht(this.UnitSystemManager, m_Tauscher, m_Lösung, false, "---"), true);

            if (this.m_NebenMasse != null && this.m_NebenMasse.Count > 0)
            {
                SchreibeZeile(0.5f);
                // Ex: Profilmaßen [mm]
                SchreibeZeile(Beschriftungsspalte1, TextTyp.Standard, TextService.Get("Plattentauscher.Ausdruck.Profilmasse") + " [" + this.UnitSystemManager.GetUnit(PhysicalQuantityType.Length) + "]");

                // The builder is created on the first entry, and each later entry is preceded by
                // "; ". Example: entries "12", "15", "20" give "12; 15; 20". Because Count > 0 was
                // checked, the builder is non-null when ToString is called.
                StringBuilder nebenMasse = null;

                foreach (string nebenMass in this.m_NebenMasse)
                {
                    if (nebenMasse == null)
                    {
                        nebenMasse = new StringBuilder();
                    }
                    else
                    {
                        nebenMasse.Append("; ");
                    }

                    nebenMasse.Append(nebenMass);
                }

                SchreibeZeile(Beschriftungsspalte1, TextTyp.Standard, nebenMasse.ToString());
            }

            SchreibeZeile(0.5f);
        }

        protected override Image HoleBild()
        {
            // The picture and its realism flag come from the same HoleTauscherBild helper, which
            // HoleBildHinweis calls again on its own.
            Image bild = PlattentauscherUtilities.HoleTauscherBild(this.m_Tauscher).Bild;

            return bild;
        }

        protected override string HoleBildHinweis()
        {
            // A hint text is shown below the picture only when it is not realistic; null means no
            // hint.
            if (!PlattentauscherUtilities.HoleTauscherBild(this.m_Tauscher).IstRealistisch)
            {
                return TextService.Get("frmMain.lblBildHinweis.Text");
            }

            return null;
        }

        protected override void SchreibeEigenschaften()
        {
            // The construction block starts just right of the page's middle line and wraps at the
            // right margin x2.
            float x = HoleMittelLinieX() + HoleAbstandVonText();
            float x2 = HoleRechtenRand();
            SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Aufbau"));
            // Every labelled row here passes 33f to SchreibeSpalte. The rows without a label below
            // pass 0 instead.
            SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.MaterialPlatten"), PlattentauscherUtilities.HoleBlockMaterial(m_Tauscher), true, 33f, x2);
            SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.MaterialRahmen"), PlattentauscherUtilities.HoleGehäuseMaterial(m_Tauscher), true, 33f, x2);
            // The hole pattern row is printed only for exchangers that are neither plastic nor
            // built-in (see MitLochBildOption).
            if (MitLochBildOption(m_Tauscher))
            {
                SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.Lochbild"), PlattentauscherUtilities.HoleLochbildTyp(m_Tauscher), true, 33f, x2);
            }
            SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.Anordnung"), PlattentauscherUtilities.HoleAnordnung(m_Tauscher), true, 33f, x2);
            SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.Plattenanordnung"), PlattentauscherUtilities.HolePlattenanordnung(m_Tauscher), true, 33f, x2);

            if (PlattentauscherUtilities.IsSoftcoolBauformVorhanden(this.m_Tauscher))
            {
                SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.Bauform"), PlattentauscherUtilities.HoleSoftcoolBauform(this.m_Tauscher), true, 33f, x2);
            }

            SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.BreiteGeteilt"), PlattentauscherUtilities.HoleBreiteGeteilt(m_Tauscher), true, 33f, x2);

            // The row on additional sealing is left out for Vapobloc block material.
            if (!PlattentauscherTypen.IstVapoblocBlock(m_Tauscher.Blockmaterial))
            {
                SchreibeSpalte(x, TextService.Get("Plattentauscher.Ausdruck.ZusätzlichGedichtet"), PlattentauscherUtilities.HoleZusätzlichGedichtet(m_Tauscher, m_Lösung), true, 33f, x2);
            }

            SchreibeZeile(0.5f);
            SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Dichtstoff"));
            // Sealant and bypass each get a heading followed by a description row with no label.
            SchreibeSpalte(x, null, PlattentauscherUtilities.HoleDichtstoff(this.UnitSystemManager, m_Tauscher.Dichtstoff), true, 0, x2);

            SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Plattentauscher.Ausdruck.Bypass"));
            SchreibeSpalte(x, null, PlattentauscherUtilities.HoleBypassBeschreibung(m_Tauscher, this.UnitSystemManager, ", "), true, 0, x2);

            // Environment values and the flow type are taken from LinkerTauscherParameter, so this
            // section reflects the left-hand case only.
            SchreibeUmgebungUndBerechnungsmethode(x, x2, LinkerTauscherParameter.Umgebung.Level,
                                                          LinkerTauscherParameter.Umgebung.Umgebungsdruck,
                                                          LinkerTauscherParameter.Umgebung.DifferenzDruck,
                                                          LinkerTauscherParameter.StromTyp);

            // Lieferbestandteile (WinPolyServices)
            string lieferbestandteile = PlattentauscherUtilities.HoleLieferbestandteile(this.m_Tauscher);

            // The delivery scope section, with its leading gap and heading, is printed only when
            // the helper returns a non-empty text.
            if (!string.IsNullOrEmpty(lieferbestandteile))
            {
                SchreibeZeile(0.5f);
                SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Lieferbestandteile.Titel"));
                SchreibeSpalte(x, null, lieferbestandteile, true, 0f, x2);
            }
        }

        /// <summary>
        /// Returns true only when the exchanger is not plastic and its housing is not the built-in
        /// type. A plastic exchanger or a built-in housing therefore hides the hole pattern row.
        /// </summary>
        private bool MitLochBildOption(HE tauscher)
        {
            bool istKunststoffTausch = tauscher.IstKunststoff();

            bool istEinbaubauform;

            istEinbaubauform = tauscher.Gehäusetyp == PlattentauscherTypen.Gehäusetyp.Einbautyp;

            return !istKunststoffTausch && !istEinbaubauform;
        }
    }
}
