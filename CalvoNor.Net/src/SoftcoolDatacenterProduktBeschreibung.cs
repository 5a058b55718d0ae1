/*
 * Describes the Softcool Datacenter product: its file extension and ids, how it recognises its
 * data objects and files, and which product object and serializer it creates.
 */
using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zusammenfassung für SoftcoolDatacenterProdukt.
	/// </summary>
	internal sealed class SoftcoolDatacenterProduktBeschreibung : IProduktbeschreibung
	{
		private static SoftcoolDatacenterProduktBeschreibung m_Instance;

		public static IProduktbeschreibung Instance
		{
			get
			{
				// Creates one shared instance on first access and returns it afterwards.
				if (m_Instance == null)
					m_Instance = new SoftcoolDatacenterProduktBeschreibung();
				return m_Instance;
			}
		}

        public string DateiErweiterung
        {
			get { return "wpsc"; }
		}

		public string ProduktId
		{
			get
			{
				// Extension plus suffix, giving "wpscDC".
				return DateiErweiterung + "DC";
			}
		}

        public string NameId
        {
			get { return "Produkt.SoftcoolDatacenter"; }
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
			// Requires an exact type match, so subclasses of HE are rejected; the object must then
			// be both a Softcool and a Datacenter Softcool product.
			if (DatenObjektTyp != datenObjekt.GetType())
				return false;

			var plattentauscherObjekt = (HE) datenObjekt;
			if (!plattentauscherObjekt.IstSoftcoolProdukt)
				return false;

			return plattentauscherObjekt.IstDatacenterSoftcoolProdukt;
		}

		public bool IstDateiVonProdukt(string datei)
		{
			// The extension check ignores case, so "plan.WPSC" passes; the file is then
			// deserialized, and any failure there counts as not belonging to this product.
			if (!datei.EndsWith(System.String.Format(".{0}", DateiErweiterung), StringComparison.CurrentCultureIgnoreCase))
				return false;

			try
			{
				var plattentauscherObjekt = HE.Deserialize(datei);
				return plattentauscherObjekt.IstDatacenterSoftcoolProdukt;
			}
			catch(Exception)
			{
			}

			return false;
		}

		public IProduktDatenObjektSerialisierer Serialisierer
		{
			// Returns a new serializer on every access.
			get { return new DefaultSerializer(); }
		}

		/// <summary>
		/// This product has no product information sheet.
		/// </summary>
		public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
		{
			return null;
		}
	}
}
