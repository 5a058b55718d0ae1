/*
 * Holds the bypass choices for a plate exchanger and checks them against the allowed combinations
 * held in a BypassMöglichkeiten instance. Each public setter stores its value and then calls
 * Validieren, which throws WinpolyException(BypassNichtMöglich) when the state breaks a rule.
 * Properties must therefore be changed in an order where every intermediate state is allowed,
 * while SetzeBypass writes all fields at once and validates only the final state. Several getters
 * fill in defaults for undef values, and OhneKlappe forces the flap, shaft and material getters to
 * undef. The Korrigiere methods push a state toward an allowed one, and the Hole methods turn it
 * into an export code or a display text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

namespace CalvoNor.Net
{
    /// <summary>
    /// The rules come from the BypassMöglichkeiten given to the constructor. That field is
    /// readonly, so an instance can never switch to another rule set, and Clone hands the same
    /// instance to the copy.
    /// </summary>
    internal sealed class BypassBeschreibung
    {
        /// <summary>
        /// What combinations are possible.
        /// </summary>
        private readonly BypassMöglichkeiten m_BypassMöglichkeiten;
        /// <summary>
        /// What type of bypass is required.
        /// </summary>
        private BypassTypen.BypassTyp m_BypassTyp;
        /// <summary>
        /// What material for the bypass flap.
        /// </summary>
        private BypassTypen.BypassKlappenmaterial m_Klappenmaterial;
        /// <summary>
        /// For bypass with adjustment.
        /// </summary>
        private BypassTypen.BypassAntriebsposition m_Antriebsposition;

        /// <summary>
        /// For bypass with adjustment.
        /// </summary>
        private BypassTypen.BypassAntriebswelle m_Antriebswelle;

        /// <summary>
        /// If position is manually adjustable.
        /// </summary>
        private BypassTypen.BypassPosition m_BypassPosition;

        /// <summary>
        /// If bypass is equipped with control flap for recirculation air.
        /// </summary>
        private bool m_MitUmluftKlappe;

        /// <summary>
        /// If bypass has no flap.
        /// </summary>
        private bool m_OhneKlappe;

        /// <summary>
        /// If flap is mechanical made of sheet metal or not.
        /// </summary>
        private bool m_OhneBlech;

        /// <summary>
        /// If bypass width manually entered.
        /// </summary>
        private double? m_ManuelleBypassBreite;

        /// <summary>
        /// When the user selected the width for an exchanger (i.e. manually entered the width) the required orientation
        /// of the exchanger is saved here when switching the unit system.
        /// </summary>
        private int? m_TauscherOrientierung;

        /// <summary>
        /// Possibilities for this exchanger.
        /// </summary>
        public BypassMöglichkeiten BypassMöglichkeiten
        {
            get { return m_BypassMöglichkeiten; }
        }

        /// <summary>
        /// True if any kind of bypass is required.
        /// </summary>
        public bool MitBypass
        {
            // Any type other than OhneBypass counts as a bypass, including the generic MitBypass
            // value.
            get { return BypassTyp != BypassTypen.BypassTyp.OhneBypass; }
        }

        /// <summary>
        /// What type of bypass is used.
        /// </summary>
        public BypassTypen.BypassTyp BypassTyp
        {
            get { return m_BypassTyp; }
            set
            {
                m_BypassTyp = value;
                // The field is written before validation, so when Validieren throws, the rejected
                // value stays stored in the object. The same pattern holds for every setter in
                // this class.
                Validieren();
            }
        }

        /// <summary>
        /// If the exchanger has regular mounting lugs and the bypass is installed in the middle of the exchanger instead of one edge.
        /// This property is only relevant when a 'shaft hole configuration' is selected.
        /// </summary>
        public bool Mittig
        {
            // This reads the effective position, so it includes the getter's default. When the
            // position is undef and positions are selectable, the getter returns A and Mittig is
            // false.
            get { return BypassPosition == BypassTypen.BypassPosition.Mittig; }
        }

        /// <summary>
        /// If bypass is equipped with control flap for recirculation air.
        /// Treat as a readonly property - the actual set is just used to satisfy winpolydata.
        /// </summary>
        public bool MitUmluftKlappe
        {
            get { return m_MitUmluftKlappe; }
            set
            {
                m_MitUmluftKlappe = value;
                Validieren();
            }
        }

        /// <summary>
        /// What material is used for the bypass flap. Defaults to the first supported material.
        /// </summary>
        public BypassTypen.BypassKlappenmaterial Klappenmaterial
        {
            get
            {
                // With no flap the material reads undef whatever is stored, and this also covers
                // the case where OhneBlech forces OhneKlappe.
                if (OhneKlappe)
                {
                    return BypassTypen.BypassKlappenmaterial.undef;
                }
                // An unset material falls back to the first supported material. Validieren, the
                // export code and the texts therefore always see a concrete material when a flap
                // exists.
                if (!OhneKlappe && m_Klappenmaterial == BypassTypen.BypassKlappenmaterial.undef)
                {
                    return m_BypassMöglichkeiten.UnterstützteKlappenmaterialien[0];
                }
                return m_Klappenmaterial;
            }
            set
            {
                m_Klappenmaterial = value;
                Validieren();
            }
        }

        /// <summary>
        /// Position of shaft. Will be undef if OhneKlappe is true.
        /// </summary>
        public BypassTypen.BypassAntriebsposition Antriebsposition
        {
            get
            {
                if (OhneKlappe)
                {
                    return BypassTypen.BypassAntriebsposition.undef;
                }
                // The default applies only when the drive is selectable. Otherwise undef is
                // returned, which is what Validieren demands in that case.
                if (!OhneKlappe &&
                    m_Antriebsposition == BypassTypen.BypassAntriebsposition.undef &&
                    m_BypassMöglichkeiten.IstAntriebAuswählbar)
                {
                    return BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne;
                }
                return m_Antriebsposition;
            }
            set
            {
                m_Antriebsposition = value;
                // The internal shaft position forces the square 12 mm x 60 mm shaft, because
                // Validieren rejects the internal position with any other shaft. The nested
                // Antriebswelle setter already validates with both new values in place.
                if (m_Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
                {
                    Antriebswelle = BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm;
                    //this is the only one that fits into the case.
                }
                Validieren();
            }
        }

        /// <summary>
        /// Type of shaft. Will be undef when OhneKlappe is true.
        /// </summary>
        public BypassTypen.BypassAntriebswelle Antriebswelle
        {
            get
            {
                if (OhneKlappe)
                {
                    return BypassTypen.BypassAntriebswelle.undef;
                }
                if (!OhneKlappe &&
                    m_Antriebswelle == BypassTypen.BypassAntriebswelle.undef &&
                    m_BypassMöglichkeiten.IstAntriebAuswählbar)
                {
                    // The default shaft follows the effective position. For example, with nothing
                    // stored and a selectable drive, Antriebsposition defaults to the external
                    // exchanger-side position, so the default shaft is the round 16 mm x 100 mm
                    // one.
                    if (Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
                    {
                        return BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm;
                    }
                    return BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm;
                }
                return m_Antriebswelle;
            }
            set
            {
                m_Antriebswelle = value;
                Validieren();
            }
        }

        /// <summary>
        /// Bypass Position. Determines the actual position of the opening on the inverted exchanger.
        /// </summary>
        public BypassTypen.BypassPosition BypassPosition
        {
            get
            {
                // When positions are selectable and nothing is stored, A is reported. The undef
                // check in Validieren therefore cannot fail for a position that was never stored.
                if (m_BypassPosition == BypassTypen.BypassPosition.undef &&
                    m_BypassMöglichkeiten.IstPositionAuswählbar)
                {
                    return BypassTypen.BypassPosition.A;
                }
                return m_BypassPosition;
            }

            set
            {
                m_BypassPosition = value;
                Validieren();
            }
        }

        /// <summary>
        /// No rule in Validieren reads the orientation, but the setter still revalidates the whole
        /// state and can throw because of other fields.
        /// </summary>
        public int? TauscherOrientierung
        {
            get { return m_TauscherOrientierung; }
            set
            {
                m_TauscherOrientierung = value;
                Validieren();
            }
        }

        /// <summary>
        /// If the bypass has no flap.
        /// </summary>
        public bool OhneKlappe
        {
            // OhneBlech implies no flap. While OhneBlech is true, setting OhneKlappe to false has
            // no visible effect, because m_OhneKlappe is stored but masked.
            get { return OhneBlech || m_OhneKlappe; }
            set
            {
                m_OhneKlappe = value;
                Validieren();
            }
        }

        /// <summary>
        /// If the bypass is created without the sheet metal housing - depends on bypass type.
        /// </summary>
        public bool OhneBlech
        {
            get { return m_OhneBlech; }
            set
            {
                // Setting this to true makes OhneKlappe true, which in turn makes Klappenmaterial,
                // Antriebsposition and Antriebswelle read undef.
                m_OhneBlech = value;
                Validieren();
            }
        }

        /// <summary>
        /// Manually entered width of the bypass.
        /// </summary>
        public double? ManuelleBypassBreite
        {
            get { return m_ManuelleBypassBreite; }
            set
            {
                // Null means no manual width. KorrigiereBypass only clamps a non-null width, and
                // SetzteManuelleBypassBreite only replaces one.
                m_ManuelleBypassBreite = value;
                Validieren();
            }
        }

        /// <summary>
        /// for mock object
        /// </summary>
        public BypassBeschreibung(
            bool istAbluftBypassMöglich,
            bool istOhneBlechMöglich,
            BypassMöglichkeiten.KlappenMöglichkeitenTyp klappenMöglichkeiten,
            bool istMitUmluftKlappeMöglich,
            bool istAntriebAuswählbar,
            bool istPositionAuswählbar,
            IEnumerable<BypassTypen.BypassKlappenmaterial> unterstützteKlappenmaterialien
            )
            : this(new BypassMöglichkeiten(
                       istAbluftBypassMöglich,
                       istOhneBlechMöglich,
                       klappenMöglichkeiten,
                       istMitUmluftKlappeMöglich,
                       istAntriebAuswählbar,
                       istPositionAuswählbar,
                       unterstützteKlappenmaterialien)
                   )
        {
        }

        /// <summary>
        /// The fields keep their default values and no validation runs here, so the first setter
        /// call checks the whole state.
        /// </summary>
        public BypassBeschreibung(BypassMöglichkeiten möglichkeiten)
        {
            m_BypassMöglichkeiten = möglichkeiten;
        }

        /// <summary>
        /// This writes the fields directly instead of going through the setters, so no intermediate
        /// combination is checked. Only the final state is validated, and Clone relies on this to
        /// copy a state in one step.
        /// </summary>
        public void SetzeBypass(
            BypassTypen.BypassTyp typ,
            bool ohneBlech,
            bool ohneKlappe,
            bool mitUmluftKlappe,
            BypassTypen.BypassKlappenmaterial klappenmaterial,
            BypassTypen.BypassAntriebsposition antriebsposition,
            BypassTypen.BypassAntriebswelle antriebswelle,
            BypassTypen.BypassPosition position,
            double? erfassteLänge,
            int? tauscherOrientierung
            )
        {
            m_BypassTyp = typ;
            m_OhneBlech = ohneBlech;
            m_OhneKlappe = ohneKlappe;
            m_MitUmluftKlappe = mitUmluftKlappe;
            m_Klappenmaterial = klappenmaterial;
            m_Antriebsposition = antriebsposition;
            m_Antriebswelle = antriebswelle;
            m_BypassPosition = position;
            m_ManuelleBypassBreite = erfassteLänge;
            m_TauscherOrientierung = tauscherOrientierung;

            if (OhneBlech && !OhneKlappe)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            // If this throws, all fields keep the values just written.
            Validieren();
        }

        /// <summary>
        /// If bypass needs correction.
        /// </summary>
        public bool KorrigiereBypass(
            PlattentauscherTypen.Plattenanordnung anordnung,
            double minBreite,
            double maxBreite
            )
        {
            // The result is true when at least one correction was made. Each correction goes
            // through a setter and can still throw from Validieren.
            bool result = false;
            // When the options allow only flapless bypasses, the flap is removed. The later flap
            // check reads the updated OhneKlappe and is then skipped.
            if (MitBypass && !OhneKlappe &&
                m_BypassMöglichkeiten.KlappenMöglichkeiten ==
                BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe)
            {
                OhneKlappe = true; //no option
                result = true; //correct
            }
            // For a lying (Liegend) plate arrangement a flap needs the internal shaft. The
            // Antriebsposition setter also switches the shaft to square 12 x 60.
            if (MitBypass && !OhneKlappe &&
                anordnung == PlattentauscherTypen.Plattenanordnung.Liegend &&
                Antriebsposition != BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
            {
                Antriebsposition = BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle;
                result = true; //correct
            }
            // This clamps a manual width into [minBreite, maxBreite]. For example, with min 200
            // and max 800, a width of 150 becomes 200 and a width of 900 becomes 800, both
            // returning true. A null width is left alone.
            if (MitBypass &&
                ManuelleBypassBreite != null &&
                (ManuelleBypassBreite < minBreite)
                )
            {
                result = true;
                SetzteManuelleBypassBreite(minBreite);
            }
            else if (MitBypass &&
                     ManuelleBypassBreite != null &&
                     (ManuelleBypassBreite > maxBreite)
                )
            {
                result = true;
                SetzteManuelleBypassBreite(maxBreite);
            }
            return result;
        }

        /// <summary>
        /// This only replaces an existing manual width. It throws NotSupportedException when none
        /// is set, so it cannot switch a bypass from automatic to manual width.
        /// </summary>
        public void SetzteManuelleBypassBreite(double neueBypassBreite)
        {
            if (ManuelleBypassBreite == null)
            {
                throw new NotSupportedException();
            }
            ManuelleBypassBreite = neueBypassBreite;
        }


        /// <summary>
        /// Get string with description of bypass for data export. Null when BypassTyp = OhneBypass (i.e. no bypass)
        /// </summary>
        public string HoleBypassTyp(double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung)
        {
            // The code has four one-character parts (drive position, shaft, material, position)
            // followed by the width. For example, with a flap, the external exchanger-side
            // position, the round shaft, Alu, position A and width 400, the result is "BMBL400".
            if (BypassTyp == BypassTypen.BypassTyp.OhneBypass)
            {
                return null;
            }
            // Without a flap, drive position and shaft both export as "0".
            string antriebsposition = "0";
            if (!OhneKlappe)
            {
                switch (Antriebsposition)
                {
                    case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
                        antriebsposition = "A";
                        break;
                    case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
                        antriebsposition = "B";
                        break;
                    case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
                        // The internal shaft is coded by plate arrangement: "D" for standing
                        // (Stehend), "E" for any other arrangement.
                        antriebsposition = plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend ? "D" : "E";
                        break;
                    default:
                        antriebsposition = "?";
                        break;
                }
            }
            string shaft = "0";
            if (!OhneKlappe)
            {
                switch (Antriebswelle)
                {
                    case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm:
                        shaft = "A";
                        break;
                    case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm:
                        shaft = "B";
                        break;
                    case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm:
                        shaft = "C";
                        break;
                    case BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm:
                        shaft = "M";
                        break;
                    default:
                        shaft = "?";
                        break;
                }
            }
            // The material code starts as "B" and keeps it when there is no flap. A flapless
            // bypass therefore exports "00B" before its position letter.
            string klappenmaterial = "B";
            if (!OhneKlappe)
            {
                switch (Klappenmaterial)
                {
                    case BypassTypen.BypassKlappenmaterial.Alu:
                        klappenmaterial = "B";
                        break;
                    case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
                        klappenmaterial = "V";
                        break;
                    case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
                        klappenmaterial = "L";
                        break;
                    case BypassTypen.BypassKlappenmaterial.Edelstahl14301:
                        klappenmaterial = "E";
                        break;
                    case BypassTypen.BypassKlappenmaterial.Edelstahl14571:
                        klappenmaterial = "F";
                        break;
                    default:
                        klappenmaterial = "?";
                        break;
                }
            }
            // Each position has two letters, chosen by whether there is a flap. For example,
            // Seitlich gives "S" without a flap and "P" with one.
            string position;
            switch (BypassPosition)
            {
                case BypassTypen.BypassPosition.Seitlich:
                    position = OhneKlappe ? "S" : "P";
                    break;
                case BypassTypen.BypassPosition.Mittig:
                    position = OhneKlappe ? "Z" : "C";
                    break;
                case BypassTypen.BypassPosition.A:
                    position = OhneKlappe ? "K" : "L";
                    break;
                case BypassTypen.BypassPosition.B:
                    position = OhneKlappe ? "F" : "R";
                    break;
                default:
                    position = "?";
                    break;
            }
            // Convert.ToInt32 rounds half to even, so 250.5 becomes "250" and 251.5 becomes "252".
            // The invariant culture keeps digit formatting independent of the user locale, and a
            // missing width is written as "???".
            var breite = bypassBreite != null ? Convert.ToInt32(bypassBreite).ToString(CultureInfo.InvariantCulture) : "???";
            return antriebsposition + shaft + klappenmaterial + position + breite;
        }

        /// <summary>
        /// This collects text fragments in a list and joins them with ", ". Detail fragments are
        /// added only for a real bypass, while the extra descriptions are always appended.
        /// </summary>
        public string HoleTextBeschreibung(
            UnitSystemManager unitSystemManager,
            PlattentauscherTypen.Plattenanordnung plattenanordnung,
            List<string> zusätzlicheBeschreibungen = null,
            bool umluftFürAussenluft = false
            )
        {
            // The manager is required even for OhneBypass, although only the shaft and material
            // texts use it.
            if (unitSystemManager == null)
            {
                throw new ArgumentNullException("unitSystemManager");
            }
            var sb = new List<string>();
            var typ = BypassTyp;
            switch (typ)
            {
                case BypassTypen.BypassTyp.OhneBypass:
                    sb.Add(TextService.Get("Plattentauscher.Bypass.OhneBypass"));
                    break;
                case BypassTypen.BypassTyp.BypassInAbluft:
                    sb.Add(TextService.Get("Plattentauscher.Bypass.BypassInAbluft"));
                    break;
                case BypassTypen.BypassTyp.BypassInAussenluft:
                    sb.Add(umluftFürAussenluft
                               ? TextService.Get("Plattentauscher.Bypass.BypassInUmluft")
                               : TextService.Get("Plattentauscher.Bypass.BypassInAussenluft"));
                    break;
                // The generic bypass type contributes no type text; only its details follow.
                case BypassTypen.BypassTyp.MitBypass:
                    //absichtlich leer
                    break;
                default:
                    sb.Add("Error!");
                    break;
            }
            if (typ != BypassTypen.BypassTyp.OhneBypass)
            {
                if (OhneBlech)
                {
                    sb.Add(TextService.Get("Plattentauscher.BypassDetails.OhneBlech"));
                }
                if (OhneKlappe)
                {
                    sb.Add(TextService.Get("Plattentauscher.BypassDetails.OhneKlappe"));
                }
                if (MitUmluftKlappe)
                {
                    sb.Add(TextService.Get("Plattentauscher.BypassDetails.MitUmluftklappe"));
                }
                // Because the position getter defaults to A, the A text can appear even when no
                // position was ever chosen.
                if (BypassPosition != BypassTypen.BypassPosition.undef)
                {
                    // Seitlich yields null and is skipped, so a side position adds no fragment.
                    var pos = HoleBypasspositionText();
                    if (!string.IsNullOrEmpty(pos))
                    {
                        sb.Add(pos);
                    }
                }
                // Drive texts appear only when the drive is selectable. Both undef checks filter
                // the flapless case, where the getters return undef.
                if (m_BypassMöglichkeiten.IstAntriebAuswählbar)
                {
                    if (Antriebsposition != BypassTypen.BypassAntriebsposition.undef)
                    {
                        sb.Add(HoleAntriebspositionText(plattenanordnung));
                    }
                    // This check is needed because HoleAntriebswelle throws NotSupportedException
                    // for undef.
                    if (Antriebswelle != BypassTypen.BypassAntriebswelle.undef)
                    {
                        sb.Add(HoleAntriebswelleText(unitSystemManager));
                    }
                }
                // The resource text for the material label is prefixed to the material
                // description, and both are added only when a flap exists.
                if (!OhneKlappe)
                {
                    sb.Add(TextService.Get("frmBypass.lblKlappenmaterial.Text") + " " +
                           HoleKlappenmaterialText(unitSystemManager));
                }
            }
            if (zusätzlicheBeschreibungen != null)
            {
                sb.AddRange(zusätzlicheBeschreibungen);
            }
            // The separator goes before every item except the first. For example, ["x", "y"]
            // becomes "x, y", and an empty list gives an empty string.
            var result = new StringBuilder();
            var append = false;
            foreach (var s in sb)
            {
                if (append)
                {
                    result.Append(", ");
                }
                else
                {
                    append = true;
                }
                result.Append(s);
            }
            return result.ToString();
        }

        public string HoleKlappenmaterialText(UnitSystemManager unitSystemManager)
        {
            return HoleKlappenmaterial(unitSystemManager, Klappenmaterial);
        }

        /// <summary>
        /// The resource text is a format string whose {0} receives the material's maximum flap
        /// temperature, converted for display by the unit system manager. Undef and unlisted
        /// materials use the NichtVorhanden text but still request a temperature.
        /// </summary>
        public static string HoleKlappenmaterial(UnitSystemManager unitSystemManager,
                                                 BypassTypen.BypassKlappenmaterial klappenmaterial)
        {
            string texttag;
            switch (klappenmaterial)
            {
                case BypassTypen.BypassKlappenmaterial.Alu:
                    texttag = "Plattentauscher.BypassKlappenmaterial.Alu";
                    break;
                case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
                    texttag = "Plattentauscher.BypassKlappenmaterial.AluSilikonVerdichtet";
                    break;
                case BypassTypen.BypassKlappenmaterial.Edelstahl:
                    texttag = "Plattentauscher.BypassKlappenmaterial.Edelstahl";
                    break;
                case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
                    texttag = "Plattentauscher.BypassKlappenmaterial.AluRALbeschichtet";
                    break;
                case BypassTypen.BypassKlappenmaterial.Edelstahl14301:
                    texttag = "Plattentauscher.BypassKlappenmaterial.Edelstahl14301";
                    break;
                case BypassTypen.BypassKlappenmaterial.Edelstahl14571:
                    texttag = "Plattentauscher.BypassKlappenmaterial.Edelstahl14571";
                    break;
                default:
                    texttag = "Plattentauscher.BypassKlappenmaterial.NichtVorhanden";
                    break;
            }
            return
                string.Format(
                    TextService.Get(texttag),
                    unitSystemManager.ConvertToDisplayText(
                        PhysicalQuantityType.Temperature,
                        PlattentauscherUtilities.HoleMaximaleKlappenTemperatur(klappenmaterial),
                        true,
                        -1
                        )
                    );
        }

        public string HoleAntriebswelleText(UnitSystemManager unitSystemManager)
        {
            return HoleAntriebswelle(unitSystemManager, Antriebswelle);
        }

        /// <summary>
        /// Unlike the other text helpers, an undef or unlisted shaft throws NotSupportedException
        /// instead of returning a placeholder text.
        /// </summary>
        public static string HoleAntriebswelle(UnitSystemManager unitSystemManager,
                                               BypassTypen.BypassAntriebswelle antriebswelle)
        {
            var isSquare = true;
            string texttag;
            int width;
            int len;
            switch (antriebswelle)
            {
                case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm:
                    texttag = "Plattentauscher.Bypassswelle.Q12_60mm";
                    width = 12;
                    len = 60;
                    break;
                case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm:
                    texttag = "Plattentauscher.Bypassswelle.Q12_100mm";
                    width = 12;
                    len = 100;
                    break;
                case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm:
                    texttag = "Plattentauscher.Bypassswelle.Q12_150mm";
                    width = 12;
                    len = 150;
                    break;
                case BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm:
                    texttag = "Plattentauscher.Bypassswelle.D16_100mm";
                    isSquare = false;
                    width = 16;
                    len = 100;
                    break;
                default:
                    throw new NotSupportedException();
            }
            string lenStr;
            // A square shaft repeats the converted width with the unit appended once, in the form
            // "w x w unit". A round shaft uses a single converted width that carries its own unit.
            if (isSquare)
            {
                string unit = unitSystemManager.GetUnit(PhysicalQuantityType.Length);
                 var widthStr = unitSystemManager.ConvertToDisplayText(
                    PhysicalQuantityType.Length, width, false, 0);
                lenStr = widthStr + " x " + widthStr + " " + unit;
            }
            else
            {
                lenStr = unitSystemManager.ConvertToDisplayText(
                    PhysicalQuantityType.Length, width, true, 0);
            }

            var lengthStr = unitSystemManager.ConvertToDisplayText(
                PhysicalQuantityType.Length, len, true, 0);
            // In the resource text, {0} is the cross-section and {1} is the converted length.
            return string.Format(TextService.Get(texttag), lenStr, lengthStr);
        }

        public string HoleAntriebspositionText(PlattentauscherTypen.Plattenanordnung plattenanordnung)
        {
            // This passes the effective Mittig value, so the centered wording follows the current
            // BypassPosition.
            return HoleAntriebspositionText(Antriebsposition, Mittig, plattenanordnung);
        }

        public static string HoleAntriebspositionText(
            BypassTypen.BypassAntriebsposition antriebsposition,
            bool mittig,
            PlattentauscherTypen.Plattenanordnung plattenanordnung
            )
        {
            string texttag;
            // External positions use front or back wording when the bypass is centered, and
            // bypass-side or exchanger-side wording otherwise.
            switch (antriebsposition)
            {
                case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
                    texttag = mittig
                                  ? "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleHinten"
                                  : "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleBypassSeite";
                    break;
                case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
                    texttag = mittig
                                  ? "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleVorne"
                                  : "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleTauscherSeite";
                    break;
                case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
                    texttag = "Plattentauscher.BypassAntriebsposition.InnenliegendeAntriebswelle";
                    break;
                default:
                    texttag = "<Unknown shaft position>";
                    break;
            }
            return TextService.Get(texttag);
        }

        public string HoleBypasspositionText()
        {
            string texttag;
            // Seitlich returns null instead of a text, and HoleTextBeschreibung skips null or
            // empty results.
            switch (BypassPosition)
            {
                case BypassTypen.BypassPosition.A:
                    texttag = "Plattentauscher.BypassPosition.A";
                    break;
                case BypassTypen.BypassPosition.B:
                    texttag = "Plattentauscher.BypassPosition.B";
                    break;
                case BypassTypen.BypassPosition.Seitlich:
                    return null;
                case BypassTypen.BypassPosition.Mittig:
                    texttag = "Plattentauscher.BypassDetails.Mittig";
                    break;
                default:
                    texttag = "Error!";
                    break;
            }
            return TextService.Get(texttag);
        }

        /// <summary>
        /// The rules are checked in order and the first broken one throws. Every rule uses the same
        /// exception type, so a caller cannot tell which rule failed. The checks use effective
        /// getter values, not raw fields.
        /// </summary>
        internal void Validieren()
        {
            if (!m_BypassMöglichkeiten.IstAbluftBypassMöglich && BypassTyp == BypassTypen.BypassTyp.BypassInAbluft)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            // The housing, flap and recirculation-flap rules apply only with a bypass. The
            // material, drive and position rules below apply even without one.
            if (BypassTyp != BypassTypen.BypassTyp.OhneBypass)
            {
                if (!m_BypassMöglichkeiten.IstOhneBlechMöglich && OhneBlech)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
                if (!OhneBlech)
                {
                    if (OhneKlappe && !m_BypassMöglichkeiten.IstOhneKlappeMöglich)
                    {
                        throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                    }
                    if (!OhneKlappe && !m_BypassMöglichkeiten.IstMitKlappeMöglich)
                    {
                        throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                    }
                }
                // Because OhneKlappe is true whenever OhneBlech is, this rule also rejects
                // OhneBlech when flapless bypasses are not allowed.
                if (!m_BypassMöglichkeiten.IstOhneKlappeMöglich && OhneKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }

                if (!m_BypassMöglichkeiten.IstMitUmluftKlappeMöglich && MitUmluftKlappe)
                {
                    throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
                }
            }
            // Without a flap the effective material is undef, so this check is skipped.
            if (Klappenmaterial != BypassTypen.BypassKlappenmaterial.undef &&
                !m_BypassMöglichkeiten.WirdKlappenmaterialUnterstützt(Klappenmaterial))
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            // When the drive is not selectable, the getter adds no default, so only an explicitly
            // stored position fails here.
            if (!m_BypassMöglichkeiten.IstAntriebAuswählbar && Antriebsposition != BypassTypen.BypassAntriebsposition.undef)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            if (m_BypassMöglichkeiten.IstAntriebAuswählbar &&
                !OhneKlappe &&
                Antriebsposition == BypassTypen.BypassAntriebsposition.undef)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            if (m_BypassMöglichkeiten.IstPositionAuswählbar &&
                !Mittig &&
                BypassPosition == BypassTypen.BypassPosition.undef)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
            // The internal shaft position is valid only with the square 12 x 60 shaft, which the
            // Antriebsposition setter picks automatically.
            if (Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle &&
                Antriebswelle != BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm)
            {
                throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich);
            }
        }

        /// <summary>
        /// Some exchanger + bypass combinations are not possible. Get the Combination as nearly
        /// as possible to the user choice.
        /// </summary>
        public void KorrigiereKlappen()
        {
            if (!MitBypass)
            {
                return;
            }
            // With OhneBlech the flap cannot be switched back on, so the flap is left untouched.
            if (!OhneBlech)
            {
                // First the flap is turned on if flapless is not allowed, then turned off if a
                // flap is not allowed. For example, with only a flap allowed and OhneKlappe true,
                // the flap is turned on and the second check passes. Each assignment validates at
                // once and can throw.
                if (OhneKlappe && !m_BypassMöglichkeiten.IstOhneKlappeMöglich)
                {
                    OhneKlappe = false;
                }
                if (!OhneKlappe && !m_BypassMöglichkeiten.IstMitKlappeMöglich)
                {
                    OhneKlappe = true;
                }
            }
        }

        /// <summary>
        /// Some exchanger + bypass combinations are not possible. Get the Combination as nearly
        /// as possible to the user choice.
        /// </summary>
        public void KorrigiereIstOhneBlech()
        {
            if (!MitBypass)
            {
                return;
            }
            // Clearing OhneBlech makes OhneKlappe follow the stored m_OhneKlappe value again.
            if (!m_BypassMöglichkeiten.IstOhneBlechMöglich)
            {
                OhneBlech = false;
            }
        }

        /// <summary>
        /// Copying an item (only for undo/redo functionality)
        /// </summary>
        public BypassBeschreibung Clone()
        {
            // The copy receives the effective getter values rather than the raw fields, so
            // defaults become explicit. For example, an undef material becomes the first supported
            // material in the copy.
            var clone = new BypassBeschreibung(m_BypassMöglichkeiten);
            clone.SetzeBypass(
                BypassTyp,
                OhneBlech,
                OhneKlappe,
                MitUmluftKlappe,
                Klappenmaterial,
                Antriebsposition,
                Antriebswelle,
                BypassPosition,
                ManuelleBypassBreite,
                TauscherOrientierung
                );
            return clone;
        }
    }
}
