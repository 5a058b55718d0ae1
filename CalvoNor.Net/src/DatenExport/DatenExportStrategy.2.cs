/*
 * Abstract base for the per-construction calculation strategies of the data export. Callers first
 * set the shared inlet conditions on its properties: temperatures, relative humidities, altitude,
 * the reference air stream and the ratio R. They then query plate spacings, edges, type keys and
 * performance values for a spacing type, an edge type, an active width and a gap velocity.
 * Subclasses implement the abstract calculations. The base supplies the default width input
 * method, a zero floor deduction, and the density of the reference inlet stream, which subclasses
 * use to turn a volume flow into a mass flow.
 */
using System.Collections.Generic;
using CalvoNor.Net._Core.DatenExport;

namespace CalvoNor.Net.DatenExport
{
    internal abstract class DatenExportStrategy
    {
        public DatenExportStrategy()
        {
            // R starts at 1 so both streams get the same mass flow. With Abluft as reference, the
            // subclasses multiply the outdoor stream by R; otherwise they divide the exhaust
            // stream by R.
            R = 1;
        }

        public double R { get; set; }

        public double EintrittAussenluftRLF { get; set; }

        public double EintrittAbluftRLF { get; set; }

        public double EintrittAussenluftTemperatur { get; set; }

        public double EintrittAbluftTemperatur { get; set; }

        /// <summary>
        /// Selects the inlet stream whose temperature and humidity give the density, and whose
        /// pressure drop is reported. Every value other than Abluft is treated as the outdoor air
        /// stream.
        /// </summary>
        public LuftTyp LuftTyp { get; set; }

        public double HöheÜberMeer { get; set; }

        /// <summary>
        /// Default width input is the active width; the counterflow strategy overrides this with
        /// the total width.
        /// </summary>
        public virtual BreitenEingabeMethode BreitenEingabeMethode
        {
            get
            {
                return BreitenEingabeMethode.AktiveBreite;
            }
        }

        /// <summary>
        /// Default deduction of zero, so the total width equals the active width unless a subclass
        /// overrides this.
        /// </summary>
        public virtual double HoleAbzugFürBöden(int abstandTyp, int kantenTyp, double breite)
        {
            return 0;
        }

        /// <summary>
        /// Der Name der gewählten Konstruktion.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Liefert alle möglichen Plattenabstände.
        /// </summary>
        public abstract List<string> HoleMöglichePlattenabstände();

        /// <summary>
        /// Liefert zu einem gegebenen Plattenabstand alle möglichen Kantenlängen.
        /// </summary>
        public abstract List<string> HoleMöglicheKanten(int aktuellerAbstand);

        /// <summary>
        /// Prüft, ob eine Tauscher-Kombination möglich ist.
        /// </summary>
        public abstract bool IstTypMöglich(int abstandTyp, int kantenTyp);

        /// <summary>
        /// Liefert den Schlüssel für einen gegebenen Typ
        /// </summary>
        public abstract string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double breite);

        public abstract double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit);

        /// <summary>
        /// standardDruckverlust selects the pressure drop at standard conditions instead of the one
        /// at the actual inlet conditions.
        /// </summary>
        public abstract double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust);
        /// <summary>
        /// Unlike the neighbouring methods, the gap velocity comes before the active width here.
        /// </summary>
        public abstract double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite);
        public abstract double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall);

        /// <summary>
        /// Berechnet den k-Wert
        /// </summary>
        public abstract double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit);

        /// <summary>
        /// Berechnet die nötige Spaltgeschwindigkeit für eine Tauscherkombination bei vorgegebenem Druckverlust.
        /// </summary>
        public abstract double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust);

        /// <summary>
        /// stdVolume is a volume flow; implementations divide it by the face area and by 3600 and
        /// return twice the resulting velocity.
        /// </summary>
        public abstract double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double stdVolume);

        public abstract double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit);

        public abstract double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit);

        /// <summary>
        /// Density of the reference stream, computed by HXFormeln from that stream's inlet
        /// temperature, its relative humidity and the altitude. Abluft uses the exhaust inlet
        /// values; any other LuftTyp uses the outdoor air inlet values.
        /// </summary>
        internal double HoleEffektiveLuftstromDichte()
        {
            double dichte;
            if (LuftTyp == LuftTyp.Abluft)
            {
                dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(EintrittAbluftTemperatur, HöheÜberMeer, EintrittAbluftRLF);
            }
            else
            {
                dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(EintrittAussenluftTemperatur, HöheÜberMeer, EintrittAussenluftRLF);
            }
            return dichte;
        }
    }
} // Ende Namensraum
