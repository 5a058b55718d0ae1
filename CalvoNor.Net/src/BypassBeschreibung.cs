/*
 * Holds one bypass configuration for a plate heat exchanger and checks it against a fixed set of
 * allowed options held in a BypassMöglichkeiten instance. Property setters store a value and then
 * run validation, which throws WinpolyException with BypassNichtMöglich when a combination is not
 * allowed. Several getters return a substitute value when the stored value is undef, so callers
 * see that value in place of the stored one. SetzeBypass writes all fields at once and validates
 * once at the end. The Korrigiere methods adjust values instead of throwing, and the Hole methods
 * turn the configuration into a short code string or into localized display text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace CalvoNor.Net
{
	/// <summary>
	/// Mutable description of a bypass; every check is made against the options object passed in at
	/// construction.
	/// </summary>
	internal sealed class BypassBeschreibung
	{
		#region Member Fields

		/// <summary>
		/// Allowed options; fixed at construction and handed unchanged to clones, so a clone shares
		/// this same instance.
		/// </summary>
		private readonly BypassMöglichkeiten m_BypassMöglichkeiten;

		private BypassTypen.BypassTyp m_BypassTyp;
		private BypassTypen.BypassKlappenmaterial m_Klappenmaterial;
		private BypassTypen.BypassAntriebsposition m_Antriebsposition;
		private BypassTypen.BypassAntriebswelle m_Antriebswelle;
		private BypassTypen.BypassPosition m_BypassPosition;

		/// <summary>
		/// The three flags interact: OhneBlech forces OhneKlappe to read true no matter what
		/// m_OhneKlappe holds.
		/// </summary>
		private bool m_MitUmluftKlappe;
		private bool m_OhneKlappe;
		private bool m_OhneBlech;

		/// <summary>
		/// Both widths are nullable; null means no value was entered, and KorrigiereBypass skips
		/// width clamping in that case.
		/// </summary>
		private double? m_ManuelleBypassBreite;
		private double? m_MindestAutoBypassBreite;

		/// <summary>
		/// Stored and validated but not read anywhere else in this class except by Clone.
		/// </summary>
		private int? m_TauscherOrientierung;

		#endregion

		#region Public Properties

		public BypassMöglichkeiten BypassMöglichkeiten
		{
			get { return m_BypassMöglichkeiten; }
		}

		/// <summary>
		/// Any type other than OhneBypass counts as having a bypass, including the generic
		/// MitBypass type.
		/// </summary>
		public bool MitBypass
		{
			get { return BypassTyp != BypassTypen.BypassTyp.OhneBypass; }
		}

		public BypassTypen.BypassTyp BypassTyp
		{
			// Runs only the bypass type checks rather than the full Validieren, so other rules are
			// not re-checked when only the type changes. The field is written first, so if the
			// check throws, the new type stays stored.
			set
			{
				m_BypassTyp = value;
				BypassTypValidieren();
			}
			get { return m_BypassTyp; }
		}

		public bool Mittig
		{
			get { return BypassPosition == BypassTypen.BypassPosition.Mittig; }
		}

		public bool MitUmluftKlappe
		{
			// Runs only the recirculation flap rule; it throws when a bypass is set, the options
			// forbid this flap and the flag is true.
			set
			{
				m_MitUmluftKlappe = value;
				MitUmluftKlappeValidieren();
			}
			get { return m_MitUmluftKlappe; }
		}

		public BypassTypen.BypassKlappenmaterial Klappenmaterial
		{
			set
			{
				m_Klappenmaterial = value;
				Validieren();
			}
			// With no flap there is no material, so undef is returned whatever is stored.
			get
			{
				if (OhneKlappe)
				{
					return BypassTypen.BypassKlappenmaterial.undef;
				}

				// Eine Fehlkonfiguration korrigieren.
				if (!OhneKlappe && m_Klappenmaterial == BypassTypen.BypassKlappenmaterial.undef)
				{
					// When a flap exists but no material was chosen, the first supported material
					// is reported, and Validieren and Clone see this substituted value.
					return m_BypassMöglichkeiten.UnterstützteKlappenmaterialien[0];
				}

				// Eigenes Klappenmaterial.
				return m_Klappenmaterial;
			}
		}

		public BypassTypen.BypassAntriebsposition Antriebsposition
		{
			set
			{
				m_Antriebsposition = value;

				// An internal shaft only allows the short square shafts (rule u24 in Validieren),
				// so the shaft is switched to the 60 mm square one before validating. The position
				// field is already written at this point, so the nested Validieren triggered by
				// the Antriebswelle setter sees the new position.
				if (m_Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
				{
					Antriebswelle = BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm;
				}

				Validieren();
			}
			get
			{
				if (OhneKlappe)
				{
					return BypassTypen.BypassAntriebsposition.undef;
				}

				// Eine Fehlkonfiguration korrigieren.
				if (!OhneKlappe && m_Antriebsposition == BypassTypen.BypassAntriebsposition.undef && m_BypassMöglichkeiten.IstAntriebAuswählbar)
				{
					// Substitute used when the drive is selectable but still unset: the external
					// shaft on the exchanger or front side.
					return BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne;
				}

				// Eigene Antriebsposition.
				return m_Antriebsposition;
			}
		}

		public BypassTypen.BypassAntriebswelle Antriebswelle
		{
			set
			{
				m_Antriebswelle = value;
				Validieren();
			}
			get
			{
				if (OhneKlappe)
				{
					return BypassTypen.BypassAntriebswelle.undef;
				}

				// Eine Fehlkonfiguration korrigieren.
				if (!OhneKlappe && m_Antriebswelle == BypassTypen.BypassAntriebswelle.undef && m_BypassMöglichkeiten.IstAntriebAuswählbar)
				{
					// The substitute shaft depends on the effective position: for example, with
					// the internal position this yields the 60 mm square shaft, otherwise the 16
					// mm round shaft.
					if (Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
					{
						return BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm;
					}
					else
					{
						return BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm;
					}
				}

				// Eigene Anstriebswelle.
				return m_Antriebswelle;
			}
		}

		public BypassTypen.BypassPosition BypassPosition
		{
			set
			{
				m_BypassPosition = value;
				Validieren();
			}
			get
			{
				// Fehlkonfiguration korrigieren.
				if (m_BypassPosition == BypassTypen.BypassPosition.undef && m_BypassMöglichkeiten.IstPositionAuswählbar)
				{
					// Substitute used when the position is selectable but unset; Mittig and the
					// validation rule u23 read this value.
					return BypassTypen.BypassPosition.A;
				}

				// Unsere Position.
				return m_BypassPosition;
			}
		}

		public int? TauscherOrientierung
		{
			set
			{
				m_TauscherOrientierung = value;
				Validieren();
			}
			get { return m_TauscherOrientierung; }
		}

		public bool OhneKlappe
		{
			set
			{
				m_OhneKlappe = value;
				OhneKlappeValidieren();
			}
			// A bypass without sheet metal also has no flap, so this reads true whenever OhneBlech
			// is true.
			get
			{
				if (OhneBlech)
				{
					return true;
				}

				return m_OhneKlappe;
			}
		}

		public bool OhneBlech
		{
			set
			{
				m_OhneBlech = value;
				OhneBlechValidieren();
			}
			get { return m_OhneBlech; }
		}

		/// <summary>
		/// Die manuell eingegebene Bypassbreite.
		/// Nicht mehr verwenden!
		/// </summary>
		public double? ManuelleBypassBreite
		{
			// Validates the whole configuration after writing, although no rule in Validieren
			// looks at the width.
			set
			{
				m_ManuelleBypassBreite = value;
				Validieren();
			}
			get { return m_ManuelleBypassBreite; }
		}

		public double? MinAutoBypassBreite
		{
			set
			{
				m_MindestAutoBypassBreite = value;
				Validieren();
			}
			get { return m_MindestAutoBypassBreite; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Convenience constructor that builds the options object from the individual flags and the
		/// list of supported materials.
		/// </summary>
		public BypassBeschreibung(
			bool istAbluftBypassMöglich,
			bool istMitBlechMöglich,
			bool istOhneBlechMöglich,
			BypassMöglichkeiten.KlappenMöglichkeitenTyp klappenMöglichkeiten,
			bool istMitUmluftKlappeMöglich,
			bool istAntriebAuswählbar,
			bool istPositionAuswählbar,
			IEnumerable<BypassTypen.BypassKlappenmaterial> unterstützteKlappenmaterialien)
			: this(new BypassMöglichkeiten(istAbluftBypassMöglich,
				istMitBlechMöglich,
				istOhneBlechMöglich,
				klappenMöglichkeiten,
				istMitUmluftKlappeMöglich,
				istAntriebAuswählbar,
				istPositionAuswählbar,
				unterstützteKlappenmaterialien))
		{
		}

		/// <summary>
		/// Only stores the options; all fields start at their defaults and no validation runs until
		/// a setter or SetzeBypass is called.
		/// </summary>
		public BypassBeschreibung(BypassMöglichkeiten möglichkeiten)
		{
			m_BypassMöglichkeiten = möglichkeiten;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Setzt den Bypass ohne weitere Angaben (z.B. OhneBypass).
		/// </summary>
		public void SetzeBypass(BypassTypen.BypassTyp typ)
		{
			// Resets every detail: no sheet and flap flags, all enums undef and no width, then
			// validates through the full overload.
			SetzeBypass(typ, false, false, false, BypassTypen.BypassKlappenmaterial.undef, BypassTypen.BypassAntriebsposition.undef, BypassTypen.BypassAntriebswelle.undef, BypassTypen.BypassPosition.undef, null);
		}

		// u_USER_DOCU "SetBypass" "" public METHOD_ID2084 "0x10,0x38" [836]
		/// <summary>
		/// Setzt den Bypass.
		/// Umgeschrieben von UserArbeitsblatt. cu_WIN_UOM_set_bypass [Pl226]
		/// </summary>
		public void SetzeBypass(BypassTypen.BypassTyp typ,
			bool ohneBlech,
			bool ohneKlappe,
			bool mitUmluftKlappe,
			BypassTypen.BypassKlappenmaterial klappenmaterial,
			BypassTypen.BypassAntriebsposition antriebsposition,
			BypassTypen.BypassAntriebswelle antriebswelle,
			BypassTypen.BypassPosition position,
			double? erfassteLänge,
			int? tauscherOrientierung = null,
			double? minLänge = null)
		{
			// Werte setzen.
			m_BypassTyp = typ;
			// Fields are written directly instead of through the setters, so no setter validates a
			// half-updated state; the single Validieren call at the end checks the finished
			// combination. erfassteLänge becomes the manual width and minLänge becomes the minimum
			// automatic width.
			m_OhneBlech = ohneBlech;
			m_OhneKlappe = ohneKlappe;
			m_MitUmluftKlappe = mitUmluftKlappe;
			m_Klappenmaterial = klappenmaterial;
			m_Antriebsposition = antriebsposition;
			m_Antriebswelle = antriebswelle;
			m_BypassPosition = position;
			m_ManuelleBypassBreite = erfassteLänge;
			m_TauscherOrientierung = tauscherOrientierung;
			m_MindestAutoBypassBreite = minLänge;

			// Validierung je nach Abhängigkeit.
			if (OhneBlech && !OhneKlappe)
			{
				// Reads the getters, so OhneKlappe already reflects OhneBlech here.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// If this throws, the fields keep the new values written above.
			Validieren();
		}

		/// <summary>
		/// Bringt die eingegebenen Bypass-Daten in Übereinstimmung mit der Plattenanordnung und zulässigen Tauscherbreiten.
		/// </summary>
		/// <param name="anordnung">Die Plattenanordnung zu der der Bypass validiert werden soll.</param>
		/// <param name="minBreite">Mindest-Tauscherbreite.</param>
		/// <param name="maxBreite">Maximal-Tauscherbreite.</param>
		/// <returns>True, wenn die Änderungen vorgenommen wurden. False, wenn keine Anpassungen notwendig gewesen sind.</returns>
		public bool KorrigiereBypass(PlattentauscherTypen.Plattenanordnung anordnung, double minBreite, double maxBreite)
		{
			// Adjusts the configuration step by step through the setters, and each setter
			// validates again as it goes. The result is true if at least one step changed
			// something.
			var änderungenNotwendig = false;

			// The options allow only a bypass without a flap, so the flap is removed.
			if (MitBypass && !OhneKlappe && m_BypassMöglichkeiten.KlappenMöglichkeiten == BypassMöglichkeiten.KlappenMöglichkeitenTyp.NurOhneKlappe)
			{
				OhneKlappe = true;
				änderungenNotwendig = true;
			}

			// For a lying plate arrangement, a bypass with a flap needs the internal drive shaft;
			// the Antriebsposition setter then also sets the 60 mm square shaft.
			if (MitBypass && !OhneKlappe && anordnung == PlattentauscherTypen.Plattenanordnung.Liegend &&
				Antriebsposition != BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
			{
				Antriebsposition = BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle;
				änderungenNotwendig = true;
			}

			// Clamps the manual width into the range from minBreite to maxBreite; for example, 300
			// with a range of 400 to 900 becomes 400 and the method returns true.
			if (MitBypass && ManuelleBypassBreite != null)
			{
				if (ManuelleBypassBreite < minBreite)
				{
					änderungenNotwendig = true;
					// The null check above is needed because SetzteManuelleBypassBreite throws
					// when no manual width exists yet.
					SetzteManuelleBypassBreite(minBreite);
				}
				else if (ManuelleBypassBreite > maxBreite)
				{
					änderungenNotwendig = true;
					SetzteManuelleBypassBreite(maxBreite);
				}
			}

			return änderungenNotwendig;
		}

		public void SetzteManuelleBypassBreite(double neueBypassBreite)
		{
			// Only replaces an existing manual width; it never turns a missing width into a set
			// one.
			if (ManuelleBypassBreite == null)
			{
				throw new NotSupportedException();
			}

			ManuelleBypassBreite = neueBypassBreite;
		}

		// u_USER_DOCU "Description()" " function() As CalvonorFunctions.General.BypassTypen.BypassBeschreibung" [10-4]
		/// <summary>
		/// cu_WIN_UOM_return_var_as_Bypass_Art [PL225].
		/// </summary>
		public string HoleBypassTyp(double? bypassBreite, PlattentauscherTypen.Plattenanordnung plattenanordnung)
		{
			// No code string exists without a bypass; callers get null.
			if (BypassTyp == BypassTypen.BypassTyp.OhneBypass)
			{
				return null;
			}

			// Without a flap, the drive and shaft parts of the code stay "0" and the material part
			// stays "B".
			string antriebspositionKennung = "0";
			if (!OhneKlappe)
			{
				switch (Antriebsposition)
				{
					case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
						antriebspositionKennung = "A";
						break;
					case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
						antriebspositionKennung = "B";
						break;
					case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
						// The internal shaft letter depends on the plate arrangement: D for
						// standing, E for any other arrangement.
						antriebspositionKennung = plattenanordnung == PlattentauscherTypen.Plattenanordnung.Stehend
							? "D"
							: "E";
						break;
					default:
						antriebspositionKennung = "?";
						break;
				}
			}

			// Values not listed here, including undef, produce "?" in their part of the code.
			string laenge = "0";
			if (!OhneKlappe)
			{
				switch (Antriebswelle)
				{
					case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm:
						laenge = "A";
						break;
					case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm:
						laenge = "B";
						break;
					case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm:
						laenge = "C";
						break;
					case BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm:
						laenge = "M";
						break;
					default:
						laenge = "?";
						break;
				}
			}

			// Edelstahl without a grade is not listed and maps to "?" here.
			string bypassMaterial = "B";
			if (!OhneKlappe)
			{
				switch (Klappenmaterial)
				{
					case BypassTypen.BypassKlappenmaterial.Alu:
						bypassMaterial = "B";
						break;
					case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
						bypassMaterial = "V";
						break;
					case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
						bypassMaterial = "L";
						break;
					case BypassTypen.BypassKlappenmaterial.Edelstahl14301:
						bypassMaterial = "E";
						break;
					case BypassTypen.BypassKlappenmaterial.Edelstahl14571:
						bypassMaterial = "F";
						break;
					default:
						bypassMaterial = "?";
						break;
				}
			}

			// Each position has one letter for "without flap" and another for "with flap", for
			// example A gives K without a flap and L with one.
			string bypassPositionKennung;
			switch (BypassPosition)
			{
				case BypassTypen.BypassPosition.Seitlich:
					bypassPositionKennung = OhneKlappe ? "S" : "P";
					break;
				case BypassTypen.BypassPosition.Mittig:
					bypassPositionKennung = OhneKlappe ? "Z" : "C";
					break;
				case BypassTypen.BypassPosition.A:
					bypassPositionKennung = OhneKlappe ? "K" : "L";
					break;
				case BypassTypen.BypassPosition.B:
					bypassPositionKennung = OhneKlappe ? "F" : "R";
					break;
				default:
					bypassPositionKennung = "?";
					break;
			}

			// Rundung entspricht dem Altprogramm.
			string bypassBreiteString = bypassBreite != null ? Convert.ToInt32(bypassBreite).ToString(CultureInfo.InvariantCulture) : "???";

			// Parts are joined in a fixed order: drive, shaft, material, position and width.
			// Example: external shaft on the exchanger side, 16 mm round shaft, Alu, position A
			// with flap and width 412.6 give "BMBL413". The width is converted by Convert.ToInt32,
			// which rounds halves to even, so 412.5 gives 412.
			return antriebspositionKennung + laenge + bypassMaterial + bypassPositionKennung + bypassBreiteString;
		}

		/// <summary>
		/// Erstellt die für den Anwender sichtbaren Bypass-Einstellungen.
		/// </summary>
		/// <param name="unitSystemManager"></param>
		/// <param name="zusätzlicheBeschreibungen">Weitere Textblöcke, die zusätzlich ausgegeben werden sollen.</param>
		public string HoleTextBeschreibung(UnitSystemManager unitSystemManager, PlattentauscherTypen.Plattenanordnung plattenanordnung, string trennzeichen = ", ", List<string> zusätzlicheBeschreibungen = null, bool umluftFürAussenluft = false)
		{
			// The manager is needed for the shaft and material texts further down.
			if (unitSystemManager == null)
			{
				throw new ArgumentNullException("unitSystemManager");
			}

			var bypassList = new List<string>();

			// Builds a list of text blocks that are joined at the end; the type comes first.
			switch (BypassTyp)
			{
				case BypassTypen.BypassTyp.OhneBypass:
					bypassList.Add(TextService.Get("Plattentauscher.Bypass.OhneBypass"));
					break;
				case BypassTypen.BypassTyp.BypassInAbluft:
					bypassList.Add(TextService.Get("Plattentauscher.Bypass.BypassInAbluft"));
					break;
				case BypassTypen.BypassTyp.BypassInAussenluft:
					// In V16 auch die alten Tauscher mit dem Regime von Tauschern kompatibel.
					// Transferiert werden die alten Werte als BypassInAussenluft. Im Regime von Tauschern ist diese Einstellung gültig allerdings
					// mit vorher eingestelltem Umluft Flag von true.
					if (umluftFürAussenluft)
					{
						bypassList.Add(TextService.Get("Plattentauscher.Bypass.BypassInUmluft"));
					}
					else
					{
						bypassList.Add(TextService.Get("Plattentauscher.Bypass.BypassInAussenluft"));
					}
					break;
				// The generic MitBypass type adds no type text; only its details are listed.
				case BypassTypen.BypassTyp.MitBypass:
					break;
				default:
					bypassList.Add("Error!");
					break;
			}

			// Details are shown only for an actual bypass; the order is sheet, flap, recirculation
			// flap, position, drive, shaft and material.
			if (BypassTyp != BypassTypen.BypassTyp.OhneBypass)
			{
				if (OhneBlech)
				{
					bypassList.Add(TextService.Get("Plattentauscher.BypassDetails.OhneBlech"));
				}
				if (OhneKlappe)
				{
					bypassList.Add(TextService.Get("Plattentauscher.BypassDetails.OhneKlappe"));
				}

				if (MitUmluftKlappe)
				{
					bypassList.Add(TextService.Get("Plattentauscher.BypassDetails.MitUmluftklappe"));
				}

				// A side position yields null from HoleBypasspositionText and is left out.
				if (BypassPosition != BypassTypen.BypassPosition.undef)
				{
					string bypasspositionText = HoleBypasspositionText();
					if (!String.IsNullOrEmpty(bypasspositionText))
					{
						bypassList.Add(bypasspositionText);
					}
				}

				// Drive texts appear only when the options allow choosing the drive; the getters
				// already return undef when there is no flap.
				if (m_BypassMöglichkeiten.IstAntriebAuswählbar)
				{
					if (Antriebsposition != BypassTypen.BypassAntriebsposition.undef)
					{
						bypassList.Add(HoleAntriebspositionText(plattenanordnung));
					}
					if (Antriebswelle != BypassTypen.BypassAntriebswelle.undef)
					{
						bypassList.Add(HoleAntriebswelleText(unitSystemManager));
					}

				}

				if (!OhneKlappe)
				{
					// The label text and the material text with its temperature are joined by a
					// single space.
					bypassList.Add(TextService.Get("frmBypass.lblKlappenmaterial.Text") + " " + HoleKlappenmaterialText(unitSystemManager));
				}
			}

			if (zusätzlicheBeschreibungen != null)
			{
				bypassList.AddRange(zusätzlicheBeschreibungen);
			}

			// Example with ", ": type text, then "OhneBlech" text, then "OhneKlappe" text, then
			// any extra blocks given by the caller.
			return String.Join(trennzeichen, bypassList);
		}

		// cu_LIB_get_allowable_bypass_material_temp
		/// <summary>
		/// Gibt den Text zum momentan eingestellten Klappenmaterial zurück.
		/// cu_MAIN_get_material [Pl45.37].
		/// </summary>
		public string HoleKlappenmaterialText(UnitSystemManager unitSystemManager)
		{
			// Uses the effective material, so an unset material shows the first supported one.
			return HoleKlappenmaterial(unitSystemManager, Klappenmaterial);
		}

		// cu_LIB_get_allowable_bypass_material_temp
		public static string HoleKlappenmaterial(UnitSystemManager unitSystemManager, BypassTypen.BypassKlappenmaterial klappenmaterial)
		{
			string textId;
			switch (klappenmaterial)
			{
				case BypassTypen.BypassKlappenmaterial.Alu:
					textId = "Plattentauscher.BypassKlappenmaterial.Alu";
					break;
				case BypassTypen.BypassKlappenmaterial.AluSilikonVerdichtet:
					textId = "Plattentauscher.BypassKlappenmaterial.AluSilikonVerdichtet";
					break;
				case BypassTypen.BypassKlappenmaterial.Edelstahl:
					textId = "Plattentauscher.BypassKlappenmaterial.Edelstahl";
					break;
				case BypassTypen.BypassKlappenmaterial.AluRALbeschichtet:
					textId = "Plattentauscher.BypassKlappenmaterial.AluRALbeschichtet";
					break;
				case BypassTypen.BypassKlappenmaterial.Edelstahl14301:
					textId = "Plattentauscher.BypassKlappenmaterial.Edelstahl14301";
					break;
				case BypassTypen.BypassKlappenmaterial.Edelstahl14571:
					textId = "Plattentauscher.BypassKlappenmaterial.Edelstahl14571";
					break;
				default:
					textId = "Plattentauscher.BypassKlappenmaterial.NichtVorhanden";
					break;
			}

			// The maximum flap temperature for the material is converted into the user's unit
			// system for display.
			var temperaturText = unitSystemManager.ConvertToDisplayText(
				PhysicalQuantityType.Temperature,
				PlattentauscherUtilities.HoleMaximaleKlappenTemperatur(klappenmaterial),
				true,
				-1,
				null);

			// The localized text is used as a format string, with the temperature inserted at
			// placeholder {0}.
			return String.Format(TextService.Get(textId), temperaturText);
		}

		/// <summary>
		/// Gibt den Text zur momentan eingestellten Antriebswelle zurück.
		/// </summary>
		public string HoleAntriebswelleText(UnitSystemManager unitSystemManager)
		{
			return HoleAntriebswelle(unitSystemManager, Antriebswelle);
		}

		public static string HoleAntriebswelle(UnitSystemManager unitSystemManager, BypassTypen.BypassAntriebswelle antriebswelle)
		{
			string textId;
			int durchmesser;
			int länge;
			bool quadratisch = true;
			// Only the four known shafts are supported; undef or any other value throws
			// NotSupportedException.
			switch (antriebswelle)
			{
				case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm:
					textId = "Plattentauscher.Bypassswelle.Q12_60mm";
					durchmesser = 12;
					länge = 60;
					break;
				case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm:
					textId = "Plattentauscher.Bypassswelle.Q12_100mm";
					durchmesser = 12;
					länge = 100;
					break;
				case BypassTypen.BypassAntriebswelle.Quadratisch12mmLength150mm:
					textId = "Plattentauscher.Bypassswelle.Q12_150mm";
					durchmesser = 12;
					länge = 150;
					break;
				case BypassTypen.BypassAntriebswelle.Durchmesser16mmLength100mm:
					textId = "Plattentauscher.Bypassswelle.D16_100mm";
					quadratisch = false;
					durchmesser = 16;
					länge = 100;
					break;
				default:
					throw new NotSupportedException();
			}

			string durchmesserText;
			// Square shafts show the value twice with the unit once, for example "12 x 12 mm" in
			// metric units; the round shaft shows a single value.
			if (quadratisch)
			{
				string unit = unitSystemManager.GetUnit(PhysicalQuantityType.Length);
				string text = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, durchmesser, false, 0, null);
				durchmesserText = text + " x " + text + " " + unit;
			}
			else
			{
				durchmesserText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, durchmesser, true, 0, null);
			}
			var längeText = unitSystemManager.ConvertToDisplayText(PhysicalQuantityType.Length, länge, true, 0, null);

			return String.Format(TextService.Get(textId), durchmesserText, längeText);
		}

		/// <summary>
		/// Gibt den Text zur momentan eingestellten Antriebsposition zurück.
		/// cu_LIB_shaft_position_string
		/// </summary>
		public string HoleAntriebspositionText(PlattentauscherTypen.Plattenanordnung plattenanordnung)
		{
			// Uses the effective position and Mittig, because front and rear wording applies only
			// to a central bypass.
			return HoleAntriebspositionText(Antriebsposition, Mittig, plattenanordnung);
		}

		public static string HoleAntriebspositionText(
			BypassTypen.BypassAntriebsposition antriebsposition,
			bool mittig,
			PlattentauscherTypen.Plattenanordnung plattenanordnung)
		{
			string textId;
			switch (antriebsposition)
			{
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleBypassseiteOderHinten:
					// A central bypass uses front and rear wording, any other position uses bypass
					// side and exchanger side wording.
					textId = mittig
						? "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleHinten"
						: "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleBypassSeite";
					break;
				case BypassTypen.BypassAntriebsposition.AussenliegendeAntriebswelleTauscherseiteOderVorne:
					textId = mittig
						? "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleVorne"
						: "Plattentauscher.BypassAntriebsposition.AussenliegendeAntriebwelleTauscherSeite";
					break;
				case BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle:
					textId = "Plattentauscher.BypassAntriebsposition.InnenliegendeAntriebswelle";
					break;
				default:
					textId = "<Unknown shaft position>";
					break;
			}

			return TextService.Get(textId);
		}

		/// <summary>
		/// Gibt den Text zur momentan eingestellten Bypassposition zurück.
		/// </summary>
		public string HoleBypasspositionText()
		{
			string textId;
			switch (BypassPosition)
			{
				case BypassTypen.BypassPosition.A:
					textId = "Plattentauscher.BypassPosition.A";
					break;
				case BypassTypen.BypassPosition.B:
					textId = "Plattentauscher.BypassPosition.B";
					break;
				case BypassTypen.BypassPosition.Seitlich:
					// Returning null here tells HoleTextBeschreibung to add no position text.
					return null;
				case BypassTypen.BypassPosition.Mittig:
					textId = "Plattentauscher.BypassDetails.Mittig";
					break;
				default:
					// Unknown positions pass this literal to TextService instead of a text id.
					textId = "Error!";
					break;
			}

			return TextService.Get(textId);
		}

		#endregion

		#region Validierungen

		// u_USER_DOCU "SetBypass" "" public METHOD_ID2084 "0x10,0x38" [836]

		//u = Validierung. Generell fortlaufende, lückenlose Nummerierung.
		// u_WIN_UOM_set_bypass
		internal void Validieren()
		{
			// The four sub-checks run first, in the same order their setters use, then the rules
			// u20 to u24 follow. Each rule reads the getters, so substituted values are what gets
			// checked.
			BypassTypValidieren();
			OhneBlechValidieren();
			OhneKlappeValidieren();
			MitUmluftKlappeValidieren();

			// u20 Analog Original
			if (Klappenmaterial != BypassTypen.BypassKlappenmaterial.undef && !m_BypassMöglichkeiten.WirdKlappenmaterialUnterstützt(Klappenmaterial))
			{
				// Rule u20: a chosen or substituted material must be in the supported list.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// u21 Analog Original wird bei Bedarf zurückgenommen.
			if (!m_BypassMöglichkeiten.IstAntriebAuswählbar && Antriebsposition != BypassTypen.BypassAntriebsposition.undef)
			{
				// Rule u21: when the drive is not selectable, any effective drive position is an
				// error; configurations without a flap pass because the getter reports undef for
				// them.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// u22 Analog Original
			if (m_BypassMöglichkeiten.IstAntriebAuswählbar && !OhneKlappe && Antriebsposition == BypassTypen.BypassAntriebsposition.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// u23 Analog Original. In CalvoNor noch ohne "BypassPosition == BypassPosition.TypUndefiert"
			if (m_BypassMöglichkeiten.IstPositionAuswählbar && !Mittig && BypassPosition == BypassTypen.BypassPosition.undef)
			{
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// u24 Analog Original
			if (Antriebsposition == BypassTypen.BypassAntriebsposition.InnenliegendeAntriebswelle)
			{
				// Rule u24: an internal shaft allows only the 60 mm and 100 mm square shafts. The
				// array is nullable so Contains can compare the shaft value directly.
				Nullable<BypassTypen.BypassAntriebswelle>[] erlaubteWellen = new Nullable<BypassTypen.BypassAntriebswelle>[]
				{
					BypassTypen.BypassAntriebswelle.Quadratisch12mmLength60mm,
					BypassTypen.BypassAntriebswelle.Quadratisch12mmLength100mm
				};

				// The effective shaft is used, so an unset shaft with an internal position
				// resolves to the 60 mm square one and passes.
				if (!erlaubteWellen.Contains(Antriebswelle))
				{
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
				}
			}
		}

		private void OhneKlappeValidieren()
		{
			// u10 Korrektur der Ausgangswerte, Analog Original
			// Das Original fragt ab Typid 3 und setzt auf "mit Klappe", in 3..10 wird die
			// Invertierung angefragt (mit Klappe = false so wäre ohne Kloppe = true).
			// Fällt es in der Mittelenge auf, vor allem in Details vorsichtig sein.
			// Ebenso Umgekehrt in Zeilen u21..u35 . Das neue Programm geht Bimetergenau.
			if (!OhneBlech && MitBypass)
			{
				// Applies only to a bypass with sheet metal; without sheet the flap is gone
				// anyway. Each of the two flap states must be allowed by the options.
				if (OhneKlappe && !m_BypassMöglichkeiten.IstOhneKlappeMöglich)
				{
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
				}
				if (!OhneKlappe && !m_BypassMöglichkeiten.IstMitKlappeMöglich)
				{
					throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
				}
			}
		}

		private void BypassTypValidieren()
		{
			// Abermillionär: Original in u4: ""If bypass" || bypass_im_zuluft true"."
			// Hier auch im Grunde abgedeckt durch "istAbluftBypassMöglich", allerdings wird als Rückgabe
			// "kein Bypass Möglich" übernommen und nicht auf den "falschen" Typ unter
			// bestimmten Bedingungen korrigiert.
			if (!m_BypassMöglichkeiten.IstAbluftBypassMöglich && BypassTyp == BypassTypen.BypassTyp.BypassInAbluft)
			{
				// Rejects an exhaust air bypass when the options do not allow one.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}

			// u5 Analog Original, Original in u5: in the Typ "gibt es keinen Bypass"
			if (BypassTyp != BypassTypen.BypassTyp.OhneBypass && !m_BypassMöglichkeiten.IstMitBlechMöglich && !OhneBlech)
			{
				// Any bypass with sheet metal needs the options to allow sheet metal.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}
		}

		private void OhneBlechValidieren()
		{
			// u7 Analog Original
			// u9 Es wird von Original nicht berücksichtigt, welche Korrekturen in 4 und 5 vorgokommen sind.
			if (BypassTyp != BypassTypen.BypassTyp.OhneBypass && !m_BypassMöglichkeiten.IstOhneBlechMöglich && OhneBlech)
			{
				// Any bypass without sheet metal needs the options to allow that.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}
		}

		private void MitUmluftKlappeValidieren()
		{
			// u14
			if (BypassTyp != BypassTypen.BypassTyp.OhneBypass && !m_BypassMöglichkeiten.IstMitUmluftKlappeMöglich && MitUmluftKlappe)
			{
				// Rejects a recirculation flap on a bypass when the options do not allow one.
				throw new WinpolyException(WinpolyExceptionType.BypassNichtMöglich, null, false);
			}
		}

		#endregion

		#region Korrekturmethoden

		/// <summary>
		/// Same conditions as OhneKlappeValidieren, but flips the flag instead of throwing. The
		/// second check reads the value the first one may have just set.
		/// </summary>
		public void KorrigiereKlappen()
		{
			if (!MitBypass)
			{
				return;
			}

			if (!OhneBlech)
			{
				if (OhneKlappe && !m_BypassMöglichkeiten.IstOhneKlappeMöglich)
				{
					OhneKlappe = false;
				}
				if (!OhneKlappe && !m_BypassMöglichkeiten.IstMitKlappeMöglich)
				{
					OhneKlappe = true;
				}
			}
		}

		/// <summary>
		/// Turns the sheet metal back on when a bypass without sheet is not allowed.
		/// </summary>
		public void KorrigiereIstOhneBlech()
		{
			if (!MitBypass)
			{
				return;
			}

			if (!m_BypassMöglichkeiten.IstOhneBlechMöglich)
			{
				OhneBlech = false;
			}
		}

		/// <summary>
		/// When sheet metal is not allowed, the bypass is switched to no sheet and no flap; the
		/// OhneBlech setter runs its own check before the flap flag is set.
		/// </summary>
		public void KorrigiereIstMitBlech()
		{
			if (!MitBypass)
			{
				return;
			}

			if (!m_BypassMöglichkeiten.IstMitBlechMöglich)
			{
				OhneBlech = true;
				OhneKlappe = true;
			}
		}

		#endregion

		/// <summary>
		/// Copies through the getters, so the clone stores the effective values. For example, an
		/// unset material is stored in the clone as the first supported material.
		/// </summary>
		public BypassBeschreibung Clone()
		{
			var clone = new BypassBeschreibung(m_BypassMöglichkeiten);

			// Goes through SetzeBypass, so the clone is validated once and throws if the copied
			// combination is rejected.
			clone.SetzeBypass(BypassTyp,
				OhneBlech,
				OhneKlappe,
				MitUmluftKlappe, 
				Klappenmaterial,
				Antriebsposition,
				Antriebswelle,
				BypassPosition,
				ManuelleBypassBreite,
				TauscherOrientierung,
				MinAutoBypassBreite);

			return clone;
		}
	}
}
