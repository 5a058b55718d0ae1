using static CalvoNor.Net.AllgemeineTypen;

namespace CalvoNor.Net
{
    /// <summary>
    /// Zuständig für die Parameter die als Eingabe für einen Tauscher dienen
    /// </summary>
    class TauscherParameter
    {
        public VolumenstromTyp StromTyp { get; set; }

        /// <summary>
        /// Parameter welche nur Auswirkungen auf der Außenluft haben.
        /// </summary>
        public LuftTyp Aussenluft { get; private set; }
        /// <summary>
        /// Parameter welche nur Auswirkungen auf der Abluft haben.
        /// </summary>
        public LuftTyp Abluft { get; private set; }
        /// <summary>
        /// Parameter welche Auswirkungen auf den gesamten Tauscher haben.
        /// </summary>
        public UmgebungsParamter Umgebung { get; private set; }

        /// <summary>
        /// COnstructor
        /// </summary>
        public TauscherParameter()
        {
            // Umgebung must exist first because both streams take its HX. They get the same
            // instance, so Level, Umgebungsdruck and Init act on outside air and extract air at
            // once.
            Umgebung = new UmgebungsParamter();
            // The two streams are separate LuftTyp objects. Only the HX is shared.
            Aussenluft = new LuftTyp( Umgebung.HX );
            Abluft = new LuftTyp( Umgebung.HX );
        }

        #region private classen

        /// <summary>
        /// Enthält die gemeinsamen Parameter die für den Tauscher wichtig sind.
        /// </summary>
        internal class UmgebungsParamter
        {
            /// <summary>
            /// Created once per UmgebungsParamter and never replaced, since the setter is private.
            /// The references held by the inlet parameters therefore stay valid.
            /// </summary>
            public HX HX { get; private set; }
            public double DifferenzDruck { get; set; }

            public UmgebungsParamter()
            {
                HX = new HX(AllgemeineParameter.level);
                // Not stored in HX, so it has no effect on the humidity or enthalpy calculations
                // of the streams.
                DifferenzDruck = 0;
            }


            /// <summary>
            /// Verweist auf die Höhenlage.
            /// </summary>
            public double Level
            {
                // There is no storage of its own. Reads and writes go straight to the shared HX.
                get { return HX.Level; }
                set { HX.Level = value; }
            }

            /// <summary>
            /// Verweist auf den Umgebungsdruck.
            /// </summary>
            public double Umgebungsdruck
            {
                get { return HX.P0; }
                set { HX.P0 = value; }
            }

            /// <summary>
            /// Setzt alle umgebungsparamter
            /// </summary>
            internal void Init(double level, double p0)
            {
                // Both values land on the shared HX. Every calculation run afterwards, for either
                // stream, uses the new altitude and pressure.
                HX.p0 = p0;
                HX.level = level;
            }
        }

        /// <summary>
        /// Beschreibt die Parameter eines Luftstromes
        /// </summary>
        internal abstract class StromParameter
        {
            /// <summary>
            /// Temperatur des Stromes
            /// </summary>
            public double Temperatur { get; set; }
            /// <summary>
            /// Dichte des Stromes.
            /// </summary>
            public double Dichte { get; set; }
            /// <summary>
            /// Relative Feuchte des Stromes.
            /// </summary>
            public double RelativeFeuchte { get; set; }
            /// <summary>
            /// Anteil Wasser pro Luft.
            /// </summary>
            public double AbsoluteFeuchte { get; set; }
            /// <summary>
            /// Feuchttemperatur des Stromes.
            /// </summary>
            public double FeuchtTemperatur { get; set; }
            /// <summary>
            /// Enthalpie des Stromes.
            /// </summary>
            public double Enthalpie { get; set; }
        }

        /// <summary>
        /// Enthält alle für die Rechnung notwendigen Eingabewerte
        /// </summary>
        internal class EintrittsParameter : StromParameter
        {
            /// <summary>
            /// Only a reference. Whatever altitude and pressure the HX holds when BerechneEnthalpie
            /// runs are what apply.
            /// </summary>
            private HX m_HX;

            public EintrittsParameter( HX hx )
            {
                m_HX = hx;
            }

            /// <summary>
            /// Geforderter Luftertrag
            /// </summary>
            public double Menge { get; set; }
            /// <summary>
            /// Volumenstrom des Luftstromes.
            /// </summary>
            public double Volumenstrom { get; set; }
            /// <summary>
            /// Masse des Luftstromes.
            /// </summary>
            public double Massenstrom { get; set; }


            #region Rechnungen

            /// <summary>
            /// Humidity comes first because the enthalpy is computed from it.
            /// </summary>
            public void BerechneEnthalpie()
            {
                // With RelativeFeuchte at 0 or below, AbsoluteFeuchte keeps the value the caller
                // set, so a stream can be given by absolute humidity. With both at 0, the result
                // is the dry-air enthalpy at Temperatur.
                if( RelativeFeuchte > 0 )
                {
                    AbsoluteFeuchte = m_HX.FeuchteBerechnenAusTempUndRLF( Temperatur, RelativeFeuchte );
                }
                // Always recomputed, so any value assigned to Enthalpie beforehand is overwritten.
                Enthalpie = m_HX.EnthalpieAusTempUndFeuchte( Temperatur, AbsoluteFeuchte );
            }


            #endregion

        }

        /// <summary>
        /// Enthält die Parameter welche Auswirkungen auf den Austrittsstrom haben.
        /// </summary>
        internal class AustrittsParameter : StromParameter
        {
            /// <summary>
            /// Volumenstrom des Luftstromes.
            /// </summary>
            public double Volumenstrom { get; set; }
            /// <summary>
            /// Masse des Luftstromes.
            /// </summary>
            public double Massenstrom { get; set; }
        }

