using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using CalvoNor.Net;

namespace CalvoNor.Net
{
    static class AccublocUtilities
    {
        /**
      * Enumeration, mit der die Meldungen identifiziert werden können.
      */
        public enum MeldungsId
        {
            NiedrigerDruckverlust = 1,
            EinfrierGefahr = 2,
            SaugseitigDruckseitig = 3,
            DruckverlustHinweis = 4,
            Kondensation = 5
        }

        #region Hinweise

        /**
         * Methode, mit der die Typbezeichnung für einen Accubloc ermittelt werden kann.
         */
        public static string HoleAccublocTyp(Accubloc verwendeterTauscher)
        {
            string Anfang = verwendeterTauscher.SpeicherMaterial == AccublocTypen.SpeicherMaterial.Aluminium
                                ? "AC"
                                : "AS";
            AccublocTypInfo Infos = AccublocTypInfo.Create(verwendeterTauscher.AccublocTyp, verwendeterTauscher.SpeicherMaterial);
            // A negative manual length means none was set; zero counts as a manual length.
            double Baulänge = verwendeterTauscher.LängeManuell >= 0
                                  ? verwendeterTauscher.LängeManuell
                                  : verwendeterTauscher.Baulänge;
            string Speicherlänge = (Infos.SpeicherlängeInMillimeter / 100).ToString(CultureInfo.InvariantCulture);
            // The plate spacing code is written twice in the type code.
            string PlattenAbstand = "-" + Infos.PlattenAbstandCode + Infos.PlattenAbstandCode;
            // Builds the code as prefix-spacing.lengthType.width.height.length, e.g. width 675,
            // height 550 and length 1200 give ".0600.0500.1200" at the end. Math.Round rounds
            // halves to even, and "0000" pads to four digits but never truncates longer values.
            string Ergebnis = Anfang + PlattenAbstand + "." +
                              Speicherlänge + Infos.Grundtyp + "."
                              + ((int)System.Math.Round(verwendeterTauscher.Breite - 75)).ToString("0000") + "."
                              + ((int)System.Math.Round(verwendeterTauscher.Höhe - 50)).ToString("0000") + "."
                              + ((int)System.Math.Round(Baulänge)).ToString("0000");
            return Ergebnis;
        }

        /// <summary>
        /// The large exchanger hint applies only to non-normal sizes in the upright arrangement.
        /// </summary>
        public static bool MitGrosserTauscherHinweis(Accubloc accubloc)
        {
            return AccublocBerechnungen.HoleAccublocGrösse(accubloc) != AccublocBerechnungen.AccublocGrösse.Einmotorig
                   && !accubloc.AnordnungLiegend;
        }

