/*
 * Describes the product to the host in two variants chosen by one flag, each kept as a shared
 * instance created on first access. The flag selects the file extension, which is also the product
 * ID, the name key, and whether a compatibility list is offered. ErzeugeProdukt passes the same
 * flag to each new product, so a product and its description agree.
 */
using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Beschreibung des Produkts für die Programmsteuerung
	/// </summary>
   internal sealed class GegenstromProduktBeschreibung : IProduktbeschreibung, IServiceProvider
	{
		private static GegenstromProduktBeschreibung m_Instance;
      private static GegenstromProduktBeschreibung m_RekPlusDllInstance;
      private readonly bool m_BenutzeRekPlusDll;
      private readonly KompatibleProdukte m_KompatibleProdukte;

      public GegenstromProduktBeschreibung(bool benutzeRekPlusDll)
      {
         m_BenutzeRekPlusDll = benutzeRekPlusDll;
         // Only the variant without the flag builds a compatibility list; in the other the field
         // stays null, and GetService returns null for it.
         if (!benutzeRekPlusDll)
         {
            m_KompatibleProdukte = new KompatibleProdukte(new[] { "CalvoNor.Net.RekPlus" }, new[] { "wprp" });
         }
      }

      /// <summary>
      /// Singleton
      /// </summary>
      public static IProduktbeschreibung Instance
      {
         get
         {
            if (m_Instance == null)
               m_Instance = new GegenstromProduktBeschreibung(false);
            return m_Instance;
         }
      }

      /// <summary>
      /// Singleton
      /// </summary>
      public static IProduktbeschreibung RekPlusDllInstance
      {
         get
         {
            if (m_RekPlusDllInstance == null)
               m_RekPlusDllInstance = new GegenstromProduktBeschreibung(true);
            return m_RekPlusDllInstance;
         }
      }

      ///<summary>
      ///DateiErweiterung
      ///</summary>
      public string DateiErweiterung
      {
         get
         {
            return m_BenutzeRekPlusDll ? "wprp" : "wpcx";
         }
      }

      /// <summary>
      /// ProduktId
      /// </summary>
      public string ProduktId
      {
         get
         {
            // The product ID is the file extension, so both change together with the flag.
            return DateiErweiterung;
         }
      }

      /// <summary>
      /// NameId
      /// </summary>
      public string NameId
      {
         get
         {
            return m_BenutzeRekPlusDll ? "Produkt.RekPlus" : "Produkt.GegenstromTauscher";
         }
      }

      public IProdukt ErzeugeProdukt()
      {
         return new GegenstromProdukt(m_BenutzeRekPlusDll);
      }

      public Type DatenObjektTyp => typeof(Gegenstrom);

      public bool IstDatenObjektvonProdukt(object datenObjekt)
      {
         var objektTyp = datenObjekt.GetType();
         // The type must match exactly, so an object of a type derived from Gegenstrom is not
         // accepted.
         if (DatenObjektTyp != objektTyp)
         {
            return false;
         }

         return true;
      }

      public bool IstDateiVonProdukt(string datei)
      {
         // The extension is compared case-insensitively with a leading dot: with the flag off,
         // "Projekt.WPCX" matches, while a name ending in "wpcx" without the dot does not.
         if (!datei.EndsWith("." + DateiErweiterung, StringComparison.CurrentCultureIgnoreCase))
         {
            return false;
         }

         return true;
      }

      public IProduktDatenObjektSerialisierer Serialisierer => new GegenstromSerializer();

      public object GetService(Type serviceType)
      {
         // Only the compatibility list is served, and only without the flag; every other request
         // gets null.
         if (serviceType == typeof(KompatibleProdukte) && !m_BenutzeRekPlusDll)
         {
            return m_KompatibleProdukte;
         }

         return null;
      }

      public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
      {
         // Only the Enthalpie category has a file; "de" selects the German file, any other
         // language ID the other file, and any other or null category yields null.
         if (produktKategorie == ProduktKategorie.Enthalpie)
         {
            if (languageId == "de")
            {
               return "02_vapobloc.pdf";
            }

            return "02_vapobloc-eng.pdf";
         }

         return null;
      }
   }
}
