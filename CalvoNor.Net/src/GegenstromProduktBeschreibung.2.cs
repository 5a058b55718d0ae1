/*
 * Describes the counterflow product in two fixed variants, with and without the RekPlus DLL,
 * giving each its file extension, name key and product factory; only the variant without the DLL
 * advertises compatibility with the RekPlus product and its wprp extension.
 */
using System;

namespace CalvoNor.Net
{
	internal sealed class GegenstromProduktBeschreibung : IProduktbeschreibung
	{
		/// <summary>
		/// Each instance is created on first access and reused for all later calls.
		/// </summary>
		private static GegenstromProduktBeschreibung m_Instance;
		private static GegenstromProduktBeschreibung m_RekPlusDllInstance;
		
		private readonly bool m_BenutzeRekPlusDll;
		private readonly KompatibleProdukte m_KompatibleProdukte;
		
			public GegenstromProduktBeschreibung(bool benutzeRekPlusDll)
		{
			m_BenutzeRekPlusDll = benutzeRekPlusDll;
			if (!benutzeRekPlusDll)
			{
				m_KompatibleProdukte = new KompatibleProdukte(new string[] { "CalvoNor.Net.RekPlus" }, new string[] { "wprp" });
			}
		}

		public static IProduktbeschreibung Instance
		{
			get { return m_Instance ?? (m_Instance = new GegenstromProduktBeschreibung(false)); }
		}

		public static IProduktbeschreibung RekPlusDllInstance
		{
			get { return m_RekPlusDllInstance ?? (m_RekPlusDllInstance = new GegenstromProduktBeschreibung(true)); }
		}
		
		#region IProduktbeschreibung Members

		public string DateiErweiterung
		{
			get
			{
				if (m_BenutzeRekPlusDll)
				{
					return "wprp";
				}
				else
				{
					return "wpcx";
				}
			}
		}

		public string ProduktId
		{
			get
			{
				return DateiErweiterung;
			}
		}
		
		public string NameId
		{
			get
			{
				if (m_BenutzeRekPlusDll)
				{
					return "Produkt.RekPlus";
				}
				else
				{
					return "Produkt.GegenstromTauscher";
				}
			}
		}
		
		public IProdukt ErzeugeProdukt()
		{
			return new GegenstromProdukt(m_BenutzeRekPlusDll);
		}
		
		public Type DatenObjektTyp
		{
			get { return typeof(Gegenstrom); }
		}
		
		/// <summary>
		/// Requires exactly the Gegenstrom type, so a derived type returns false.
		/// </summary>
		public bool IstDatenObjektvonProdukt(object datenObjekt)
		{
			if (DatenObjektTyp != datenObjekt.GetType())
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Matches the extension with its dot and ignoring case, so "a.WPCX" matches the variant
		/// without the DLL.
		/// </summary>
		public bool IstDateiVonProdukt(string datei)
		{
			if (!datei.EndsWith("." + DateiErweiterung, StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
			return true;
		}
		
		public IProduktDatenObjektSerialisierer Serialisierer
		{
			get { return new GegenstromSerializer(); }
		}

		/// <summary>
		/// Only the variant without the DLL returns the compatibility list; in the DLL variant that
		/// field stays null.
		/// </summary>
		public object GetService(Type serviceType)
		{
			if (serviceType == typeof(KompatibleProdukte) && !m_BenutzeRekPlusDll)
			{
				return m_KompatibleProdukte;
			}
			return null;
		}

		#endregion
	}
}