        public static Image HoleTauscherBild(Accubloc verwendeterTauscher)
        {
            string ImageName = "accubloc";
            #region Bildnamen aufbauen
            if (verwendeterTauscher.AnordnungLiegend)
            {
                ImageName += "_nebeneinander";
            }
            else
            {
                ImageName += "_übereinander";
            }
            AccublocBerechnungen.AccublocGrösse grösse = AccublocBerechnungen.HoleAccublocGrösse(verwendeterTauscher);
            if (grösse != AccublocBerechnungen.AccublocGrösse.Einmotorig)
            {
                ImageName += "_gross";
            }
            // Every language other than German uses the English picture.
            if (String.Compare(TextService.Instance.CurrentLanguage.TwoLetterIsoCode, "de",
                               StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                ImageName += "_de";
            }
            else
            {
                ImageName += "_en";
            }
            #endregion
            // Resource names look like "accubloc_übereinander_gross_de"; ResourceManager.GetObject
            // returns null when no resource has that name.
            return (Image)Properties.Resources.ResourceManager.GetObject(ImageName, Properties.Resources.Culture);

        }

        /**
         * Breite des Accubloc.
         * @param tauscher Accubloc.
         * @return Breite in Millimeter
         */
        public static double HoleBreite(Accubloc tauscher)
        {
            return tauscher.Breite;
        }

        /**
         * Höhe des Accubloc.
         * @param tauscher Accubloc.
         * @return Höhe in Millimeter
         */
        public static double HoleHöhe(Accubloc tauscher)
        {
            return tauscher.Höhe;
        }

        /**
         * Länge des Accubloc.
         * @param tauscher Accubloc.
         * @return Länge in Millimeter
         */
        public static double HoleLänge(Accubloc tauscher)
        {
            // Same length rule as the type code: a negative manual length falls back to the built
            // length.
            return tauscher.LängeManuell >= 0 ? tauscher.LängeManuell : tauscher.Baulänge;
        }

        /**
         * Speicherlänge des Accubloc.
         * @param tauscher Accubloc.
         * @return Länge in Millimeter
         */
        public static double HoleSpeicherlänge(Accubloc tauscher)
        {
            return tauscher.L;
        }

        /**
          * Methode, mit der die aktuellen Warnungen für einen Accubloc ermittelt werden können.
          */
        public static List<Meldung> HoleAktuelleWarnungen(UnitSystemManager unitSystemManager, Accubloc tauscher)
        {
            return new List<Meldung>();
        }

        /**
          * Methode, mit der die aktuellen Hinweise für einen Accubloc ermittelt werden können.
          */
        public static List<Meldung> HoleAktuelleHinweise(Accubloc tauscher)
        {
            List<Meldung> Ergebnis = new List<Meldung>();

            bool SaugseitigDruckseitigerBetrieb = tauscher.VentilatorenAnordnung == AccublocTypen.VentilatorenAnordnung.SaugseitigDruckseitig;
            // Both thresholds are strict and apply to either air side, so one side above 250 and
            // the other below 80 produces both hints.
            bool HoherDruckverlust = tauscher.DruckverlustAbluft > 250 || tauscher.DruckverlustAussenluft > 250;

            if (SaugseitigDruckseitigerBetrieb)
            {
                string Beschreibung = TextService.Get("Accubloc.Ausdruck.VentilatorenWarnung.Beschreibung")
                                      + Environment.NewLine
                                      + TextService.Get("Accubloc.Ausdruck.VentilatorenWarnung.Empfehlung");
                Meldung HinweisMeldung = new Meldung((int)MeldungsId.SaugseitigDruckseitig, Beschreibung,
                                                     MeldungsTyp.Hinweis);
                Ergebnis.Add(HinweisMeldung);
            }
            if (HoherDruckverlust == true)
            {
                Meldung HinweisMeldung = new Meldung((int)MeldungsId.DruckverlustHinweis,
                                                     TextService.Get("Accubloc.Ausdruck.DruckverlustWarnung"),
                                                     MeldungsTyp.Hinweis);
                Ergebnis.Add(HinweisMeldung);
            }
            // Checked independently of the high-loss case, so the hints always appear in the order
            // fan layout, high loss, low loss, condensate.
            if (tauscher.DruckverlustAbluft < 80 || tauscher.DruckverlustAussenluft < 80)
            {
                Meldung HinweisMeldung = new Meldung((int)MeldungsId.NiedrigerDruckverlust,
                                                     TextService.Get("Allgemein.Meldungen.WarnungDruck"),
                                                     MeldungsTyp.Hinweis);
                Ergebnis.Add(HinweisMeldung);
            }
            // Strictly greater than 0.05; exactly 0.05 gives no hint.
            if (tauscher.Kondensat > 0.05)
            {
                Meldung HinweisMeldung = new Meldung((int)MeldungsId.Kondensation,
                                                     TextService.Get("Allgemein.Meldungen.Kondensation"),
                                                     MeldungsTyp.Hinweis);
                Ergebnis.Add(HinweisMeldung);
            }

            return Ergebnis;
        }
        #endregion Hinweise

        public static string HoleGewicht(UnitSystemManager unitSystemManager, Accubloc tauscher,
                                         bool berechnetesGewicht, string nichtVorhandenText)
        {
            string Ergebnis = null;

            bool GewichtKannAngezeigtWerden = true;
            double GesuchtesGewicht = tauscher.Gewicht;
            // A set alternative weight is used whenever the calculated weight is not requested,
            // even if the calculated weight is zero.
            if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() && berechnetesGewicht == false)
            {
                GesuchtesGewicht = tauscher.ProjektDaten.AlternativGewicht;
            }
            else if ((int)tauscher.Gewicht == 0)
            {
                // The int cast truncates, so calculated weights below 1, such as 0.7, count as
                // missing and give the fallback text.
                GewichtKannAngezeigtWerden = false;
            }

            if (GewichtKannAngezeigtWerden)
            {
                Ergebnis = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, GesuchtesGewicht);
            }
            else
            {
                Ergebnis = nichtVorhandenText;
            }

