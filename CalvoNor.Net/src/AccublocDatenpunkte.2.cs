using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace CalvoNor.Net
{
  /// <summary>
  /// Die Klasse stellt Accubloc-Datenpunkte bereit.
  /// </summary>
  internal static class AccublocDatenpunkte
  {
    /// <summary>
    /// Also used as the file name when the data is looked up in an external file instead of the
    /// embedded resource.
    /// </summary>
    public const string DatenbankDateiName = "AccublocDatenpunkte.xml";

    /// <summary>
    /// Die Datenpunkte befinden sich in Abhängigkeit vom Accubloctyp in der RWZ- und der Druckkurve in den ersten
    /// beiden Dictionarys. Es muss also gelten: Die Schlüssel der Dictionarys und der Liste müssen übereinstimmen.
    /// </summary>
    private static Dictionary<string, Parabel> m_WirkungsgradKurven;
    private static Dictionary<string, Potenzfunktion2> m_DruckverlustKurven;
    private static Dictionary<string, double> m_Typen;
    /// <summary>
    /// Keeps the types in file order. Callers receive a copy, so they cannot change this list.
    /// </summary>
    private static List<string> m_AlleTypen;
    /// <summary>
    /// Remains null until a load succeeds. The Version property then reports 0.
    /// </summary>
    private static int? m_HighestVersion;
    private static bool m_SindDatenVonExternerDatei;

    /// <summary>
    /// Die Methode liefert eine Liste aller verfügbaren Accubloctypen.
    /// </summary>
    public static List<string> HoleAlleTypen()
    {
      // ggf. RWZ- und Pkurven laden
      if (m_AlleTypen == null)
        Laden();
      // Still null after a failed load, in which case an empty list is returned.
      if (m_AlleTypen == null)
        return (new List<string>());
      List<string> alleTypen = new List<string>(m_AlleTypen);
      return (alleTypen);
    }

    /// <summary>
    /// Die Methode liefert die Rückwärmzahl bei gegebenem Accubloctyp und der Anströmgeschwindigkeit vAnström.
    /// </summary>
    /// <param name="typ">Accubloctyp</param>
    /// <param name="vAnström">Anströmgeschwindigkeit [m/s]</param>
    /// <returns>Rückwärmzahl</returns>
    /// <exception cref="KeyNotFoundException">falls der Accubloctyp nicht vorhanden ist</exception>
    public static double HoleRWZ(string typ, double vAnström)
    {
      // ggf. RWZ- und Pkurven laden
      if (m_WirkungsgradKurven == null)
        Laden();
      // If loading failed, 0 is returned instead of throwing. An unknown type still throws
      // KeyNotFoundException.
      if (m_WirkungsgradKurven == null)
        return (0.0);
      Parabel rwzKurve = m_WirkungsgradKurven[typ];
      return (rwzKurve.BerechneY(vAnström));
    }

    /// <summary>
    /// Die Methode liefert den Druckverlust bei gegebenem Accubloctyp, Dichte und der Anströmgeschwindigkeit vAnström.
    /// </summary>
    /// <param name="typ">Accubloctyp</param>
    /// <param name="vAnström">Anströmgeschwindigkeit [m/s]</param>
    /// <param name="dichte">Dichte [kg/m³]</param>
    /// <returns>Druckverlust [Pa]</returns>
    /// <exception cref="KeyNotFoundException">falls der Accubloctyp nicht vorhanden ist</exception>
    public static double HoleDruckverlust(string typ, double dichte, double vAnström)
    {
      // ggf. RWZ- und Pkurven laden
      if (m_DruckverlustKurven == null)
        Laden();
      if (m_DruckverlustKurven == null)
        return (0.0);
      Potenzfunktion2 pKurve = m_DruckverlustKurven[typ];
      return (pKurve.BerechneY(dichte, vAnström));
    }

    /// <summary>
    /// Die Methode liefert die Speicherlänge bei gegebenem Accubloctyp.
    /// </summary>
    /// <param name="typ">Accubloctyp</param>
    /// <returns>Speicherlänge [m]</returns>
    /// <exception cref="KeyNotFoundException">falls der Accubloctyp nicht vorhanden ist</exception>
    public static double HoleSpeicherlänge(string typ)
    {
      // ggf. RWZ- und Pkurven laden
      if (m_Typen == null)
        Laden();
      if (m_Typen == null)
        return (0.0);
      // An unknown type throws KeyNotFoundException.
      return (m_Typen[typ]);
    }

    /// <summary>
    /// Die Methode liefert true, wenn zu den übergebenen Typ Accublocdaten vorhanden sind.
    /// </summary>
    public static bool IstTypVorhanden(string typ)
    {
      // ggf. Typen laden
      if (m_Typen == null)
        Laden();
      if (m_Typen == null)
        return (false);
      return (m_Typen.ContainsKey(typ));
    }

    /// <summary>
    /// Holt die Versionsnummer der Accubloc-Leistungsberechnungsdaten.
    /// </summary>
    public static int Version
    {
      get
      {
        // ggf. RWZ- und Pkurven laden
        if (m_DruckverlustKurven == null)
          Laden();
        // The version is the highest one found across all type entries. A missing attribute counts
        // as 0.
        if (m_HighestVersion == null)
          return 0;
        return ((int)m_HighestVersion);
      }
    }

    /// <summary>
    /// Each call replaces all caches. Every type element must carry exactly three support points
    /// numbered 1 to 3. Any missing or unparseable value aborts the whole load and leaves the
    /// caches null.
    /// </summary>
    private static void Laden()
    {
      m_AlleTypen = new List<string>();
      m_WirkungsgradKurven = new Dictionary<string, Parabel>();
      m_DruckverlustKurven = new Dictionary<string, Potenzfunktion2>();
      m_Typen = new Dictionary<string, double>();

      using (Stream s = Utilities.HoleEingebetteDatei(Properties.Resources.AccublocDatenpunkte, DatenbankDateiName, out m_SindDatenVonExternerDatei))
      {
        try
        {
          int highestVersion = 0;
          XmlDocument doc = new XmlDocument();
          doc.Load(s);
          foreach (XmlElement typElement in doc.DocumentElement.ChildNodes)
          {
            string typ = typElement.GetAttribute("accublocTyp");
            // Values are parsed with the invariant culture, so decimal points are required
            // regardless of the user's locale.
            double speicherlänge = double.Parse(typElement.GetAttribute("speicherlänge"), CultureInfo.InvariantCulture);
            string version = typElement.GetAttribute("version");
            int iVersion = 0;
            if (!string.IsNullOrEmpty(version))
            {
              iVersion = int.Parse(version, CultureInfo.InvariantCulture);
            }

            if (highestVersion < iVersion)
              highestVersion = iVersion;

            List<VorgabePunkt> wirkungsgradVorgabePunkte = new List<VorgabePunkt>();
            List<VorgabePunkt2> druckverlustVorgabePunkte = new List<VorgabePunkt2>();
            for (int i = 1; i <= 3; ++i)
            {
              // RWZ-Kurve
              string sIndex = i.ToString(CultureInfo.InvariantCulture);

              double vAnström = double.Parse(typElement.GetAttribute("vAnström" + sIndex), CultureInfo.InvariantCulture);
              double rwzTrocken = double.Parse(typElement.GetAttribute("rwzTrocken" + sIndex), CultureInfo.InvariantCulture);
              double d = double.Parse(typElement.GetAttribute("d" + sIndex), CultureInfo.InvariantCulture);

              VorgabePunkt wirkungsgradVP = new VorgabePunkt(vAnström, rwzTrocken);
              wirkungsgradVorgabePunkte.Add(wirkungsgradVP);

              // Druckverlust-Kurve
              double drToKg = double.Parse(typElement.GetAttribute("p" + sIndex), CultureInfo.InvariantCulture);
              // Each pressure-loss point combines d, the face velocity and the p value, so the
              // curve depends on both density and velocity.
              VorgabePunkt2 druckverlustVP = new VorgabePunkt2(d, vAnström, drToKg);

              druckverlustVorgabePunkte.Add(druckverlustVP);
            }

            // A duplicate type name makes a Dictionary.Add below throw, which aborts the load.
            m_AlleTypen.Add(typ);
            // RWZ-Kurve
            m_WirkungsgradKurven.Add(typ, new Parabel(wirkungsgradVorgabePunkte));

            // Druckverlust-Kurve
            Potenzfunktion2 pKurve = new Potenzfunktion2(druckverlustVorgabePunkte);
            m_DruckverlustKurven.Add(typ, pKurve);

            // Typen
            m_Typen.Add(typ, speicherlänge);
          }
          m_HighestVersion = highestVersion;
        }
        catch (Exception)
        {
          m_AlleTypen = null;
          m_WirkungsgradKurven = null;
          m_Typen = null;
        }
      }
    }
  }
}
