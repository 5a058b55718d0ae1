/*
 * Describes the plate heat exchanger product to the surrounding product framework. One shared
 * instance is created on first access. It supplies the "wca" extension, which also serves as the
 * product id, a text id and a factory for the product object. It accepts data objects whose exact
 * type is HE with the standard subtype, and files that end in ".wca".
 */
using System;

namespace CalvoNor.Net
{
	internal sealed class PlattentauscherProduktBeschreibung : IProduktbeschreibung
	{
		private static PlattentauscherProduktBeschreibung m_Instance;

		public static IProduktbeschreibung Instance
		{
			get { return m_Instance ?? (m_Instance = new PlattentauscherProduktBeschreibung()); }
		}

		public string DateiErweiterung
		{
			get { return "wca"; }
		}

		public string ProduktId
		{
			get { return DateiErweiterung; }
		}

		public string NameId
		{
			get { return "Produkt.Plattentauscher"; }
		}

		public IProdukt ErzeugeProdukt()
		{
			return new PlattentauscherProdukt(this);
		}

		public Type DatenObjektTyp
		{
			get { return typeof(HE); }
		}

		public bool IstDatenObjektvonProdukt(object datenObjekt)
		{
			// An exact type comparison, so instances of types derived from HE are rejected. A null
			// argument throws on GetType.
			if (DatenObjektTyp != datenObjekt.GetType())
			{
				return false;
			}
			var heTauscher = (HE)datenObjekt;
			if (heTauscher.UnterTyp != PlattentauscherTypen.PlattentauscherUnterTyp.Standard)
			{
				return false;
			}
			return true;
		}

		public bool IstDateiVonProdukt(string datei)
		{
			// The dot is prepended, so "Anlage.WCA" matches ignoring case, but "Anlagewca" does
			// not.
			if (!datei.EndsWith("." + DateiErweiterung, StringComparison.CurrentCultureIgnoreCase))
			{
				return false;
			}
			return true;
		}

		public IProduktDatenObjektSerialisierer Serialisierer
		{
			get
			{
				return new DefaultSerializer();
			}
		}

		/// <summary>
		/// The plate heat exchanger has no product information sheet.
		/// </summary>
		public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
		{
			return null;
		}
	}
}
