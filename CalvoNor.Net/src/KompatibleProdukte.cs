/*
 * Holds two fixed lists, the supported data object types and the supported file extensions, and
 * answers membership questions against them.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal class KompatibleProdukte
    {
        // Attribute
        // ---------
        private readonly List<string> m_UnterstützteDatenObjektTypen;
        private readonly List<string> m_UnterstützteDateiErweiterungen;


        // Eigenschaften
        // -------------
        public IEnumerable<string> UnterstützteDatenObjektTypen
        {
            get
            {
                return this.m_UnterstützteDatenObjektTypen;
            }
        }

        public IEnumerable<string> UnterstützteDateiErweiterungen
        {
            get
            {
                return this.m_UnterstützteDateiErweiterungen;
            }
        }


        // Konstruktor
        // -----------
        public KompatibleProdukte(IEnumerable<string> unterstützteDatenObjektTypen, IEnumerable<string> unterstützteDateiErweiterungen)
        {
            // Both sequences are copied, so later changes by the caller have no effect; a null
            // argument makes the List constructor throw.
            this.m_UnterstützteDatenObjektTypen = new List<string>(unterstützteDatenObjektTypen);
            this.m_UnterstützteDateiErweiterungen = new List<string>(unterstützteDateiErweiterungen);
        }


        // Methoden
        // --------
        public bool IstDatenObjektTypUnterstützt(string typ)
        {
            // Exact, case-sensitive comparison, unlike the extension check below.
            return this.m_UnterstützteDatenObjektTypen.Contains(typ);
        }

        public bool IstDateiErweiterungUnterstützt(string dateiErweiterung)
        {
            // Both sides are lower-cased invariantly, so ".PDF" matches a stored ".pdf". The dot
            // is compared as given, so "pdf" does not match ".pdf". A null argument throws here.
            dateiErweiterung = dateiErweiterung.ToLower(CultureInfo.InvariantCulture);

            foreach (string erweiterung in this.m_UnterstützteDateiErweiterungen)
            {
                if (erweiterung.ToLowerInvariant() == dateiErweiterung)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
