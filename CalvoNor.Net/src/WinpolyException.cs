/*
 * Carries an error category plus text ids that are resolved through the text service only when a
 * message is requested. Message returns the category's default text, while GetSpecificMessage
 * builds the full text for a unit system manager: a primary text, optionally a second line, with
 * quantity parameters formatted into one of them. The first constructor supplies parameters; the
 * second supplies an additional id that may be literal text instead. GetDefaultMessageId maps each
 * known category to its id and is shared by both constructors and Message.
 */
using System;
using System.Collections.Generic;

namespace CalvoNor.Net
{
	/// <summary>
	/// Eine Ausnahmeklasse für Winpolyspezifische Ausnahmen.
	/// </summary>
	class WinpolyException : Exception
	{
		/// <summary>
		/// Text id of the first line; the category default unless the first constructor receives a
		/// non-additional id.
		/// </summary>
		readonly string m_MessageId;
		readonly string m_AdditionalMessageTextId;
		/// <summary>
		/// When true the additional id is already the final text and is not looked up; only the
		/// second constructor sets it.
		/// </summary>
		readonly bool m_IsAdditionalMessageTextInvariant;
		/// <summary>
		/// Copied parameter list, or null when none were given; each entry becomes one format
		/// argument {0}, {1}, … in order.
		/// </summary>
		readonly List<PhysicalQuantityParameter> m_Parameters;

		/// <summary>
		/// Gets the Winpoly exception type as an integer.
		/// </summary>
		public int ExceptionTypeAsInt32
		{
			// The numeric value of the enum member.
			get { return (int)ExceptionType; }
		}

		/// <summary>
		/// Gets a WinpolyException exception type.
		/// </summary>
		public WinpolyExceptionType ExceptionType { get; private set; }

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		public override string Message
		{
			// Ignores m_MessageId, the additional text and the parameters, so a custom primary id
			// only shows through GetSpecificMessage.
			get
			{
				return TextService.Get(GetDefaultMessageId(ExceptionType));
			}
		}

		/// <summary>
		/// Ruft den für den ausgewählten <paramref name="unitSystemManager"/>-UnitSystem lesbaren Fehler ab.
		/// </summary>
		/// <param name="unitSystemManager">Der UnitSystemManager.</param>
		/// <returns>Die lesbare Fehlermeldung.</returns>
		public string GetSpecificMessage(UnitSystemManager unitSystemManager)
		{
			// Checked here because GetMessage returns null for an empty id before reaching its own
			// null check.
			if (unitSystemManager == null)
			{
				throw new ArgumentNullException("unitSystemManager");
			}

			// Parameters are formatted into the additional text when it exists, otherwise into the
			// primary one, never into both. Example: the first constructor with
			// isAdditionalMessageId true and two parameters yields the unformatted default text, a
			// line break, and the looked-up id text with {0} and {1} replaced by the parameters'
			// texts.
			bool applyParameter = m_Parameters != null && m_Parameters.Count > 0;
			string primaryMessage = GetMessage(unitSystemManager, m_MessageId, applyParameter && string.IsNullOrEmpty(m_AdditionalMessageTextId), false);
			string additinalMessage = GetMessage(unitSystemManager, m_AdditionalMessageTextId, applyParameter && !string.IsNullOrEmpty(m_AdditionalMessageTextId), m_IsAdditionalMessageTextInvariant);

			// A missing additional id makes GetMessage return null, leaving the primary text alone
			// without a trailing newline.
			if (!string.IsNullOrEmpty(additinalMessage))
			{
				primaryMessage = primaryMessage + Environment.NewLine + additinalMessage;
			}

			return primaryMessage;
		}

