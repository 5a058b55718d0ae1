/*
 * Static helpers that turn an Accubloc's stored values into display results: a type code, a
 * picture, dimensions, weight and price text, and lists of notices raised by pressure-loss and
 * condensate thresholds. They also look up H constants by 100 mm height category, with optional
 * linear interpolation, and pick which of two exchangers supplies price and standard delivery
 * time. The two images are loaded from resources on first request and kept in static fields shared
 * by every caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using CalvoNor.Net.Properties;
using static CalvoNor.Net.AccublocTypen;

namespace CalvoNor.Net
{
	static class AccublocUtilities
	{
	    /// <summary>
	    /// Filled on the first request for the lying arrangement, then returned again on later
	    /// calls.
	    /// </summary>
	    private static Image m_Nebeneinander = null;

	    private static Image m_Übereinander = null;

	    public static string HoleAccublocTyp(Accubloc verwendeterTauscher)
		{
			// Aluminium storage material gives the prefix "AC"; any other material gives "AS".
			string material = (verwendeterTauscher.SpeicherMaterial == SpeicherMaterial.Aluminium) ? "AC" : "AS";
	        // L over 100, rounded and padded to two digits; for example, L = 1200 gives "12".
	        string breite = ((int) Math.Round(verwendeterTauscher.L / 100, 0)).ToString("00", CultureInfo.InvariantCulture);
            int dummyNum;
            // When AccublocTyp is not numeric, its text replaces the computed width segment
            // unchanged.
            if (! Int32.TryParse(verwendeterTauscher.AccublocTyp, NumberStyles.Any, CultureInfo.InvariantCulture, out dummyNum))
            {
                breite = verwendeterTauscher.AccublocTyp;
            }
            
            // A manual length of zero or more overrides the construction length, and a negative
            // value means none is set; HoleLänge applies the same rule.
            double accublocLänge = (verwendeterTauscher.LängeManuell >= 0.0) ? verwendeterTauscher.LängeManuell : verwendeterTauscher.Baulänge;

			// Example: aluminium, L 1200, Breite 675, Höhe 650 and length 300 give
			// "AC-0505.12.0600.0600.0300", because 75 is taken off the width and 50 off the
			// height.
			string typText = material
				+ "-"
				+ "0505"
				+ "."
				+ breite
				+ "."
				+ ((int) Math.Round(verwendeterTauscher.Breite - 75)).ToString("0000")
				+ "."
				+ ((int) Math.Round(verwendeterTauscher.Höhe - 50)).ToString("0000")
				+ "."
				+ ((int) Math.Round(accublocLänge)).ToString("0000");
			
			return typText;
		}

        /// <summary>
        /// A lying arrangement returns the side-by-side image, otherwise the stacked one.
        /// </summary>
        public static Image HoleTauscherBild(Accubloc verwendeterTauscher)
        {
            if (verwendeterTauscher.AnordnungLiegend)
            {
                if (m_Nebeneinander == null) m_Nebeneinander = Resources.accubloc_nebeneinander1;

                return m_Nebeneinander;
            }
            else
            {
                if (m_Übereinander == null) m_Übereinander = Resources.accubloc_übereinander;
                
                return m_Übereinander;
            }
        }

        public static double HoleBreite(Accubloc tauscher)
	    {
	        return  tauscher.Breite;
	    }

	    public static double HoleHöhe(Accubloc tauscher)
	    {
	        return tauscher.Höhe;
	    }

	    public static double HoleLänge(Accubloc tauscher)
	    {
            double accublocLänge = (tauscher.LängeManuell >= 0.0) ? tauscher.LängeManuell : tauscher.Baulänge;
	        
            return accublocLänge;
	    }

	    public static double HoleSpeicherlänge(Accubloc tauscher)
	    {
	        return tauscher.L;
	    }

        /// <summary>
        /// The list is returned empty, and neither parameter is read.
        /// </summary>
        public static List<Meldung> HoleAktuelleWarnungen(UnitSystemManager unitSystemManager, Accubloc tauscher)
        {
            List<Meldung> hinweise = new List<Meldung>();

            return hinweise;
        }

        public static List<Meldung> HoleAktuelleHinweise(Accubloc tauscher)
        {
            List<Meldung> hinweise = new List<Meldung>();

            // True only for the suction-side/pressure-side fan arrangement.
            bool saugseitigDurchAndererVentilatorDrucktet = tauscher.VentilatorenAnordnung == VentilatorenAnordnung.SaugseitigDruckseitig;
            //Zu hoher dPl
            bool zuHoherDif = tauscher.DruckverlustAbluft > 250 || tauscher.DruckverlustAussenluft > 250;

            if (saugseitigDurchAndererVentilatorDrucktet)
            {
                string text = TextService.Get("Accubloc.Ausdruck.VentilatorenWarnung.Beschreibung") + Environment.NewLine
                              + TextService.Get("Accubloc.Ausdruck.VentilatorenWarnung.Empfehlung");

                hinweise.Add(new Meldung((int)MeldungsId.SaugseitigDruckseitig, text, MeldungsTyp.Hinweis, null));
            }

            if (zuHoherDif)
            {
                hinweise.Add(new Meldung((int) MeldungsId.DruckverlustHinweis,
                                         TextService.Get("Accubloc.Ausdruck.DruckverlustWarnung"), MeldungsTyp.Hinweis,
                                         null));
            }
            
            // Either air side below 80 adds this notice. If one side is above 250 and the other
            // below 80, both pressure notices are added.
            if (tauscher.DruckverlustAbluft < 80 || tauscher.DruckverlustAussenluft < 80)
            {
                hinweise.Add(new Meldung((int) MeldungsId.NiedrigerDruckverlust,
                                                     TextService.Get("Allgemein.Meldungen.WarnungDruck"), MeldungsTyp.Hinweis,
                                                     null));
            }

            // Condensate above 0.05 adds the condensation notice; exactly 0.05 does not.
            if (tauscher.Kondensat > 0.05)
            {
                hinweise.Add(new Meldung((int)MeldungsId.Kondensation,
                                                     TextService.Get("Allgemein.Meldungen.Kondensation"), MeldungsTyp.Hinweis,
                                                     null));
            }

            return hinweise;
        }

        /// <summary>
        /// A set alternative project weight wins unless the calculated weight is requested.
        /// Otherwise a calculated weight that truncates to 0, such as 0.7, counts as missing and
        /// returns nichtVorhandenText. Weights are converted with 0 decimals.
        /// </summary>
        public static string HoleGewicht(UnitSystemManager unitSystemManager, Accubloc tauscher, bool berechnetesGewicht, string nichtVorhandenText)
        {
            string gewichtText=null;

            bool gewichtVorhanden = true;
            double gewicht = tauscher.Gewicht;

            if (tauscher.ProjektDaten.IstAlternativGewichtGesetzt() && !berechnetesGewicht)
            {
                gewicht = tauscher.ProjektDaten.AlternativGewicht;
            }
            else if ((int)tauscher.Gewicht ==0)
            {
                gewichtVorhanden = false;
            }

            if (gewichtVorhanden)
            {
                gewichtText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Weight, gewicht, true, 0);

            }
            else
            {
                gewichtText = nichtVorhandenText;
            }

            return gewichtText;
        }

        public static string HolePreis(Accubloc tauscher, bool berechneterPreis, string preisNichtVorhanden)
        {
            string preisText;
            // The alternative price is used only when it is positive and the calculated price is
            // not requested. Its currency also comes from the project data, so price and currency
            // always share one source.
            bool alternativPreisVorhanden = (tauscher.ProjektDaten.AlternativPreis > 0) && !berechneterPreis;
            double preis = alternativPreisVorhanden ? tauscher.ProjektDaten.AlternativPreis : tauscher.Preis;
            string preisWaehrung = alternativPreisVorhanden ? tauscher.ProjektDaten.Währung : tauscher.Währung;

            // A price of zero or less returns the placeholder. Otherwise 1234.5 becomes "1234.50"
            // in current-culture notation, followed by the currency.
            if (preis > 0)
            {
                preisText = preis.ToString("###0.00") + " " + preisWaehrung;
            }
            else
            {
                preisText = preisNichtVorhanden;
            }

            return preisText;
        }

	    /// <summary>
	    /// Returns null when the height's category key is missing. With an exact hit, where the
	    /// height rounds to the key, or with interpolation off, the table value is returned.
	    /// Otherwise the value is interpolated toward key + 100, and that key must also exist.
	    /// Example: height 1050 with 2.0 at 1000 and 3.0 at 1100 gives 2.0 + 1.0 × 0.5 = 2.5.
	    /// </summary>
	    public static double? HoleHKonstante(IDictionary<int, double> HKonstanten, double höheInMillimeter, bool interpolieren) {
	        int hKey = HoleHöhenkategorie(höheInMillimeter);
	        double hKonstanteWert;
	        if (!HKonstanten.TryGetValue(hKey, out hKonstanteWert)) return null;
	        if (Convert.ToInt32(hKey) == Convert.ToInt32(höheInMillimeter) || !interpolieren) return hKonstanteWert;

	        double hKonstanteNaechsterWert;
	        int hoeheNaechsterKey = hKey + 100;
	        if (!HKonstanten.TryGetValue(hoeheNaechsterKey, out hKonstanteNaechsterWert)) return null;
	        return hKonstanteWert + (hKonstanteNaechsterWert - hKonstanteWert)*((höheInMillimeter - hKey)/100);
	    }

	    /// <summary>
	    /// Categories start at 900 and rise in steps of 100 while the height reaches the next step.
	    /// Any height below 1000, including negative ones, gives 900; 1050 gives 1000, and 1100
	    /// gives 1100.
	    /// </summary>
	    public static int HoleHöhenkategorie(double höhe) {
	        int kategorie = 900;
            const int steps = 100;
	        while (höhe >= kategorie + steps) {
	            kategorie += steps;
	        }

	        return kategorie;
	    }

	    /// <summary>
	    /// If one argument is null, the other is returned, so two nulls give null. A calculated
	    /// non-standard exchanger is preferred, and tauscher1 is checked first.
	    /// </summary>
	    public static Accubloc HoleTauscherFürPreisUndStdLieferzeit(Accubloc tauscher1, Accubloc tauscher2)
		{
			if (tauscher1 == null)
			{
				return tauscher2;
			}
			else if (tauscher2 == null)
			{
				return tauscher1;
			}

			Accubloc berechneterTauscher = HoleBerechnetenNichtStandardTauscher(tauscher1, tauscher2);

            if (berechneterTauscher == null)
            {
                // Without a calculated non-standard exchanger, tauscher1 is chosen unless only
                // tauscher2 is calculated. For example, neither calculated gives tauscher1, and
                // only tauscher2 calculated gives tauscher2.
                if (tauscher1.Berechnet || !tauscher2.Berechnet)
                {
                    berechneterTauscher = tauscher1;
                }
                else
                {
                    berechneterTauscher = tauscher2;
                }
            }

            return berechneterTauscher;
        }

        public static int HoleMaximalenDifferenzDruckWert(Accubloc accubloc)
	    {
	        // Returns the same value whatever exchanger is passed.
	        return 1500;
	    }

        /// <summary>
        /// Cast to int when passed as the id of a Meldung.
        /// </summary>
        public enum MeldungsId
        {
            NiedrigerDruckverlust = 1,
            EinfrierGefahr = 2,
            SaugseitigDruckseitig = 3,
            DruckverlustHinweis = 4,
            Kondensation = 5
        }

		/// <summary>
		/// Checks tauscher1 first, so when both are calculated non-standard exchangers, tauscher1
		/// wins.
		/// </summary>
		private static Accubloc HoleBerechnetenNichtStandardTauscher(Accubloc tauscher1, Accubloc tauscher2)
		{
			if (tauscher1.Berechnet && !AccublocBerechnungen.IstStandardAccubloc(tauscher1))
			{
				return tauscher1;
			}
			else if (tauscher2.Berechnet && !AccublocBerechnungen.IstStandardAccubloc(tauscher2))
			{
				return tauscher2;
			}

			return null;
		}

	    /// <summary>
	    /// The temperature text fills the {0} placeholder of the localized format. Without a unit
	    /// manager, the raw value is written in current-culture notation with a "°C" suffix.
	    /// </summary>
	    private static string HoleAnzeigeTextMitTemp(UnitSystemManager unitSystemManager, string formatTextId, double maxTemperatur)
	    {
	        string maxTemperaturText;
	        if (unitSystemManager != null)
	        {
	            maxTemperaturText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Temperature,
	                                                                       maxTemperatur, true, -1);
	        }
	        else
	        {
	            maxTemperaturText = maxTemperatur.ToString(CultureInfo.CurrentCulture) + "°C";
	        }

	        return string.Format(TextService.Get(formatTextId), maxTemperaturText);
	    }
	}
}