            return Ergebnis;
        }

        /**
          * Methode, mit der der Preis des Accubloc geholt werden kann.
  
          * @param berechneterPreis Gibt an, ob der berechnete oder der alternative Preis ermittelt wird.
                (false => alternativer Preis)
          * @return Text mit Preis, sonst preisNichtVorhanden.
          */
        public static string HolePreis(Accubloc tauscher, bool berechneterPreis, string preisNichtVorhanden)
        {
            string Ergebnis;
            // The alternative price is only used when it is above zero and the calculated price
            // was not requested; the currency always comes from the same source as the price.
            bool AlternativePreiseVerwendenFalls0 = tauscher.ProjektDaten.AlternativPreis > 0
                                                                    && berechneterPreis == false;
            double Preis = AlternativePreiseVerwendenFalls0 ? tauscher.ProjektDaten.AlternativPreis : tauscher.Preis;
            string Währung = AlternativePreiseVerwendenFalls0 ? tauscher.ProjektDaten.Währung : tauscher.Währung;

            // Zero or negative prices give the fallback text.
            if (Preis > 0)
            {
                // Formatting follows the current culture, so 1234.5 may show as "1234.50" or
                // "1234,50", with no thousands separator.
                Ergebnis = Preis.ToString("###0.00") + " " + Währung;
            }
            else
            {
                Ergebnis = preisNichtVorhanden;
            }

            return Ergebnis;
        }

        /**
  	 * Methode, mit der die Konstante herauskommt, die nötwendig ist, um die Baulänge zu bestimmen.
  	 */
        public static double? HoleHKonstante(IDictionary<int, double> HKonstanten, double höheInMillimeter, bool interpolieren)
        {
            int Höhenkategorie = HoleHöhenkategorie(höheInMillimeter);

            // The exact-height check below uses Convert.ToInt32, which rounds to nearest, so a
            // height like 1000.4 returns the table value unchanged and the next category is not
            // needed.
            double StandardKonstante;
            if (HKonstanten.TryGetValue(Höhenkategorie, out StandardKonstante) == false)
                return null;

            // Falls die Höhe genau die Standardhöhe hat, dann muss nicht interpoliert werden.
            if (Höhenkategorie == System.Convert.ToInt32(höheInMillimeter) || interpolieren == false)
                return StandardKonstante;

            // KLärung, ob die Höhenkategorie den minimalen oder den maximalen Wert hat.
            double NächsteKonstante;
            // Interpolation needs the key exactly 100 above the category; without it the result is
            // null even though the category itself exists.
            int DarauffolgendeHöhe = Höhenkategorie + 100;
            if (HKonstanten.TryGetValue(DarauffolgendeHöhe, out NächsteKonstante) == false)
                return null;

            // Linear interpolation between this category and the next one 100 mm higher. Example:
            // table {1000: 2.0, 1100: 3.0}, height 1040 gives 2.0 + (3.0 - 2.0) * 0.4 = 2.4.
            return StandardKonstante + (NächsteKonstante - StandardKonstante) * ((höheInMillimeter - Höhenkategorie) / 100);
        }