		/// <summary>
		/// With isAdditionalMessageId false, messageId becomes the primary id and no additional
		/// line exists; with true, the default id is primary and messageId the second line. The
		/// invariant flag stays false here.
		/// </summary>
		public WinpolyException(WinpolyExceptionType winpolyException, string messageId, bool isAdditionalMessageId, IEnumerable<PhysicalQuantityParameter> parameters = null)
		{
			this.ExceptionType = winpolyException;
			if (isAdditionalMessageId)
			{
				this.m_MessageId = GetDefaultMessageId(winpolyException);
				this.m_AdditionalMessageTextId = messageId;
			}
			else
			{
				this.m_MessageId = messageId;
			}

			if (parameters != null)
			{
				// The sequence is enumerated once here and copied, so later changes to the
				// caller's collection do not affect the message.
				this.m_Parameters = new List<PhysicalQuantityParameter>(parameters);
			}
		}

		/// <summary>
		/// Takes no parameters, so no formatting happens. A call with exactly a type, a string and
		/// a bool binds to this overload under C# overload rules, because the other would need its
		/// optional argument filled in, so that bool is read as the invariant flag.
		/// </summary>
		public WinpolyException(WinpolyExceptionType winpolyException, string additionalMessageId = null, bool isAdditionalMessageTextInvariant = false)
		{
			this.ExceptionType = winpolyException;
			// The primary line is always the category default in this overload.
			this.m_MessageId = GetDefaultMessageId(winpolyException);
			this.m_AdditionalMessageTextId = additionalMessageId;
			this.m_IsAdditionalMessageTextInvariant = isAdditionalMessageTextInvariant;
		}

