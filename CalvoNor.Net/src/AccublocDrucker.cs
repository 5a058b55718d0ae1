/*
 * Builds the printed report for an Accubloc exchanger by overriding the product hooks of the
 * TauscherDrucker base class. The constructor passes project data, both case parameter sets,
 * messages, result rows, database tag and unit system to the base. It keeps a single Accubloc,
 * chosen from the two cases by AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit. Delivery
 * time, TÜV flag, header data, dimensions, image, construction properties and image note all read
 * from that one exchanger. The environment and flow type in the properties block come from the
 * base's LinkerTauscherParameter instead.
 */
#region USING-DIRECTIVES

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


#endregion

namespace CalvoNor.Net
{
    // Erzeugt die Druckausgabe für einen Accubloc
    internal sealed class AccublocDrucker : TauscherDrucker
    {
        //--------------------------------------------------------------------------------------------------------------
        // Privater Member
        //--------------------------------------------------------------------------------------------------------------
        private readonly Accubloc m_Tauscher;

        //--------------------------------------------------------------------------------------------------------------
        // Konstruktor
        //--------------------------------------------------------------------------------------------------------------

        public AccublocDrucker(IProdukt produkt, Accubloc fall1Tauscher, Accubloc fall2Tauscher,
            TauscherParameter fall1Parameter,
            TauscherParameter fall2Parameter, ProjektDaten projektDaten,
            AustrittsAngabeTyp austrittsAngabeTyp, List<Meldung> meldungen, IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen,
            string datenbankKennung, UnitSystemManager unitSystemManager)
            : base (
                produkt, projektDaten, fall1Parameter, fall2Parameter, austrittsAngabeTyp, meldungen,
                unterstützteErgebnisZeilen,EnvironmentMode.Standard, datenbankKennung, unitSystemManager, null)
        {
            // AccublocProdukt.ErzeugeTauscherDrucker passes null for a case that was not
            // calculated successfully, so either argument may be null here. m_Tauscher holds
            // whichever exchanger the helper selects, and the later overrides read from it.
            m_Tauscher = AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit(fall1Tauscher, fall2Tauscher);
        }

        //--------------------------------------------------------------------------------------------------------------
        // Produktspezifische Eigenschaften
        //--------------------------------------------------------------------------------------------------------------

        protected override LieferzeitInWochen StandardLieferzeit
        {
            // Read through the IProduktDatenObjekt interface, the type
            // AccublocProdukt.HoleDatenObjekt returns for an Accubloc.
            get { return ((IProduktDatenObjekt)m_Tauscher).StandardLieferzeitInWochen; }
        }

        //--------------------------------------------------------------------------------------------------------------
        // Produktübergreifende Implementation
        //--------------------------------------------------------------------------------------------------------------

        protected override bool HoleIstEuroventZertifiziert()
        {
            // Accubloc reports are never marked Eurovent-certified, whatever exchanger was
            // selected.
            return false;
        }

        /// <summary>
        /// The TÜV mark depends only on the selected exchanger, not on the other case.
        /// </summary>
        protected override bool HoleIstTüvZertifiziert()
        {
            return m_Tauscher.IstTüvZertifiziert;
        }