        /**
	   * Methode, mit der die Höhenkategorie ermittelt werden kann.
	   * 
	   * @param höhe Höhe, zu der die Kategorien gesucht werden.
	   * @return Kategorie, in der die Höhe liegt.
	   */
        public static int HoleHöhenkategorie(double höhe)
        {
            // Rounds down to a multiple of 100 with 900 as the lowest category. Examples: 1250
            // gives 1200, 1100 gives 1100, 850 gives 900, and NaN gives 900.
            int Ergebnis = 900;
            while (höhe >= Ergebnis + 100)
            {
                Ergebnis += 100;
            }

            return Ergebnis;
        }

        /**
        * Methode, mit der der Accubloc geholt werden kann, der für das Bestimmen des Preises oder der Lieferzeit wichtig ist.
        * @return Accubloc, der für den Preis und die Standardlieferzeit verwendet werden soll. Null falls kein Tauscher angegeben wurde.
        */
        public static Accubloc HoleTauscherFürPreisUndStdLieferzeit(Accubloc tauscher1, Accubloc tauscher2)
        {
            // Returns null only when both exchangers are null.
            if (tauscher1 == null)
            {
                return tauscher2;
            }
            if (tauscher2 == null)
            {
                return tauscher1;
            }

            // Priority: a calculated non-standard exchanger first, then the first exchanger unless
            // only the second one is calculated.
            Accubloc Ergebnis = HoleBerechnetenNichtStandardTauscher(tauscher1, tauscher2);
            if (Ergebnis == null)
            {
                // If both or neither are calculated, the first exchanger is chosen.
                if (tauscher1.Berechnet || tauscher2.Berechnet == false)
                {
                    Ergebnis = tauscher1;
                }
                else
                {
                    Ergebnis = tauscher2;
                }
            }

            return Ergebnis;
        }

        /**
        * Methode, um den maximalen Druckverlust zu holen, der für den angegebenen Accubloc verwendet werden 
        * darf.
        * 
        * Alle Druckverlustangaben erfolgen in Pascal (Pa).
        * 
        * @param accubloc Accubloc, für den der maximal erlaubte Druckverlust ermittelt werden soll.
        * @return Maximal erlaubter Druckverlust.
        */
        public static int HoleMaximalenDifferenzDruckWert(Accubloc accubloc)
        {
            return 1500;
        }

        /**
        * Methode, mit der ein berechneter Nicht-Standard-Tauscher geholt werden kann. Existiert keiner der
        * angegebenen Accubloc der berechnet wurde, so wird null zurückgegeben.
        */
        static Accubloc HoleBerechnetenNichtStandardTauscher(Accubloc tauscher1, Accubloc tauscher2)
        {
            // The first exchanger is checked first, so it wins when both are calculated
            // non-standard units.
            if (tauscher1.Berechnet)
            {
                if (AccublocBerechnungen.IstStandardAccubloc(tauscher1) == false)
                {
                    return tauscher1;
                }
            }
            if (tauscher2.Berechnet)
            {
                if (AccublocBerechnungen.IstStandardAccubloc(tauscher2) == false)
                {
                    return tauscher2;
                }
            }
            return null;
        }

        static string HoleAnzeigeTextMitTemp(UnitSystemManager unitSystemManager, string formatTextId, double maxTemperatur)
        {
            string Temperatur;

            if (unitSystemManager != null)
            {
                Temperatur = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature, maxTemperatur, true, -1);
            }
            else
            {
                Temperatur = maxTemperatur.ToString(CultureInfo.CurrentCulture) + "°C";
            }
            return string.Format(TextService.Get(formatTextId), Temperatur);
        }
    }
}