		/// <summary>
		/// Ruft die standardmässige Fehlermeldungs-Id ab
		/// </summary>
		/// <param name="type">Der Ausnahmetyp.</param>
		public static string GetDefaultMessageId(WinpolyExceptionType type)
		{
			// Each case returns a fixed text-service key; values with no case, such as an
			// undefined numeric cast, reach the default and throw NotSupportedException, so a new
			// enum member needs a case here.
			switch (type)
			{
				case WinpolyExceptionType.undef:
					return "Fehlermeldungen.Unbekannt";
				case WinpolyExceptionType.SättigungsdruckUngültig:
					return "Fehlermeldungen.UngültigeTemperatur";
				case WinpolyExceptionType.WertZuKlein:
					return "Fehlermeldungen.ZuKlein";
				case WinpolyExceptionType.WertZuGross:
					return "Fehlermeldungen.ZuGross";
				case WinpolyExceptionType.TemperaturZuGross:
					return "Fehlermeldungen.TemperaturZuGross";
				case WinpolyExceptionType.TemperaturenUngültig:
					return "Fehlermeldungen.UngültigeTemperaturen";
				case WinpolyExceptionType.RelFeuchteUngültig:
					return "Fehlermeldungen.RLFUngültig";
				case WinpolyExceptionType.AbsFeuchteUngültig:
					return "Fehlermeldungen.AbsFeuchteUngültig";
				case WinpolyExceptionType.AbsFeuchteZuGross:
					return "Fehlermeldungen.AbsFeuchteZuGross";
				case WinpolyExceptionType.BaureiheNichtDefiniert:
					return "Fehlermeldungen.KeineBaureihe";
				case WinpolyExceptionType.BerechnungsmethodeNichtDefiniert:
					return "Fehlermeldungen.KeineMethode";
				case WinpolyExceptionType.BlockmaterialNichtDefiniert:
					return "Fehlermeldungen.KeinBlockmaterial";
				case WinpolyExceptionType.BlockmaterialUngültig:
					return "Fehlermeldungen.BlockmaterialUngültig";
				case WinpolyExceptionType.GehäusematerialUngültig:
					return "Fehlermeldungen.GehäusematerialUngültig";
				case WinpolyExceptionType.TemperaturEintrittFortluftZuGross:
					return "Fehlermeldungen.EintrittFortluftZuGross";
				case WinpolyExceptionType.TemperaturEintrittAussenluftZuGross:
					return "Fehlermeldungen.EintrittAussenluftZuGross";
				case WinpolyExceptionType.EinlesenMisslungen:
					return "Fehlermeldungen.EinleseFehler";
				case WinpolyExceptionType.SchreibenMisslungen:
					return "Fehlermeldungen.SchreibeFehler";
				case WinpolyExceptionType.BreiteNichtDefiniert:
					return "Fehlermeldungen.TxtBreiteNichtDefiniert";
				case WinpolyExceptionType.HöheNichtDefiniert:
					return "Fehlermeldungen.TxtHöheNichtDefiniert";
				case WinpolyExceptionType.VolumenstromFortluftNichtDefiniert:
					return "Fehlermeldungen.KeinVolumenstromFortluft";
				case WinpolyExceptionType.VolumenstromAussenluftNichtDefiniert:
					return "Fehlermeldungen.KeinVolumenstromAussenluft";
				case WinpolyExceptionType.MassenstromNichtDefiniert:
					return "Fehlermeldungen.KeinMassenstrom";
				case WinpolyExceptionType.MassenstromFortluftNichtDefiniert:
					return "Fehlermeldungen.KeinMassenstromFortluft";
				case WinpolyExceptionType.MassenstromAussenluftNichtDefiniert:
					return "Fehlermeldungen.KeinMassenstromAussenluft";
				case WinpolyExceptionType.FeuchtigkeitNichtDefiniert:
					return "Fehlermeldungen.KeineFeuchtigkeit";
				case WinpolyExceptionType.FeuchtigkeitFortluftNichtDefiniert:
					return "Fehlermeldungen.WederRLFnochFeuchteFortluft";
				case WinpolyExceptionType.FeuchtigkeitAussenluftNichtDefiniert:
					return "Fehlermeldungen.WederRLFnochFeuchteAussenluft";
				case WinpolyExceptionType.RLFFortluftUngültig:
					return "Fehlermeldungen.RLFFortlulftUngültig";
				case WinpolyExceptionType.RLFAussenluftUngültig:
					return "Fehlermeldungen.RLFAussenluftUngültig";
				case WinpolyExceptionType.BreiteUngültig:
					return "Fehlermeldungen.TauscherbreiteUngültig";
				case WinpolyExceptionType.MaximalerDruckverlustNichtDefiniert:
					return "Fehlermeldungen.KeinMaxDruckverlust";
				case WinpolyExceptionType.VorgabeWirkungsgradUngültig:
					return "Fehlermeldungen.Wirkungsgrad";
				case WinpolyExceptionType.BypassbreiteZuKlein:
					return "Fehlermeldungen.BypassbreiteZuKlein";
				case WinpolyExceptionType.keineLösung:
					return "Fehlermeldungen.KeineLösung";
				case WinpolyExceptionType.UmgebungsdruckUngültig:
					return "Fehlermeldungen.UmgebungsdruckUngültig";
				case WinpolyExceptionType.AnströmgeschwindikeitZuGross:
					return "Fehlermeldungen.AnströmgeschwindikeitZuGross";
				case WinpolyExceptionType.DruckverlustZuGross:
					return "Fehlermeldungen.DruckverlustZuGross";
				case WinpolyExceptionType.BypassZuBreit:
					return "Fehlermeldungen.BypassZuBreit";
				case WinpolyExceptionType.DiagonaleZuGross:
					return "Fehlermeldungen.DiagonaleZuGross";
				case WinpolyExceptionType.KantenlängeUngültig:
					return "Fehlermeldungen.KantenlängeUngültig";
				case WinpolyExceptionType.KeinEvbetoStandard:
					return "Fehlermeldungen.KeinStandardtyp";
				case WinpolyExceptionType.EvbetotypUngültig:
					return "Fehlermeldungen.EvbetotypUngültig";
				case WinpolyExceptionType.PlattenabstandUngültig:
					return "Fehlermeldungen.PlattenabstandUngültig";
				case WinpolyExceptionType.NurStandardtypen:
					return "Fehlermeldungen.TypInvalid";
				case WinpolyExceptionType.KeineGerätetypen:
					return "Fehlermeldungen.KeineGerätetypen";
				case WinpolyExceptionType.WährungUndef:
					return "Fehlermeldungen.WährungUndef";
				case WinpolyExceptionType.BaureiheUndef:
					return "Fehlermeldungen.BaureiheUndef";
				case WinpolyExceptionType.AnströmVzuKlein:
					return "Fehlermeldungen.AnströmgeschwindikeitZuKlein";
				case WinpolyExceptionType.BerechnungGescheitert:
					return "Fehlermeldungen.TxtBerechnungsfehler";
				case WinpolyExceptionType.UngültigeSpeicherlänge:
					return "Fehlermeldungen.SpeicherlängeUngültig";
				case WinpolyExceptionType.EintrittAbuluftUngültig:
					return "Fehlermeldungen.EintrittAbuluftUngültig";
				case WinpolyExceptionType.EintrittAussenluftUngültig:
					return "Fehlermeldungen.EintrittAussenluftUngültig";
				case WinpolyExceptionType.DichtstoffUngültig:
					return "Fehlermeldungen.DichtstoffUngültig";
				case WinpolyExceptionType.ZusätzlichGedichtetUngültig:
					return "Fehlermeldungen.ZusätzlichGedichtetUngültig";
				case WinpolyExceptionType.BypassNichtMöglich:
					return "Fehlermeldungen.BypassNichtMöglich";
				case WinpolyExceptionType.HöheUngültig:
					return "Fehlermeldungen.HöheUngültig";
				case WinpolyExceptionType.UmluftklappeNichtMöglich:
					return "Fehlermeldungen.UmluftklappeNichtMöglich";
				case WinpolyExceptionType.LuftmengenverhältnisNichtMöglich:
					return "Fehlermeldungen.LuftmengenverhältnisNichtMöglich";
				case WinpolyExceptionType.PlattenanordnungUngültig:
					return "Fehlermeldungen.PlattenanordnungUngültig";
				case WinpolyExceptionType.InSerieUngültig:
					return "Fehlermeldungen.InSerieUngültig";
				case WinpolyExceptionType.GehäusetypUngültig:
					return "Fehlermeldungen.GehäusetypUngültig";
				case WinpolyExceptionType.DifferenzdruckZuGross:
					return "Fehlermeldungen.DifferenzdruckZuGross";
				case WinpolyExceptionType.LochbildNichtMöglich:
					return "Fehlermeldungen.LochbildNichtMöglich";
				case WinpolyExceptionType.DruckverlustZuKlein:
					return "Fehlermeldungen.DruckverlustZuKlein";
				case WinpolyExceptionType.NichMöglichInAHRIVersion:
					return "Fehlermeldungen.NichMöglichInAHRIVersion";
				default:
					throw new NotSupportedException();
			}
		}

		string GetMessage(UnitSystemManager unitSystemManager, string messageId, bool applyParameter, bool isInvariantText)
		{
			// Null or empty ids produce null, which lets callers skip the optional second line.
			if (string.IsNullOrEmpty(messageId))
			{
				return null;
			}

			// Invariant text is used as given; otherwise the id is looked up through
			// TextService.Get.
			string baseMessage = isInvariantText ? messageId : TextService.Get(messageId);
			if (unitSystemManager == null)
			{
				throw new System.ArgumentNullException("unitSystemManager");
			}

			// Each parameter renders itself for the given manager before string.Format; a text
			// with a placeholder index beyond the parameter count makes string.Format throw
			// FormatException.
			if (applyParameter)
			{
				List<object> value = new List<object>();
				foreach (var parameter in m_Parameters)
				{
					value.Add(parameter.GetText(unitSystemManager));
				}

				return string.Format(baseMessage, value.ToArray());
			}
			else
			{
				return baseMessage;
			}
		}
	}
}
