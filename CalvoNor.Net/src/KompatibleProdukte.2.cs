/*
 * Keeps lists of supported data object types and file extensions and answers membership queries.
 * Type checks are exact and case-sensitive, while extension checks ignore case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CalvoNor.Net
{
  internal class KompatibleProdukte
  {
    private readonly List<string> m_UnterstützteDatenObjektTypen;
    private readonly List<string> m_UnterstützteDateiErweiterungen;


    public IEnumerable<string> UnterstützteDatenObjektTypen
    {
      get { return (m_UnterstützteDatenObjektTypen); }
    }

    public IEnumerable<string> UnterstützteDateiErweiterungen
    {
      get { return (m_UnterstützteDateiErweiterungen); }
    }

    public KompatibleProdukte(IEnumerable<string> unterstützteDatenObjektTypen, IEnumerable<string> unterstützteDateiErweiterungen)
    {
      // Copies the given sequences, so later changes to the caller's collections have no effect
      // here; a null argument throws ArgumentNullException.
      m_UnterstützteDatenObjektTypen = new List<string>(unterstützteDatenObjektTypen);
      m_UnterstützteDateiErweiterungen = new List<string>(unterstützteDateiErweiterungen);
    }

    public bool IstDatenObjektTypUnterstützt(string typ)
    {
      return (m_UnterstützteDatenObjektTypen.Contains(typ));
    }

    public bool IstDateiErweiterungUnterstützt(string dateiErweiterung)
    {
      // Both sides are lowered with the invariant culture, so ".XML" matches a stored ".xml"; a
      // null argument throws.
      dateiErweiterung = dateiErweiterung.ToLower(CultureInfo.InvariantCulture);
      foreach (string stringToCheck in m_UnterstützteDateiErweiterungen)
        if (stringToCheck.ToLowerInvariant() == dateiErweiterung)
          return (true);
      return (false);
    }
  }
}