        /// <summary>
        /// Fills the report header: product name from the text resources, type and price from the
        /// selected exchanger. totalPreis is set to null because no total is computed for this
        /// product.
        /// </summary>
        protected override void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung,
            out string totalPreis)
        {
            produkt = TextService.Get("Produkt.Accubloc");
            typ = AccublocUtilities.HoleAccublocTyp(m_Tauscher);
            // The helper gets false as its second argument and the localized PreisAnfragen text as
            // its third.
            preisMitWährung = AccublocUtilities.HolePreis(m_Tauscher, false, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"));
            totalPreis = null;
        }

        /// <summary>
        /// Writes a heading and four length rows in column 1 (height, width, length, storage
        /// length), each formatted by ConvertLengthToDisplayText with 0 as second argument. A
        /// half-line gap follows, then the weight row, then a full-line gap before the next block.
        /// </summary>
        protected override void SchreibeAbmessungen()
        {
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungHöhe.Text"),
                ConvertLengthToDisplayText(AccublocUtilities.HoleHöhe(m_Tauscher), 0),
                true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungBreite.Text"),
                ConvertLengthToDisplayText(AccublocUtilities.HoleBreite(m_Tauscher), 0),
                true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungLänge.Text"),
                ConvertLengthToDisplayText(AccublocUtilities.HoleLänge(m_Tauscher), 0),
                true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungSpeicherlänge.Text"),
                ConvertLengthToDisplayText(AccublocUtilities.HoleSpeicherlänge(m_Tauscher), 0),
                true);
            // The half-line gap separates the length rows from the weight row.
            SchreibeZeile(0.5f);

            // Weight formatting needs the base's UnitSystemManager; "---" is handed to the helper
            // as its text argument.
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"),
                AccublocUtilities.HoleGewicht(this.UnitSystemManager, m_Tauscher, false, "---"),
                true);
            SchreibeZeile(1.0f);
        }

        /// <summary>
        /// The picture is taken from the selected exchanger, so it matches the printed type.
        /// </summary>
        protected override Image HoleBild()
        {
            return AccublocUtilities.HoleTauscherBild(m_Tauscher);
        }

        /// <summary>
        /// The properties block sits in the right half of the page: x starts at the middle line
        /// plus the text spacing, and each row is limited by the right margin.
        /// </summary>
        protected override void SchreibeEigenschaften()
        {
            float x = HoleMittelLinieX() + HoleAbstandVonText();
            float rechterRand = HoleRechtenRand();
            SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Accubloc.Ausdruck.Aufbau"));

            SchreibeSpalte(x, TextService.Get("Accubloc.Ausdruck.Anordnung"),
                HoleAnordnung(m_Tauscher), true, 0.0f, rechterRand);
            SchreibeSpalte(x, TextService.Get("frmMain.lblSpeichermaterial.Text") + ":",
                HoleSpeicherMaterial(m_Tauscher), true, 0.0f, rechterRand);
            SchreibeSpalte(x, TextService.Get("Accubloc.Ausdruck.VentilatorenAnordnung"),
                HoleVentilatorenAnordnung(m_Tauscher), true, 0.0f, rechterRand);

            // Level, ambient pressure, differential pressure and flow type come from the base's
            // left parameter set, not from m_Tauscher.
            SchreibeUmgebungUndBerechnungsmethode(x, rechterRand, LinkerTauscherParameter.Umgebung.Level,
                LinkerTauscherParameter.Umgebung.Umgebungsdruck, LinkerTauscherParameter.Umgebung.DifferenzDruck, LinkerTauscherParameter.StromTyp);
        }

        protected override void SchreibeDichtheitsDaten()
        {
            // Delegates to the base overload with false as its flag.
            SchreibeDichtheitsDaten(false);
        }

        /// <summary>
        /// AnordnungLiegend true prints the side-by-side airflow text; false prints the stacked
        /// text.
        /// </summary>
        private static string HoleAnordnung(Accubloc tauscher)
        {
            if (tauscher.AnordnungLiegend)
                return
                    TextService.Get("Accubloc.Ausdruck.LuftströmeNebeneinander");
            else
                return
                    TextService.Get("Accubloc.Ausdruck.LuftströmeÜbereinander");
        }

        private static string HoleVentilatorenAnordnung(Accubloc tauscher)
        {
            // Only SaugseitigDruckseitig has its own text; any other enum value prints the
            // SaugseitigSaugseitig text.
            if (tauscher.VentilatorenAnordnung == AccublocTypen.VentilatorenAnordnung.SaugseitigDruckseitig)
            {
                return TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigDruckseitig");
            }
            else
            {
                return
                    TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigSaugseitig");
            }
        }

        private static string HoleSpeicherMaterial(Accubloc tauscher)
        {
            // Only Aluminium has its own text; any other material value prints the
            // AluminiumSorption text.
            if (tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium)
            {
                return
                    TextService.Get("Accubloc.SpeicherMaterial.Aluminium");
            }
            else
            {
                return
                    TextService.Get("Accubloc.SpeicherMaterial.AluminiumSorption");
            }
        }

        /// <summary>
        /// The note is returned only when the helper reports it for the selected exchanger;
        /// otherwise null is returned.
        /// </summary>
        protected override string HoleBildHinweis()
        {
            if (AccublocUtilities.MitGrosserTauscherHinweis(m_Tauscher))
                return TextService.Get("frmMain.lblGrosserTauscherHinweis.Text");
            else
                return null;
        }
    }
}
