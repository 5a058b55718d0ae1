/*
 * Base for export calculations that evaluate one exchanger family at a given plate spacing type,
 * edge type, width and gap velocity. Callers first set the operating conditions as properties: R,
 * differential pressure, inlet temperatures and humidities, LuftTyp and altitude. They then call
 * the abstract Berechne methods, which derived classes implement by building and computing an
 * exchanger from those properties. LuftTyp decides which air stream a given velocity or mass flow
 * refers to. HoleEffektiveLuftstromDichte supplies that stream's density for the mass-flow
 * conversions.
 */
using System.Collections.Generic;

namespace CalvoNor.Net.DatenExport {
    internal abstract class DatenExportStrategy {
        public DatenExportStrategy() {
            // R is the factor between the two streams' mass flows in the derived BerechneTauscher
            // methods. For example, Abluft at 1.0 with R 1.5 gives Aussenluft 1.5. It defaults to
            // 1, so both streams are equal until a caller sets it.
            this.R = 1;
        }

        /// <summary>
        /// Holt oder setzt das R im Bereich von 1.0 - 4.0
        /// </summary>
        public double R {
            get;
            set;
        }

        /// <summary>
        /// Holt oder setzt den Differenzdruck im Bereich von 0 - 2000 Pa
        /// </summary>
        public double DifferenzDruck {
            get;
            set;
        }

        /// <summary>
        /// Holt oder setzt die Eintritts-Aussenluftfeuchte in % Rh im Bereich von 1 - 99 %
        /// </summary>
        public double EintrittAussenluftRLF {
            get;
            set;
        }

        /// <summary>
        /// Holt oder setzt die Eintritts-Abluftfeuchte in % Rh im Bereich von 1 - 99 %
        /// </summary>
        public double EintrittAbluftRLF {
            get;
            set;
        }

        /// <summary>
        /// Holt oder setzt die Eintrittstemperatur der Aussenluft im Betrieb in °C im Bereich von -20 - 49 °C
        /// </summary>
        public double EintrittAussenluftTemperatur {
            get;
            set;
        }

        /// <summary>
        /// Holt oder setzt die Eintrittstemperatur der Abluft in °C im Bereich von 1 - 49 °C
        /// </summary>
        public double EintrittAbluftTemperatur {
            get;
            set;
        }

        public LuftTyp LuftTyp {
            get;
            set;
        }

        public double HöheÜberMeer {
            get;
            set;
        }

        public abstract string Name {
            get;
        }

        /// <summary>
        /// Tells callers whether widths are entered as AktiveBreite, the default here, or as
        /// Breite; GegenstromDatenExportStrategy overrides it.
        /// </summary>
        public virtual CalvoNor.Net._Core.DatenExport.BreitenEingabeMethode BreitenEingabeMethode {
            get {
                return _Core.DatenExport.BreitenEingabeMethode.AktiveBreite;
            }
        }

        /// <summary>
        /// Deduction added to the width for floor parts. It is zero here, so active and entered
        /// width coincide unless a subclass overrides this.
        /// </summary>
        public virtual double HoleAbzugFürBöden(int abstandTyp, int kantenTyp, double breite) {
            return 0;
        }

        public abstract List<string> HoleMöglichePlattenabstände();

        public abstract bool IstTypMöglich(int abstandTyp, int kantenTyp);

        public abstract List<string> HoleMöglicheKanten(int aktuellerAbstand);

        public abstract string HoleTypSchlüssel(int abstandTyp, int kantenTyp, double breite);

        public abstract double BerechneTrockenWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode);

        public abstract double BerechneDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool standardDruckverlust, EnvironmentMode environmentMode);

        public abstract double BerechneMassenstrom(int abstandTyp, int kantenTyp, double spaltGeschwindigkeit, double aktiveBreite);

        public abstract double BerechneRFZKurvenwert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, bool istSommerfall, EnvironmentMode environmentMode);

        public abstract double BerechnekWert(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode);

        public abstract double BerechneDruckverlustErhöhung(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode);

        /// <summary>
        /// Counterpart of BerechneDruckverlust: returns the gap velocity at which the chosen
        /// pressure loss equals druckVerlust.
        /// </summary>
        public abstract double BerechneSpaltGeschwindigkeitBeiDruckverlust(int abstandTyp, int kantenTyp, double aktiveBreite, double druckVerlust, bool standardDruckverlust, EnvironmentMode environmentMode);

        /// <summary>
        /// Counterpart of the velocity-to-flow rule behind BerechneMassenstrom, turning a volume
        /// flow back into a gap velocity.
        /// </summary>
        public abstract double BerechneSpaltGeschwindigkeitBeiVolumen(int abstandTyp, int kante, double aktiveBreite, double stdVolume);

        public abstract double BerechneFeuchtWirkungsgrad(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode);

        public abstract double BerechneRückfeuchtzahl(int abstandTyp, int kantenTyp, double aktiveBreite, double spaltGeschwindigkeit, EnvironmentMode environmentMode);

        /// <summary>
        /// Takes the inlet temperature and relative humidity of the stream named by LuftTyp,
        /// together with HöheÜberMeer. The density therefore belongs to the stream whose velocity
        /// is being given. Any LuftTyp other than Abluft uses the outdoor-air values.
        /// </summary>
        internal double HoleEffektiveLuftstromDichte() {
            double dichte;
            if (this.LuftTyp == LuftTyp.Abluft) {
                //Abluft
                dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(this.EintrittAbluftTemperatur, this.HöheÜberMeer, this.EintrittAbluftRLF);
            }
            else {
                //Aussenluft
                dichte = HXFormeln.BerechneDichteMitRelativerFeuchte(this.EintrittAussenluftTemperatur, this.HöheÜberMeer, this.EintrittAussenluftRLF);
            }
            return dichte;
        }
    }
}
