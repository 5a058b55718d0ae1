/*
 * Supplies the Accubloc-specific content for the shared result printout by overriding the hooks of
 * TauscherDrucker. The constructor passes the case parameters, project data, messages and result
 * rows on to the base class. It then reduces the two case objects to the single one chosen by
 * AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit. Every override reads delivery time,
 * certification, price, dimensions, image and construction properties from that one object. The
 * environment and calculation method come from the left case's parameters instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CalvoNor.Net
{
    /// <summary>
    /// Druckt die Ergebnisse für einen Accubloc
    /// </summary>
    internal sealed class AccublocDrucker : TauscherDrucker
    {
        /// <summary>
        /// The one Accubloc picked at construction from the two case objects; all product data in
        /// the printout comes from it, so case-specific values of the other object never appear
        /// here.
        /// </summary>
        private readonly Accubloc m_Tauscher;

        /// <summary>
        /// The two Accubloc arguments may be null: AccublocProdukt passes null for any case whose
        /// calculation did not succeed. The base constructor receives null as its last argument.
        /// </summary>
        public AccublocDrucker(IProdukt produkt, Accubloc fall1Tauscher, Accubloc fall2Tauscher, TauscherParameter fall1Parameter,
            TauscherParameter fall2Parameter, ProjektDaten projektDaten, AustrittsAngabeTyp austrittsAngabeTyp,
            List<Meldung> meldungen, IEnumerable<ErgebnisZeilenBeschreibung> unterstützteErgebnisZeilen, string datenbankKennung, UnitSystemManager unitSystemManager)
            : base(produkt, projektDaten, fall1Parameter, fall2Parameter, austrittsAngabeTyp, meldungen, unterstützteErgebnisZeilen, datenbankKennung, unitSystemManager, null)
        {
            // Both case objects go to the same helper that AccublocProdukt.HoleDatenObjekt uses as
            // its price basis, so the printed price and delivery time match the data object handed
            // out there.
            m_Tauscher = AccublocUtilities.HoleTauscherFürPreisUndStdLieferzeit(fall1Tauscher, fall2Tauscher);
        }

        protected override LieferzeitInWochen StandardLieferzeit
        {
            get
            {
                // Read through the IProduktDatenObjekt interface rather than a member of Accubloc
                // itself.
                return ((IProduktDatenObjekt)m_Tauscher).StandardLieferzeitInWochen;
            }
        }

        protected override bool HoleIstEuroventZertifiziert()
        {
            // An Accubloc is never reported as Eurovent certified, whatever its model or data.
            return false;
        }

        protected override bool HoleIstTüvZertifiziert()
        {
            // TÜV certification is printed only for the Light model type; every other model type
            // prints as not certified.
            return m_Tauscher.ModelType == AccublocTypen.AccublocModelType.Light;
        }

        protected override void HoleAllgemeineDaten(out string produkt, out string typ, out string preisMitWährung, out string totalPreis)
        {
            produkt = TextService.Get("Produkt.Accubloc");

            typ = AccublocUtilities.HoleAccublocTyp(m_Tauscher);
            // Only a unit price with currency is produced; the localized
            // "Allgemein.Ausdruck.PreisAnfragen" text is passed to the helper as its third
            // argument.
            preisMitWährung = AccublocUtilities.HolePreis(m_Tauscher, false, TextService.Get("Allgemein.Ausdruck.PreisAnfragen"));
            // Left null, so no total price is supplied for this product.
            totalPreis = null;
        }

        protected override void SchreibeAbmessungen()
        {
            // Writes a heading, then height, width, length and storage length, each converted for
            // display with 0 decimals through ConvertLengthToDisplayText.
            SchreibeZeile(Beschriftungsspalte1, TextTyp.Überschrift, TextService.Get("Allgemein.Ausdruck.Abmessungen"));
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungHöhe.Text"), ConvertLengthToDisplayText(AccublocUtilities.HoleHöhe(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungBreite.Text"), ConvertLengthToDisplayText(AccublocUtilities.HoleBreite(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungLänge.Text"), ConvertLengthToDisplayText(AccublocUtilities.HoleLänge(m_Tauscher), 0), true);
            SchreibeSpalte1(TextService.Get("frmMain.lblAbmessungSpeicherlänge.Text"), ConvertLengthToDisplayText(AccublocUtilities.HoleSpeicherlänge(m_Tauscher), 0), true);
            // A half-line gap separates the four lengths from the weight line; a full line follows
            // the weight.
            SchreibeZeile(0.5f);

            // "---" is handed to the weight helper together with the unit system manager.
            SchreibeSpalte1(TextService.Get("frmMain.lblGewicht.Text"), AccublocUtilities.HoleGewicht(UnitSystemManager, m_Tauscher, false, "---"), true);
            SchreibeZeile(1f);
        }

        protected override Image HoleBild()
        {
            Image bild = AccublocUtilities.HoleTauscherBild(m_Tauscher);
            return bild;
        }

        protected override void SchreibeEigenschaften()
        {
            // The properties block sits in the right half of the page: it starts one text gap to
            // the right of the middle line and every value is bounded by the right margin.
            float x = HoleMittelLinieX() + HoleAbstandVonText();
            float rechterRand = HoleRechtenRand();
            SchreibeZeile(x, TextTyp.Überschrift, TextService.Get("Accubloc.Ausdruck.Aufbau"));
            SchreibeSpalte(x, TextService.Get("Accubloc.Ausdruck.Anordnung"), HoleAnordnung(m_Tauscher), true, 0.0f, rechterRand);
            SchreibeSpalte(x, TextService.Get("frmMain.lblSpeichermaterial.Text") + ":", HoleSpeicherMaterial(m_Tauscher), true, 0.0f, rechterRand);
            SchreibeSpalte(x, TextService.Get("Accubloc.Ausdruck.VentilatorenAnordnung"), HoleVentilatorenAnordnung(m_Tauscher), true, 0.0f, rechterRand);

            // Environment level, pressures and flow type are always taken from
            // LinkerTauscherParameter, so the right case's environment is never printed in this
            // block.
            SchreibeUmgebungUndBerechnungsmethode(x, rechterRand, LinkerTauscherParameter.Umgebung.Level, LinkerTauscherParameter.Umgebung.Umgebungsdruck,
                LinkerTauscherParameter.Umgebung.DifferenzDruck, LinkerTauscherParameter.StromTyp);
        }

        protected override void SchreibeDichtheitsDaten()
        {
            // Delegates to the base overload with false.
            SchreibeDichtheitsDaten(false);
        }

        /// <summary>
        /// Liefert die Anordnung des Wärmetauschers als Text.
        /// </summary>
        /// <returns>Name</returns>
        private static String HoleAnordnung(Accubloc tauscher)
        {
            // Only a value equal to true gives the side-by-side text; anything else prints the
            // stacked airflow text.
            if (tauscher.AnordnungLiegend == true) return TextService.Get("Accubloc.Ausdruck.LuftströmeNebeneinander");
            else return TextService.Get("Accubloc.Ausdruck.LuftströmeÜbereinander");
        }

        // Accubloc Ventilatoren anordnung
        private static string HoleVentilatorenAnordnung(Accubloc tauscher)
        {
            // Only SaugseitigDruckseitig maps to its own text; every other arrangement value is
            // printed as SaugseitigSaugseitig.
            if (tauscher.VentilatorenAnordnung == AccublocTypen.VentilatorenAnordnung.SaugseitigDruckseitig)
                return TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigDruckseitig");
            else
                return TextService.Get("Accubloc.VentilatorenAnordnung.SaugseitigSaugseitig");
        }

        private static String HoleSpeicherMaterial(Accubloc tauscher)
        {
            // Only Aluminium has its own text; every other storage material value is printed as
            // the sorption variant.
            if (tauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium) return TextService.Get("Accubloc.SpeicherMaterial.Aluminium");
            else return TextService.Get("Accubloc.SpeicherMaterial.AluminiumSorption");
        }
    }
}
