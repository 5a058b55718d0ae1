/*
 * Holds the geometry and type numbers of one counterflow type as read-only properties set by the
 * constructor. IstRekPlusTyp is derived there, and PlattenabstandTyp is computed from the plate
 * spacing each time it is read.
 */
using System;
using CalvoNor.Net.Properties;

namespace CalvoNor.Net
{
    internal class GegenstromTypDaten
    {
        public GegenstromTypDaten(int höhenTyp, int internerTyp, double aOhneKlappe, double aKlappenAufschlag, double h, double d,
                                  double? f, double anströmhöhe, double plattenabstand,
                                  double bypassKlappenHöhenabzug,
                                  int? teilTyp1 = null, int? teilTyp2 = null)
        {
            HöhenTyp = höhenTyp;
            InternerTyp = internerTyp;
            AohneKlappe = aOhneKlappe;
            AKlappenAufschlag = aKlappenAufschlag;
            H = h;
            D = d;
            F = f;
            AnströmHöhe = anströmhöhe;
            Plattenabstand = plattenabstand;
            BypassKlappenHöhenabzug = bypassKlappenHöhenabzug;
            TeilTyp1 = teilTyp1;
            TeilTyp2 = teilTyp2;

            // An InternerTyp of -1 marks a type that is not a RekPlus type; any other value,
            // including 0, sets the flag.
            if (InternerTyp == -1)
                IstRekPlusTyp = false;
            else
                IstRekPlusTyp = true;
        }

        public int HöhenTyp { get; private set; }
        /// <summary>
        /// Scales the spacing by ten and rounds with Convert.ToInt32, so 2.5 gives 25, and a
        /// midpoint rounds to even: 0.25 gives 2.5, which rounds to 2.
        /// </summary>
        public int PlattenabstandTyp{ get{ return Convert.ToInt32(Plattenabstand*10);}}
        public int InternerTyp { get; private set; }
        public double AohneKlappe { get; private set; }
        public double AKlappenAufschlag { get; private set; }
        public double H { get; private set; }
        public double D { get; private set; }
        public double? F { get; private set; }
        public double AnströmHöhe { get; private set; }
        public double Plattenabstand { get; private set; }
        public int? TeilTyp1 { get; private set; }
        public int? TeilTyp2 { get; private set; }
        public bool IstRekPlusTyp { get; private set; }
        public double BypassKlappenHöhenabzug { get; private set; }
    }
}
