/*
 * Holds a project's header data (customer, contacts, notes, delivery and payment terms, validity,
 * alternative price and weight, display switches) and moves it through two channels: serialization
 * via the [Serializable] attribute with its callbacks, and an XML element block that ErzeugeXml
 * writes and LeseVonXml reads back. The value -1 marks an unset alternative price or weight; the
 * constructor and the Lösche methods set it, and the IstGesetzt methods test for it. The
 * serialization callbacks stamp the current extension name on write and drop the two extension
 * fields on read when that name no longer matches.
 */
#region Using Directives

using System.Xml;
using System;
using System.Runtime.Serialization;
using System.Globalization;
#endregion

namespace CalvoNor.Net
{
	/// <summary>
	/// Every field carries OptionalField, so a stream that lacks a field still deserializes; that
	/// field keeps whatever value it had before the stored values were assigned, as
	/// BeforeDeserializing arranges for the three Individuell flags.
	/// </summary>
	[Serializable]
	public class ProjektDaten
	{
		[OptionalField]
		public string KundenID;
		[OptionalField]
		public string Kunde;
		[OptionalField]
		public string SachbearbeiterKunde;
		[OptionalField]
		public string SachbearbeiterEvbeto;
		[OptionalField]
		public string Hinweise;
		[OptionalField]
		public string Projekt;
		[OptionalField]
		public string Beschreibung;
		[OptionalField]
		public string Referenz;
		[OptionalField]
		public string Lieferzeit; // Die Lieferzeit kann entweder Individuell gewählt sein (wenn IstLieferzeitIndividuell == true) oder gleich dem Standard (IstLieferzeitIndividuell == false)
		[OptionalField]
		public string Zahlungsbedingungen;
		[OptionalField]
		public string Lieferbedingungen;
		[OptionalField, Obsolete]
		public string Gültigkeit;
		/// <summary>
		/// Written to and read from the "Validity" element; when that element is absent or empty,
		/// LeseVonXml leaves it at 0.
		/// </summary>
		[OptionalField]
		public int GültigkeitInMonate;
		/// <summary>
		/// -1 means no alternative price; Währung qualifies this value and is cleared with it in
		/// LöscheAlternativPreis.
		/// </summary>
		[OptionalField]
		public double AlternativPreis;
		[OptionalField]
		public string Währung;
		[OptionalField]
		public double AlternativGewicht;
		[OptionalField]
		public bool AbmessungenAusblenden;
		[OptionalField]
		public bool PreisAusblenden;
		[OptionalField]
		public string ProduktHinweise;

		/// <summary>
		/// These three flags default to true both when a serialized stream lacks them and when
		/// LeseVonXml finds no matching element.
		/// </summary>
		[OptionalField]
		public bool IstLieferzeitIndividuell;
		[OptionalField]
		public bool IstLieferbedingungenIndividuell;
		[OptionalField]
		public bool IstZahlungsbedingungenIndividuell;

		/// <summary>
		/// OnSerializing overwrites this name on every save, and OnDeserialized compares it with
		/// the current name on every load.
		/// </summary>
		[OptionalField]
		public string ExtensionName;
		[OptionalField]
		public string ExtensionFeld1;
		[OptionalField]
		public string ExtensionFeld2;

		/// <summary>
		/// Starting both alternative values at -1 makes a fresh object report neither as set;
		/// LeseVonXml relies on this when those elements are missing or empty.
		/// </summary>
		public ProjektDaten()
		{
			AlternativPreis = -1;
			AlternativGewicht = -1;
		}


