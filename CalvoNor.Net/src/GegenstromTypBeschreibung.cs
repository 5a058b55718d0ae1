using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace CalvoNor.Net {
	/// <summary>
	/// Verwaltet eine Tauscherbeschreibung des Gegenstromtausches.
	/// </summary>
	internal struct GegenstromTypBeschreibung {
		private readonly GegenstromTypen.Baureihe m_Baureihe;
		private readonly int m_HöhenTyp;
		private readonly int m_MittelteilLängenTyp;
		private readonly int m_PlattenabstandTyp;

		/// <summary>
		/// Ein Wert, der angibt ob der Tauscher einen speziellen Typ hat, mithin also ber die normalen Tauscher
		/// hinausgehen (wie zum Beispiel 3 anstelle 2 Einbauten).
		/// </summary>
		private readonly bool m_IstSpezialTyp;

		/// <summary>
		/// Ruft die Baureihe des Tauschers ab.
		/// </summary>
		public GegenstromTypen.Baureihe Baureihe {
			get { return m_Baureihe; }
		}

		/// <summary>
		/// Ruft den Hhentyp des Tauschers ab.
		/// </summary>
		public int HöhenTyp {
			get { return m_HöhenTyp; }
		}

		/// <summary>
		/// Ruft den Plattenabstandtyp des Tauschers ab.
		/// </summary>
		public int PlattenabstandTyp {
			get { return m_PlattenabstandTyp; }
		}

		/// <summary>
		/// Ruft den Typ der Mittelteillnge ab.
		/// </summary>
		/// <remarks>
		/// Ein Wert von <see langword="0"/> bedeutet Modultausch.
		/// </remarks>
		public int MittelteilLängenTyp {
			get { return m_MittelteilLängenTyp; }
		}

		/// <summary>
		/// Ruft ab, ob der Tauscher aus zwei Teiltypen kombiniert ist (Höhentypen ab 106).
		/// </summary>
		public bool IstKombi {
			get { return CRUtilities.IstTauscherKombiniert (this); }
		}

		/// <summary>
		/// Initialisiert die Struktur <see cref="GegenstromTypBeschreibung"/>.
		/// </summary>
		/// <param name="baureihe">Der Baureihentyp des Tauschers.</param>
		/// <param name="höhenTyp">Der Hhentyp des Tauschers.</param>
		/// <param name="plattenabstandTyp">Der Plattenabstandtyp des Tauschers.</param>
		public GegenstromTypBeschreibung(GegenstromTypen.Baureihe baureihe, int höhenTyp, int plattenabstandTyp) {
			m_Baureihe = baureihe;
			m_HöhenTyp = höhenTyp;
			m_PlattenabstandTyp = plattenabstandTyp;

			// Height type 36 makes a special type with module exchange (middle part type 0) in
			// every series except CR; every other combination gets middle part type 2.
			if (höhenTyp == 36 && baureihe != GegenstromTypen.Baureihe.CR) {
				m_IstSpezialTyp = true;
				m_MittelteilLängenTyp = 0;
			}
			else {
				m_MittelteilLängenTyp = 2;
				m_IstSpezialTyp = false;
			}
		}

		/// <summary>
		/// Initialisiert die Struktur <see cref="GegenstromTypBeschreibung"/>.
		/// </summary>
		/// <param name="produktTyp">Eine Typbeschreibung im Format
		/// "Baureihe-Mittelteillnge-Hhentyp-Breite-Plattenabstandtyp" oder "REK+..".</param>
		/// <exception cref="ArgumentNullException"><paramref name="produktTyp"/> ist <see langword="null"/>.</exception>
		public GegenstromTypBeschreibung(string produktTyp) {
			// An empty string is rejected with the same ArgumentNullException as null.
			if (String.IsNullOrEmpty (produktTyp)) {
				throw new ArgumentNullException ("produktTyp");
			}

			// Codes starting with "REK+" always map to series CR; the two characters after the
			// prefix are the height type, and the plate spacing type is derived from it rather
			// than read from the code.
			if (produktTyp.StartsWith ("REK+")) {
				// Aus dem RekPlus-Bereich
				m_Baureihe = GegenstromTypen.Baureihe.CR;
				m_MittelteilLängenTyp = 2;
				m_HöhenTyp = Int32.Parse (produktTyp.Substring (4, 2), NumberFormatInfo.InvariantInfo);
				m_PlattenabstandTyp = RekPlusUtilities.HolePlattenabstandTyp (m_HöhenTyp);
				m_IstSpezialTyp = false;
				return;
			}

			// Aufsplitten, erstmal anhand der Bindestriche.
			string[] typBestandteile = produktTyp.Split ('-');
			string baureihe = typBestandteile[0];
			// "CB" ist die Baureihe CR mit Epoxy-Block (siehe HoleProduktTyp mit Materialien).
			if (baureihe == "CB") {
				baureihe = "CR";
			}
			m_Baureihe = (GegenstromTypen.Baureihe) Enum.Parse (typeof (GegenstromTypen.Baureihe), baureihe);

			// "X" stands for middle part type 0, the same value HoleProduktTyp writes back as "X".
			if (typBestandteile[1] == "X") { // Nur bei Gegenstrom
				m_MittelteilLängenTyp = 0;
			}
			else {
				m_MittelteilLängenTyp = Int32.Parse (typBestandteile[1], NumberFormatInfo.InvariantInfo);
			}

			// A trailing "S" on the height marks a special type and is cut off before parsing, for
			// example "36S" gives height 36.
			if (typBestandteile[2].EndsWith ("S")) { // Spezialtyp?
				m_IstSpezialTyp = true;
				typBestandteile[2] = typBestandteile[2].Substring (0, typBestandteile[2].Length - 1);
			}
			else {
				m_IstSpezialTyp = false;
			}

			m_HöhenTyp = Int32.Parse (typBestandteile[2], NumberFormatInfo.InvariantInfo);
			m_PlattenabstandTyp = Int32.Parse (typBestandteile[4], NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Ermittelt den Produkttyp anhand der im Objekt gesetzten Angaben und des Arguments.
		/// </summary>
		/// <param name="breiteB">Die Tauscherbreite.</param>
		/// <param name="istGeteilt">Ein Wert, der angibt ob der Tauscher geteilt ist.</param>
		/// <param name="bypass">Die Bypassbeschreibung.</param>
		/// <param name="bypassBreite">Die theoretische Bypassbreite.</param>
		/// <param name="plattenanordnung">Die Plattenanordnung.</param>
		/// <param name="fürTypFilter">Ein Wert, der angibt, ob der Typ im Format für den Typfilter
		/// des Datenmanagers herausgegeben werden soll.</param>
		/// <returns>Der ermittelte Produkttyp.</returns>
		[SuppressMessage ("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification="We really want the lower case value.")]
		public string HoleProduktTyp(double breiteB, bool istGeteilt, BypassBeschreibung bypass,
			double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung, bool fürTypFilter = false) {
			string spezialZeichen = "";

			// The "S" suffix is added to the height part so the string round-trips through the
			// string constructor.
			if (m_IstSpezialTyp) {
				spezialZeichen = "S";
			}

			string mittelteilLängeS = m_MittelteilLängenTyp.ToString (NumberFormatInfo.InvariantInfo);

			if (m_MittelteilLängenTyp == 0) {
				mittelteilLängeS = "X";
			}

			// The type filter format leaves out the width and the split marker, giving four parts
			// plus an optional bypass part.
			if (fürTypFilter) {
				// Das hierbei zurckzugebende Format ist: Baureihe-Mittelteillnge-Hhentyp-Plattenabstandtyp
				string typ = m_Baureihe.ToString () + "-"
					+ mittelteilLängeS + "-"
					+ m_HöhenTyp.ToString (NumberFormatInfo.InvariantInfo)
					+ spezialZeichen + "-"
					+ m_PlattenabstandTyp.ToString (NumberFormatInfo.InvariantInfo);

				// Wenn Bypasswerte vorliegen, werden diese zustzlich angehngt.
				if (bypass != null && bypass.MitBypass && !bypass.OhneBlech) {
					typ += "-" + bypass.HoleBypassTyp (bypassBreite, plattenanordnung);
				}

				return typ;
			}

			// The split marker "*" follows the width, so a parser reading the width part has to
			// expect it.
			string geteilt = istGeteilt ? "*" : "";
			string produktTyp = m_Baureihe.ToString () + "-"
				+ mittelteilLängeS + "-"
				+ m_HöhenTyp.ToString (NumberFormatInfo.InvariantInfo)
				+ spezialZeichen + "-"
				+ ((int) breiteB).ToString (NumberFormatInfo.InvariantInfo).PadLeft (4, '0')
				+ geteilt + "-"
				+ m_PlattenabstandTyp.ToString (NumberFormatInfo.InvariantInfo);

			// Wenn Bypasswerte vorliegen, werden diese zustzlich angehngt.
			if (bypass != null && bypass.MitBypass && !bypass.OhneBlech) {
				produktTyp += "-" + bypass.HoleBypassTyp (bypassBreite, plattenanordnung);
			}

			return produktTyp;
		}

		/// <summary>
		/// Ermittelt den Produkttyp mit den Materialien: die Baureihe CR mit Epoxy-Block heißt "CB",
		/// der zweite Teil ist der Gehäusecode (1 PP, 2 Aluminium, 3 Aluminium RAL-beschichtet,
		/// 4 Stahl verzinkt, 0 sonst), wie GegenstromControl ihn aus dem Produkttyp liest. Das Format
		/// für den Typfilter bleibt unverändert.
		/// </summary>
		public string HoleProduktTyp(double breiteB, bool istGeteilt, BypassBeschreibung bypass, double? bypassBreite,
			PlattentauscherTypen.Plattenanordnung plattenanordnung, PlattentauscherTypen.Blockmaterial blockMaterial,
			PlattentauscherTypen.Gehäusematerial gehäuseMaterial, bool fürTypFilter) {
			string produktTyp = HoleProduktTyp (breiteB, istGeteilt, bypass, bypassBreite, plattenanordnung, fürTypFilter);
			if (fürTypFilter) {
				return produktTyp;
			}

			string[] teile = produktTyp.Split ('-');
			if (m_Baureihe == GegenstromTypen.Baureihe.CR && blockMaterial == PlattentauscherTypen.Blockmaterial.AluminiumEpoxy) {
				teile[0] = "CB";
			}
			int gehäuseCode = Array.IndexOf (new[] { PlattentauscherTypen.Gehäusematerial.PP, PlattentauscherTypen.Gehäusematerial.Aluminium,
				PlattentauscherTypen.Gehäusematerial.AluRALbeschichtet, PlattentauscherTypen.Gehäusematerial.StahlVerzinkt }, gehäuseMaterial) + 1;
			teile[1] = gehäuseCode.ToString (NumberFormatInfo.InvariantInfo);
			return String.Join ("-", teile);
		}
	}
}
