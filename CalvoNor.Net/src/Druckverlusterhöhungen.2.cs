/*
 * Looks up a percentage pressure-loss increase for a product from an XML table that is loaded
 * through Utilities.HoleEingebetteDatei. The table is parsed once, on the first access to
 * DruckverlusterhöhungenPositionen, into entries made of a base type, an optional plate spacing
 * type, an optional area type and a linear curve. BerechneDruckverlusterhöhungInProzent picks
 * exactly one entry through HoleDruckverlusterhöhungKurve, which narrows the list with repeated
 * HolePositionen filters, and then evaluates that entry's curve. Any parse error leaves the table
 * empty, so every later lookup throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
  internal static class Druckverlusterhöhungen
  {
    public const string DatenbankDateiName = "Druckverlusterhöhungen.xml";

    /// <summary>
    /// Diese Methode berechnet die Druckverlusterhöhungen für Filteranlagen bezüglich der zusätzlichen Druckverluste.
    /// </summary>
    /// <param name="basisTyp">Basistyp des Produkts</param>
    /// <param name="plattenabstandTyp">Plattenabstand</param>
    public static double BerechneDruckverlusterhöhungInProzent(string basisTyp, int plattenabstandTyp, int flächenTyp, double differenzDruck, double druckverlust)
    {
      DruckverlusterhöhungKurve kurve = HoleDruckverlusterhöhungKurve(basisTyp, plattenabstandTyp, flächenTyp);
      return (kurve.BerecheDruckverlustErhöhungInProzent(differenzDruck, druckverlust));
    }

    /// <summary>
    /// Search order: first by base type and plate spacing. If that finds nothing, exactly one entry
    /// must exist for the base type. If several entries match, the area type is used to narrow them
    /// down, and then the entry without area binding is taken. Exactly one entry must remain.
    /// </summary>
    private static DruckverlusterhöhungKurve HoleDruckverlusterhöhungKurve(string basisTyp, int plattenabstandTyp, int flächenTyp)
    {
      // First pass: same base type and exact plate spacing, with the area type ignored. Entries
      // whose plate spacing is null never match here, because a non-null int never equals null.
      List<Druckverlusterhöhung> indezierteDruckverlusthöhungsblätter = HolePositionen(DruckverlusterhöhungenPositionen, basisTyp, plattenabstandTyp, null, false, true);
      if (indezierteDruckverlusthöhungsblätter.Count == 0)
      {
        // Fallback: all entries of the base type, whatever their spacing and area, and only a
        // single such entry is accepted. For example, two entries for the type with spacings 2 and
        // 4 and a request for 3 throw.
        indezierteDruckverlusthöhungsblätter = HolePositionen(DruckverlusterhöhungenPositionen, basisTyp, null, null, true, true);
        if (indezierteDruckverlusthöhungsblätter.Count != 1)
          throw new NotSupportedException("Druckverlusterhöhungen.xml fehlerhaft: " + basisTyp);
      }
      List<Druckverlusterhöhung> druckverlusterhöhungen = null;
      // More than one hit can only come from the first pass, so every candidate here already has
      // the requested plate spacing.
      if (indezierteDruckverlusthöhungsblätter.Count > 1)
      {
        // Narrow by exact area type; plate spacing is ignored because it already matched. Example:
        // for the candidates (spacing 2, area null) and (spacing 2, area 5), a request for area 5
        // leaves only the second one.
        druckverlusterhöhungen = HolePositionen(indezierteDruckverlusthöhungsblätter, basisTyp, plattenabstandTyp, flächenTyp, true, false);
        if (druckverlusterhöhungen.Count != 1)
        {
          // No unique area match, so take the candidate whose area type is null. With area 7
          // requested in the example above, this leaves (spacing 2, area null).
          druckverlusterhöhungen = HolePositionen(indezierteDruckverlusthöhungsblätter, basisTyp, plattenabstandTyp, null, false, false);
          if (druckverlusterhöhungen.Count != 1)
          {
            throw new NotSupportedException("Druckverlusterhöhungen.xml fehlerhaft: " + basisTyp);
          }
        }
      }
      else
      {
        druckverlusterhöhungen = indezierteDruckverlusthöhungsblätter;
      }

      return (druckverlusterhöhungen[0].Kurve);
    }

    /// <summary>
    /// Returns each entry whose base type is equal by ordinal, case-sensitive string comparison,
    /// and whose spacing and area equal the arguments unless the matching flag says to ignore them.
    /// The comparisons are on nullable ints, so passing null with the flag false selects the
    /// entries where that field is null.
    /// </summary>
    private static List<Druckverlusterhöhung> HolePositionen(List<Druckverlusterhöhung> allePositionen, string basisTyp,
                                                             int? plattenabstandTyp, int? flächenTyp, bool plattenabnstandTypEgal, bool flächenTypEgal)
    {
      List<Druckverlusterhöhung> druckverlusterhöhungen = new List<Druckverlusterhöhung>();
      foreach (Druckverlusterhöhung druckverlusterhöhung in allePositionen)
      {
        if (basisTyp == druckverlusterhöhung.BasisTyp)
        {
          if (plattenabstandTyp == druckverlusterhöhung.PlattenabstandTyp || plattenabnstandTypEgal)
          {
            if (flächenTyp == druckverlusterhöhung.FlächenTyp || flächenTypEgal)
            {
              druckverlusterhöhungen.Add(druckverlusterhöhung);
            }
          }
        }
      }
      return (druckverlusterhöhungen);
    }

    #region Berechne Druckverlusterhöhung

    /// <summary>
    /// A linear curve, percent increase = m · differenzDruck + t, that can be reduced by a relative
    /// and an absolute tolerance.
    /// </summary>
    internal class DruckverlusterhöhungKurve
    {
      private double m_M;
      private double m_T;
      private double? m_ToleranzFaktor;
      private double? m_ToleranzAbsolut;


      public DruckverlusterhöhungKurve(double m, double t, double? toleranzProzent, double? toleranzAbsolut)
      {
        m_M = m;
        m_T = t;
        if (toleranzProzent != null)
        {
          // Turns the tolerance percentage into a factor, e.g. 10 gives 1 / 1.1 ≈ 0.909. The
          // absolute tolerance is stored only when a percentage is given, so the tolerance branch
          // runs only when both are present.
          m_ToleranzFaktor = 1 / (1 + (toleranzProzent / 100.0));
          m_ToleranzAbsolut = toleranzAbsolut;
        }
      }

      public double BerecheDruckverlustErhöhungInProzent(double differenzdruck, double druckverlust)
      {
        double erhöhungInProzent = m_M * differenzdruck + m_T;
        // Example: m = 0.5, t = 0 and differenzdruck = 100 give 50 %. With a 10 % tolerance, an
        // absolute tolerance of 20 and druckverlust 200, candidate 1 = 200 · 45.45 / 100 ≈ 90.9
        // and candidate 2 = 200 · 0.5 − 20 = 80. The smaller one, 80, is returned as 80 / 200 ·
        // 100 = 40 %.
        if (m_ToleranzFaktor != null && m_ToleranzAbsolut != null)
        {
          double erhöhungInProzentMitToleranz = erhöhungInProzent * m_ToleranzFaktor.Value;
          double erhöhungInProzent1 = druckverlust * (erhöhungInProzentMitToleranz / 100.0);
          // Both candidates are absolute increases clamped at zero, and the result is turned back
          // into a percentage of druckverlust. A druckverlust of 0 therefore ends in 0 / 0, which
          // is NaN.
          if (erhöhungInProzent1 < 0.0)
            erhöhungInProzent1 = 0.0;
          double erhöhungInProzent2 = (druckverlust * (erhöhungInProzent / 100.0)) - m_ToleranzAbsolut.Value;
          if (erhöhungInProzent2 < 0.0)
            erhöhungInProzent2 = 0.0;
          double differenzRelativInProzent = Math.Min(erhöhungInProzent1, erhöhungInProzent2);
          return (differenzRelativInProzent / druckverlust * 100.0);
        }
        return (erhöhungInProzent);
      }
    }

    #endregion

    #region Lade Datenbank

    private static List<Druckverlusterhöhung> m_Druckverlusterhöhungen;

    private static List<Druckverlusterhöhung> DruckverlusterhöhungenPositionen
    {
      get
      {
        // Loaded on first access. After a failed parse the list is non-null but empty, so the file
        // is not read again.
        if (m_Druckverlusterhöhungen == null)
        {
          m_Druckverlusterhöhungen = new List<Druckverlusterhöhung>();

          using (Stream s = Utilities.HoleEingebetteDatei(Properties.Resources.Druckverlusterhöhungen, DatenbankDateiName))
          {
            try
            {
              XmlDocument doc = new XmlDocument();
              doc.Load(s);
              foreach (XmlElement druckverlusterhöhungsElement in doc.DocumentElement.ChildNodes)
              {
                string btyp = druckverlusterhöhungsElement.GetAttribute("produktTyp");
                int? plattenabstandTyp = HoleInt32(druckverlusterhöhungsElement.GetAttribute("plattenabstandTyp"));
                int? flächenTyp = HoleInt32(druckverlusterhöhungsElement.GetAttribute("flächenTyp"));
                double duv1Minimal = double.Parse(druckverlusterhöhungsElement.GetAttribute("dpmin"), CultureInfo.InvariantCulture);
                double duv2Minimal = double.Parse(druckverlusterhöhungsElement.GetAttribute("deltapvmin"), CultureInfo.InvariantCulture);
                double duv1Maximal = double.Parse(druckverlusterhöhungsElement.GetAttribute("dpmax"), CultureInfo.InvariantCulture);
                double duv2Maximal = double.Parse(druckverlusterhöhungsElement.GetAttribute("deltapvmax"), CultureInfo.InvariantCulture);
                VorgabePunkt duv1 = new VorgabePunkt(duv1Minimal, duv2Minimal);
                VorgabePunkt duv2 = new VorgabePunkt(duv1Maximal, duv2Maximal);
                double m, t;
                // Equal minimum and maximum dp cannot define a slope, so such an entry gets m = t
                // = 0. Its curve then yields 0 %, or 0 after the tolerance clamps.
                if (duv1Minimal != duv1Maximal)
                {
                  Gerade gerade = new Gerade(duv1, duv2);
                  m = gerade.M;
                  t = gerade.T;
                  // The line's M is divided by its T when T is not 0, scaled to percent, and t is
                  // reset, so the stored curve passes through zero. For example, M = 0.002 and T =
                  // 0.1 give m = 2 and t = 0.
                  if (t != 0.0)
                    m /= t;
                  m = m * 100.0;
                  t = 0.0;
                }
                else
                {
                  m = 0.0;
                  t = 0.0;
                }
                double? toleranzProzent = HoleDouble(druckverlusterhöhungsElement.GetAttribute("toleranzProzent"));
                double? toleranzAbsolut = HoleDouble(druckverlusterhöhungsElement.GetAttribute("toleranzAbsolut"));

                Druckverlusterhöhung druckverlusterhöhung = new Druckverlusterhöhung(btyp, plattenabstandTyp, flächenTyp, new DruckverlusterhöhungKurve(m, t, toleranzProzent, toleranzAbsolut));

                m_Druckverlusterhöhungen.Add(druckverlusterhöhung);
              }
            }
            catch
            {
              // A failure in any element discards every entry read so far.
              m_Druckverlusterhöhungen.Clear();
            }
          }
        }
        return (m_Druckverlusterhöhungen);
      }
    }


    public static int? HoleInt32(string wert)
    {
      // XmlElement.GetAttribute returns an empty string for a missing attribute, which maps to
      // null here. Any other text is parsed with the invariant culture and throws FormatException
      // if it is not a number.
      if (string.IsNullOrEmpty(wert))
      {
        return (null);
      }
      else
      {
        return (int.Parse(wert, CultureInfo.InvariantCulture));
      }
    }

    public static double? HoleDouble(string wert)
    {
      if (string.IsNullOrEmpty(wert))
      {
        return (null);
      }
      else
      {
        return (double.Parse(wert, CultureInfo.InvariantCulture));
      }
    }

    private sealed class Druckverlusterhöhung
    {
      public string BasisTyp
      {
        get;
        private set;
      }
      public int? PlattenabstandTyp
      {
        get;
        private set;
      }
      public int? FlächenTyp
      {
        get;
        private set;
      }
      public DruckverlusterhöhungKurve Kurve
      {
        get;
        set;
      }

      public Druckverlusterhöhung(string basisTyp, int? plattenabstandTyp, int? flächenTyp, DruckverlusterhöhungKurve kurve)
      {
        if (basisTyp == null)
        {
          throw new ArgumentNullException("basisTyp");
        }
        if (kurve == null)
        {
          throw new ArgumentNullException("kurve");
        }
        BasisTyp = basisTyp;
        PlattenabstandTyp = plattenabstandTyp;
        FlächenTyp = flächenTyp;
        Kurve = kurve;
      }
    }

    #endregion
  }
}