        /// <summary>
        /// Ausgabe des Tauschers
        /// </summary>
        internal class ErgebnisParameter
        {
            /// <summary>
            /// Die Rückwärmezahl bei Feuchter Luft
            /// </summary>
            public double RückwärmezahlFeucht { get; set; }
            /// <summary>
            /// Die Rückwärmezahl bei Trockener Luft
            /// </summary>
            public double RückwärmezahlTrocken { get; set; }
            /// <summary>
            /// Die Rückwärmezahl des Tauschers
            /// </summary>
            public double Rückwärmezahl { get { return RückwärmezahlTrocken; } }
            /// <summary>
            /// Die Rückfeuchtezahl des Tauschers
            /// </summary>
            public double Rückfeuchtzahl { get; set; }
            /// <summary>
            /// Der Druckverlust des Tauschers
            /// </summary>
            public double Druckverlust { get; set; }
            /// <summary>
            /// Der Standard Druckverlust bei Luft bei 20°(für die Komfortunterstützung benötigt).
            /// </summary>
            public double StandardDruckverlust { get; set; }
            /// <summary>
            /// Die Leistung des Tauschers 
            /// </summary>
            public double Leistung { get; set; }
            /// <summary>
            /// Die Luftgeschwindigkeit.
            /// </summary>
            public double Geschwindigkeit { get; set; }
            /// <summary>
            /// Die Menge der kondensierenden Feuchtigkeit.
            /// </summary>
            public double Kondensation { get; set; }
            /// <summary>
            /// Die Latente Effektivität des Tauschers.
            /// </summary>
            public double LatenteEffektivität { get; set; }
            /// <summary>
            /// Die Enthalpie Effektivität des Tauschers.
            /// </summary>
            public double TotalEffektivität { get; set; }
            /// <summary>
            /// Die Sensible (Temperatur) Effektivität bei Feuchter Luft
            /// </summary>
            public double SensibleEffektivitätFeucht { get; set; }
            /// <summary>
            /// Die Sensible (Temperatur) Effektivität bei Trockener Luft
            /// </summary>
            public double SensibleEffektivitätTrocken { get; set; }
            /// <summary>
            /// Die Sensible (Temperatur) Effektivität des Tauschers
            /// </summary>
            public double SensibleEffektivität { get { return SensibleEffektivitätTrocken; } }
            /// <summary>
            /// Die Luftabkühlung am Austritt Außenluft. POLY PROTECH.
            /// </summary>
            public double AussenluftAbkühlung { get; set; }
            /// <summary>
            /// Der Benötigte Wasserstrom in Liter Wasser pro Sekunde.
            /// </summary>
            public double Wasserbedarf { get; set; }
            /// <summary>
            /// Die Hygieneklasse gemäß der Norm EN13053
            /// </summary>
            public int HKlasse { get; set; }
            /// <summary>
            /// Die Leistungs Effizienz des Tauschers.
            /// </summary>
            public double LeistungsEffizienz { get; set; }

            /// <summary>
            /// Ist der Tauscher laut ErP 2018 zulässig?
            /// </summary>
            public bool? IstErp2018Erfüllt { get; set; }

            /// <summary>
            /// Die thermische Effizienz nach ErP 2018
            /// </summary>
            public double? ThermischeEffizienzErp2018 { get; set; }

            /// <summary>
            /// Die Erhöhung des Druckverlusts wegen des Telerpe(V) Schalldämpfers (in % des Auslegungsdruckverlusts)
            /// </summary>
            public double DruckverlusterhöhungProzent { get; set; }

            /// <summary>
            /// Die Erhöhung des Druckverlusts wegen des Telerpe(V) Schalldämpfers (in Pa oder Inch)
            /// </summary>
            public double DruckverlusterhöhungAbsolut { get; set; }

            /// <summary>
            /// Die Dichtigkeit des Tauschers in % nach ErP OACF.
            /// </summary>
            public double DichtigkeitOACF { get; set; }

            /// <summary>
            /// Die Dichtigkeit des Tauschers in % nach ErP EATR.
            /// </summary>
            public double DichtigkeitEATR { get; set; }

            /// <summary>
            /// Die Nettovolumen der Zuluft von RLT-Geräten.
            /// </summary>
            public double NettoZuluftVolumen { get; set; }
        }

        /// <summary>
        /// Beschreibt einen Luftstrom durch einen Tauscher.
        /// </summary>
        internal class LuftTyp
        {
            /// <summary>
            /// Die Eintrittsparameter.
            /// </summary>
            public EintrittsParameter Eintritt { get; private set; }
            /// <summary>
            /// Die Austrittsparameter.
            /// </summary>
            public AustrittsParameter Austritt { get; private set; }
            /// <summary>
            /// Die Ergebnisparameter.
            /// </summary>
            public ErgebnisParameter Ergebnis { get; private set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="hx"></param>
            public LuftTyp( HX hx )
            {
                // Only the inlet receives the HX, because only it performs calculations. The
                // outlet and the result are plain value holders whose numbers start at 0.
                Eintritt = new EintrittsParameter( hx );
                Austritt = new AustrittsParameter();
                // In the result, Rückwärmezahl and SensibleEffektivität only mirror the Trocken
                // values, so the Feucht values must be read directly. IstErp2018Erfüllt and
                // ThermischeEffizienzErp2018 start as null, which is a separate state from false
                // or 0.
                Ergebnis = new ErgebnisParameter();
            }
        }

        #endregion
    }
}
