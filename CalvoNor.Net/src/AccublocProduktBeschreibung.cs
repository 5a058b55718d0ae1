/*
 * Describes the Accubloc product to the rest of the program through IProduktbeschreibung. A lazily
 * created shared instance reports the file extension, which also serves as the product id. It
 * creates new AccublocProdukt objects and decides whether a data object or a file path belongs to
 * this product. Data objects match only by exact type, and files only by extension.
 */
using System;

namespace CalvoNor.Net
{
	/// <summary>
	/// Produktbeschreibung für den Accubloc
	/// </summary>
	sealed class AccublocProduktBeschreibung : IProduktbeschreibung
	{
		private static AccublocProduktBeschreibung m_Instance;
		public static IProduktbeschreibung Instance
		{
			get
			{
				// Created on first access and reused by every later caller of Instance.
				if (m_Instance == null) { m_Instance = new AccublocProduktBeschreibung(); }
				return m_Instance;
			}
		}

		#region IProduktbeschreibung Members

		/// <summary>
		/// "wpab", nicht "acc"
		/// </summary>
		public string DateiErweiterung
		{
			get { return "wpab"; }
		}

		/// <summary>
		/// "wpab", nicht "acc"
		/// einmal eindeutige Id
		/// </summary>
		public string ProduktId
		{
			get { return this.DateiErweiterung; }
		}

		public string NameId
		{
			get { return "Produkt.Accubloc"; }
		}

		public IProdukt ErzeugeProdukt()
		{
			return new AccublocProdukt();
		}

		public Type DatenObjektTyp
		{
			get { return typeof(Accubloc); }
		}

		public bool IstDatenObjektvonProdukt(object datenObjekt)
		{
			// Exact type comparison, so a subclass of Accubloc does not count; datenObjekt must
			// not be null.
			if (this.DatenObjektTyp != datenObjekt.GetType()) { return false; }
			return true;
		}

		public bool IstDateiVonProdukt(string datei)
		{
			// Culture-aware and case-insensitive, so "plan.WPAB" matches; the leading dot means a
			// name that merely ends in "wpab" without a dot does not.
			if (!datei.EndsWith("." + this.DateiErweiterung, StringComparison.CurrentCultureIgnoreCase)) { return false; }
			return true;
		}

		public IProduktDatenObjektSerialisierer Serialisierer
		{
			// A new serializer is created on each access.
			get { return new DefaultSerializer(); }
		}

		/// <summary>
		/// This product has no product information sheet.
		/// </summary>
		public string HoleProduktInformationsDateiName(string languageId, ProduktKategorie? produktKategorie)
		{
			return null;
		}
		#endregion // IProduktbeschreibung Members
	}
}