		/// <summary>
		/// Runs before the stored values are assigned, so flags present in the stream overwrite
		/// these trues and only streams without them keep true.
		/// </summary>
		[OnDeserializing]
		private void BeforeDeserializing(StreamingContext context)
		{
			// Standardmäßig ist immer die "Individuell"-Auswahl an, damit Projekte, die vor der Trennung Eigene/Standard gespeichert wurden, so angezeigt werden, wie sie gespeichert wurden.
			IstLieferzeitIndividuell = true;
			IstLieferbedingungenIndividuell = true;
			IstZahlungsbedingungenIndividuell = true;
		}

		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			// Any mismatch clears both extension fields, including a stored name with no current
			// extension or the reverse; for example, stored "A" and current null clears them,
			// while ExtensionName itself keeps the stored value.
			if (UiCustomization.Instance.GetExtensionNameOrNull() != ExtensionName) {
                ExtensionFeld1 = null;
                ExtensionFeld2 = null;
            }
		}

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
			// Replaces the stored name, so an object loaded under another extension is saved with
			// the current name.
			ExtensionName = UiCustomization.Instance.GetExtensionNameOrNull();
        }

		/// <summary>
		/// Überträgt die hier gespeicherten Werte in das angegebene Objekt.
		/// </summary>
		/// <param name="projektDaten">Das Objekt, in das diese Werte kopiert werden sollen.</param>
        public void CopyTo(ProjektDaten projektDaten)
        {
            // Copies field by field onto an existing object; strings are immutable, so the two
            // objects share no state that can be changed in place.
            projektDaten.KundenID = this.KundenID;
            projektDaten.Kunde = this.Kunde;
            projektDaten.Projekt = this.Projekt;
            projektDaten.SachbearbeiterKunde = this.SachbearbeiterKunde;
            projektDaten.SachbearbeiterEvbeto = this.SachbearbeiterEvbeto;
            projektDaten.Hinweise = this.Hinweise;
            projektDaten.Beschreibung = this.Beschreibung;
            projektDaten.Referenz = this.Referenz;
            projektDaten.Lieferzeit = this.Lieferzeit;
            projektDaten.Zahlungsbedingungen = this.Zahlungsbedingungen;
            projektDaten.Lieferbedingungen = this.Lieferbedingungen;
            projektDaten.GültigkeitInMonate = this.GültigkeitInMonate;
            projektDaten.AlternativPreis = this.AlternativPreis;
            projektDaten.Währung = this.Währung;
            projektDaten.AbmessungenAusblenden = this.AbmessungenAusblenden;
            projektDaten.PreisAusblenden = this.PreisAusblenden;
            projektDaten.AlternativGewicht = this.AlternativGewicht;
            projektDaten.ProduktHinweise = this.ProduktHinweise;

            projektDaten.IstLieferzeitIndividuell = this.IstLieferzeitIndividuell;
            projektDaten.IstLieferbedingungenIndividuell = this.IstLieferbedingungenIndividuell;
            projektDaten.IstZahlungsbedingungenIndividuell = this.IstZahlungsbedingungenIndividuell;

            // Extension fields are copied as they stand; the extension name is compared only
            // during deserialization.
            projektDaten.ExtensionName = ExtensionName;
            projektDaten.ExtensionFeld1 = ExtensionFeld1;
            projektDaten.ExtensionFeld2 = ExtensionFeld2;
        }

		public void LöscheAlternativPreis()
		{
			// The currency only qualifies the alternative price, so it is cleared along with it.
			AlternativPreis = -1;
			Währung = null;
		}

		public void LöscheAlternativGewicht()
		{
			AlternativGewicht = -1;
		}

		public void LöscheLieferzeit()
		{
			Lieferzeit = null;
			// With the flag false and the text null, the delivery time falls back to the standard
			// choice.
			IstLieferzeitIndividuell = false;
		}

		public bool IstAlternativPreisGesetzt()
		{
			// An exact comparison with the sentinel, so any other value, including 0, counts as
			// set.
			return AlternativPreis != -1;
		}

		public bool IstAlternativGewichtGesetzt()
		{
			return AlternativGewicht != -1;
		}

		public void LöscheProduktHinweise()
		{
			ProduktHinweise = null;
		}

		#region Hilfsmethoden
		/// <summary>
		/// Joins both note texts with a line break when both are non-empty; for example, "A" and
		/// "B" give "A", newline, "B". If Hinweise is empty, ProduktHinweise is returned as is,
		/// even when it is null or empty too.
		/// </summary>
		public string AlleProjektHinweise
		{
			get
			{
				if (string.IsNullOrEmpty(Hinweise))
					return ProduktHinweise;
				if (string.IsNullOrEmpty(ProduktHinweise))
					return Hinweise;

				return Hinweise + Environment.NewLine + ProduktHinweise;
			}
		}

		/// <summary>
		/// False only when both Hinweise and ProduktHinweise are null or empty.
		/// </summary>
		public bool HatAlleHinweise()
		{
			return !string.IsNullOrEmpty(AlleProjektHinweise);
		}
		#endregion

		#region XML - Datentransfer
		/// <summary>
		/// Erzeugt einen Projekt-Daten-Block im angegebenen XML-Node.
		/// </summary>
		/// <param name="parentElement">Das XML-Element, in das die Projektdaten geschrieben werden.</param>
		public void ErzeugeXml(XmlElement parentElement)
		{
			// Values are written in a fixed order; bools become "True" or "False", and numbers use
			// the invariant culture, so -1 is written as "-1" and 12.5 as "12.5" whatever the UI
			// culture. LeseVonXml parses them back with the same culture, so the unset marker
			// survives the round trip.
			if (parentElement == null)
				throw new ArgumentNullException("parentElement");
			
			#region Schreibe alle Werte im XML-Document

			// Kundennummer
			SchreibeElement(parentElement, "CustomerID", KundenID);

			// Kunde
			SchreibeElement(parentElement, "Customer", Kunde);

			// Einkaufssachbearbeiter
			SchreibeElement(parentElement, "OurContactPerson", SachbearbeiterEvbeto);

			// Einkaufssachbearbeiter
			SchreibeElement(parentElement, "CustomerContactPerson", SachbearbeiterKunde);

			// Hinweise
			SchreibeElement(parentElement, "CommonInformation", Hinweise);

			// Projekt
			SchreibeElement(parentElement, "Project", Projekt);

			// Beschreibung
			SchreibeElement(parentElement, "Description", Beschreibung);

			// Referenz
			SchreibeElement(parentElement, "Reference", Referenz);

			// Lieferzeit
			SchreibeElement(parentElement, "DeliveryTime", Lieferzeit);

			// IstLieferzeitIndividuell
			SchreibeElement(parentElement, "IsIndividualDeliveryTime", IstLieferzeitIndividuell.ToString(CultureInfo.InvariantCulture));

			// Zahlungsbedingungen
			SchreibeElement(parentElement, "TermsOfPayment", Zahlungsbedingungen);

			// IstZahlungsbedingungenIndividuell
			SchreibeElement(parentElement, "IsIndividualTermsOfPayment", IstZahlungsbedingungenIndividuell.ToString(CultureInfo.InvariantCulture));

			// Lieferbedingungen
			SchreibeElement(parentElement, "TermsOfDelivery", Lieferbedingungen);

			// IstLieferbedingungenIndividuell
			SchreibeElement(parentElement, "IsIndividualTermsOfDelivery", IstLieferbedingungenIndividuell.ToString(CultureInfo.InvariantCulture));

			// Gültigkeit
			SchreibeElement(parentElement, "Validity", GültigkeitInMonate.ToString(CultureInfo.InvariantCulture));

			// Alternativ Preis
			SchreibeElement(parentElement, "AlternativePrice", AlternativPreis.ToString(CultureInfo.InvariantCulture));

			// Währung
			SchreibeElement(parentElement, "Currency", Währung);

			// Alternativ Gewicht
			SchreibeElement(parentElement, "AlternativeWeight", AlternativGewicht.ToString(CultureInfo.InvariantCulture));

			// AbmessungenAusblenden
			SchreibeElement(parentElement, "HideDimensions", AbmessungenAusblenden.ToString(CultureInfo.InvariantCulture));

			// PreisAusblenden
			SchreibeElement(parentElement, "HidePrice", PreisAusblenden.ToString(CultureInfo.InvariantCulture));

			// ProduktHinweise
			SchreibeElement(parentElement, "ProductspecificInformation", ProduktHinweise);
			#endregion
		}

		/// <summary>
		/// Each value goes into a child element named elementName; a null value gives an element
		/// without text.
		/// </summary>
		private void SchreibeElement(XmlElement parentElement, string elementName, string wert)
		{
			var child = UIUtilities.CreateChildElement(parentElement, elementName);
			child.InnerText = wert;
		}

		/// <summary>
		/// Erzeugt und Liest einen neuen Projekt-Daten Block aus dem XMl
		/// </summary>
		/// <param name="parentElement">Das XML-Element, von dem die Projektdaten gelesen werden.</param>
		public static ProjektDaten LeseVonXml(XmlElement parentElement)
		{
			// Rejects a missing parent before any element is read.
			if (parentElement == null)
				throw new ArgumentNullException("parentElement");

			// The constructor defaults (-1 alternatives, false flags, 0 validity) stay in place
			// for typed elements that are absent and have no default given.
			var result = new ProjektDaten();

			#region Lade alle Werte aus dem XML

			// Kundennummer
			LeseElement(parentElement, "CustomerID", ref result.KundenID);

			// Kunde
			LeseElement(parentElement, "Customer", ref result.Kunde);

			// Einkaufssachbearbeiter
			LeseElement(parentElement, "OurContactPerson", ref result.SachbearbeiterEvbeto);

			// Einkaufssachbearbeiter
			LeseElement(parentElement, "CustomerContactPerson", ref result.SachbearbeiterKunde);

			// Hinweise
			LeseElement(parentElement, "CommonInformation", ref result.Hinweise);

			// Projekt
			LeseElement(parentElement, "Project", ref result.Projekt);

			// Beschreibung
			LeseElement(parentElement, "Description", ref result.Beschreibung);

			// Referenz
			LeseElement(parentElement, "Reference", ref result.Referenz);

			// Lieferzeit
			LeseElement(parentElement, "DeliveryTime", ref result.Lieferzeit);

			// Ist Lieferzeit individuell
			LeseElement<bool>(parentElement, "IsIndividualDeliveryTime", ref result.IstLieferzeitIndividuell, true);
			
			// Ist Zahlungsbedingungen individuell
			LeseElement<bool>(parentElement, "IsIndividualTermsOfPayment", ref result.IstZahlungsbedingungenIndividuell, true);

			// Ist Lieferbedingungen individuell
			LeseElement<bool>(parentElement, "IsIndividualTermsOfDelivery", ref result.IstLieferbedingungenIndividuell, true);

			// Zahlungsbedingungen
			LeseElement(parentElement, "TermsOfPayment", ref result.Zahlungsbedingungen);

			// Lieferbedingungen
			LeseElement(parentElement, "TermsOfDelivery", ref result.Lieferbedingungen);

			// Gültigkeit in Monaten
			LeseElement<int>(parentElement, "Validity", ref result.GültigkeitInMonate);

			// Alternativpreis
			LeseElement<double>(parentElement, "AlternativePrice", ref result.AlternativPreis);

			// Währung
			LeseElement(parentElement, "Currency", ref result.Währung);

			// Alternativgewicht
			LeseElement<double>(parentElement, "AlternativeWeight", ref result.AlternativGewicht);

			// Abmessungen Ausblenden
			LeseElement<bool>(parentElement, "HideDimensions", ref result.AbmessungenAusblenden);

			// Preis Ausblenden
			LeseElement<bool>(parentElement, "HidePrice", ref result.PreisAusblenden);

			// Produktspezifische Hinweise
			LeseElement(parentElement, "ProductspecificInformation", ref result.ProduktHinweise);
			#endregion

			// The object returned holds only the values found in the XML plus the defaults
			// described above.
			return result;
		}

		private static void LeseElement(XmlElement parentElement, string elementName, ref string wert)
		{
			// The element name is used as a relative XPath, so only the first direct child of that
			// name is read.
			var element = parentElement.SelectSingleNode(elementName) as XmlElement;

			// A missing element sets the string to null, overwriting any earlier value, while an
			// empty element gives an empty string.
			if (element != null)
				wert = element.InnerText;
			else
				wert = null;
		}

		/// <summary>
		/// Reuses the string reader, then converts the text to T; an optional default applies only
		/// when the text is null or empty.
		/// </summary>
		private static void LeseElement<T>(XmlElement parentElement, string elementName, ref T wert, T? defaultValue = null) where T : struct
		{
			string textt = null;
			LeseElement(parentElement, elementName, ref textt);
			// Example: "12" for int gives 12, and "True" for bool gives true; text that cannot be
			// converted makes Convert.ChangeType throw, and that exception leaves LeseVonXml.
			if (!string.IsNullOrEmpty(textt))
				wert = (T)Convert.ChangeType(textt, typeof(T), CultureInfo.InvariantCulture);
			else {
				// Without a default, wert stays unchanged; for example, a missing
				// "AlternativePrice" keeps the constructor's -1.
				if (defaultValue != null)
					wert = (T)defaultValue;
			}
		}
		#endregion
	}
}
