/*
 * Starts the whole program through Program.Main with StarteProgramm and drives its main window
 * frmMain from inside the run. Some tests also check what the program saved to Pref.dat after it
 * ended. Each test instance writes its own Preferences into a fresh folder named by
 * XDG_CONFIG_HOME. Dispose then restores that variable, deletes the folder and puts back the
 * static settings. The program is handed m_Meldungen, which tests read as the messages it showed.
 * One test expects that list to stay empty, and the last injects an exception and expects one
 * critical error message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net;
using Xunit;

using static Winpoly.Net.Tests.Bedienung;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The program as its users start it: Program.Main without arguments, driven through the controls of
	/// its main window. Pref.dat goes to a folder of the test (XDG_CONFIG_HOME), so no earlier run counts.
	/// </summary>
	[Collection("WinForms")]
	public class StartTests : IDisposable
	{
		/// <summary>
		/// A Guid in "N" format gives 32 hex digits without dashes, so parallel or repeated runs
		/// never share a folder.
		/// </summary>
		readonly string m_Ordner = Path.Combine(Path.GetTempPath(), "WinpolyStart" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Captured as fields, before the constructor changes them, so Dispose can restore both.
		/// </summary>
		readonly string m_AlterConfigOrdner = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		readonly Preferences m_AlteEinstellungen = AllgemeineParameter.Einstellungen;
		readonly List<string> m_Meldungen = new List<string>();

		public StartTests()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			// Set before Serialize, so the preferences are written into the test's folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_Ordner);
			// No update search at start: it would ask a server.
			Preferences.Serialize(new Preferences { AutomatischeUpdateSuche = false, CultureID = "en" });
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_AlterConfigOrdner);
			Directory.Delete(m_Ordner, true);
			// The other tests' calculations read these settings.
			AllgemeineParameter.Einstellungen = m_AlteEinstellungen;
		}

		/// <summary>
		/// No arguments, as when a user starts the program; a null error means a normal run.
		/// </summary>
		void Starte(Action<frmMain> aktion, Exception fehlerImProgramm = null) => StarteProgramm(new string[0], m_Meldungen, aktion, fehlerImProgramm);

		static void WähleProdukt(frmMain fenster, object eintrag)
		{
			Feld<ComboBox>(fenster, "cbProdukt").SelectedItem = eintrag;
			// Warten follows every UI change in these tests before the next step reads the window.
			Warten();
		}

		/// <summary>Volume flows of case 1 and the width of the counterflow exchanger, as a user enters them.</summary>
		static void BerechneFall1(frmMain fenster)
		{
			var eintritt = Feld<EintrittControl>(fenster, "eintrittControlFall1");
			// Both flows are 5000 and the width 1200; the width box belongs to whichever product
			// control is current.
			Eingeben(Feld<NumberInputTextBox>(eintritt, "txtMengeAussenluft"), 5000);
			Eingeben(Feld<NumberInputTextBox>(eintritt, "txtMengeFortluft"), 5000);
			Eingeben(Feld<NumberInputTextBox>(Feld<IProduktControl>(fenster, "m_ProduktControl"), "txtBreite"), 1200);
		}

		[Fact]
		public void OpensWithTheCounterflowEnthalpyProductAndClosingSavesPositionLanguageAndUnits()
		{
			try
			{
				Starte(fenster =>
				{
					var control = Feld<IProduktControl>(fenster, "m_ProduktControl");
					Assert.IsType<GegenstromControl>(control);
					Assert.Equal(ProduktKategorie.Enthalpie, ((IProduktKategorieSupport)control).ProduktKategorie);
					Assert.True(((Control)control).Visible);
					Assert.Equal(TextService.Get("frmMain.optGegenstrom.Text"), Feld<RadioButton>(fenster, "optProduktOption1").Text);
					Assert.True(Feld<RadioButton>(fenster, "optProduktOption1").Checked);
					// The window title ends with " - " and the selected product name.
					Assert.EndsWith(" - " + Feld<ComboBox>(fenster, "cbProdukt").Text, fenster.Text);

					// "New window" opens a second main window; the program ends only with the last one.
					Feld<ToolStripButton>(fenster, "newToolStripButton").PerformClick();
					Warten();
					// Single fails unless exactly one other main window exists.
					var fenster2 = Application.OpenForms.OfType<frmMain>().Single(f => f != fenster);
					Assert.IsType<GegenstromControl>(Feld<IProduktControl>(fenster2, "m_ProduktControl"));
					fenster2.Close();
					Warten();
					// Closing the second window must leave the first one open.
					Assert.True(fenster.Visible);

					var eintritt = Feld<GroupBox>(fenster, "groupBoxEintritt");
					string englisch = eintritt.Text;
					Feld<ToolStripComboBox>(fenster, "toolStripComboBoxSprachen").SelectedItem = TextService.Instance.Languages.First(l => l.CultureId == "de");
					Warten();
					Assert.Equal(TextService.Get("frmMain.groupBoxEintritt.Text"), eintritt.Text);
					Assert.NotEqual(englisch, eintritt.Text);

					// Moved while the program runs, so the position it saves on closing starts
					// with "40|30|".
					fenster.Left = 40;
					fenster.Top = 30;
				});
			}
			finally
			{
				// TextService is static; English is restored even when the run fails.
				TextService.Instance.ChangeLanguage(TextService.Instance.Languages.First(l => l.CultureId == "en"));
			}

			Assert.Empty(m_Meldungen);
			// Read after the program has ended and saved.
			Preferences gespeichert = Preferences.Deserialize(false);
			Assert.StartsWith("40|30|", gespeichert.WindowPosition);
			Assert.Equal("de", gespeichert.CultureID);
			Assert.Equal("SI", gespeichert.UnitSystemId);
			Assert.Equal(GegenstromProduktBeschreibung.Instance.ProduktId, gespeichert.ZuletztVerwendetesProduktId);
		}

		[Fact]
		public void EveryProductOfTheListShowsItsControl()
		{
			var gezeigt = new List<string>();
			Starte(fenster =>
			{
				BerechneFall1(fenster);
				// Copied to a list, so the loop runs over a fixed snapshot of the entries.
				foreach (object eintrag in Feld<ComboBox>(fenster, "cbProdukt").Items.Cast<object>().ToList())
				{
					WähleProdukt(fenster, eintrag);
					// Option 2 is tried first, then option 1; a hidden option button is skipped
					// and the current product is recorded again, so duplicates arise.
					foreach (string option in new[] { "optProduktOption2", "optProduktOption1" })
					{
						var optionButton = Feld<RadioButton>(fenster, option);
						if (optionButton.Visible)
						{
							optionButton.Checked = true;
							Warten();
						}

						var produkt = Feld<IProdukt>(fenster, "m_Produkt");
						var control = (Control)Feld<IProduktControl>(fenster, "m_ProduktControl");
						// The control shown must be the very instance the product hands out.
						Assert.Same(produkt.HoleProduktControl(), control);
						Assert.True(control.Visible && control.Parent == fenster, produkt.ProduktBeschreibung.ProduktId);
						Assert.Empty(m_Meldungen);
						gezeigt.Add(produkt.ProduktBeschreibung.ProduktId);
					}
				}
			});

			// Every described product must have been shown at least once; both sides are sorted
			// and the duplicates are dropped.
			Assert.Equal(AllgemeineParameter.Produktbeschreibungen.Select(b => b.ProduktId).OrderBy(a => a), gezeigt.Distinct().OrderBy(a => a));
		}

		[Fact]
		public void ACalculationOfCase1FillsOutletAndResultsAndCase2TakesOverTheFlows()
		{
			Starte(fenster =>
			{
				var ergebnis = Feld<ErgebnisControl>(fenster, "ergebnisControlFall1");
				// Before any input, no result box holds text.
				Assert.DoesNotContain(ergebnis.Controls.OfType<NumberOutputTextBox>(), box => box.Text != "");

				BerechneFall1(fenster);

				Assert.True(Feld<IProduktControl>(fenster, "m_ProduktControl").IstFall1Erfolgreich);
				Assert.Contains(ergebnis.Controls.OfType<NumberOutputTextBox>(), box => box.Text != "");
				// The outdoor air leaves warmer than it came (-12 °C), colder than the extract air (22 °C).
				double austritt = double.Parse(Feld<NumberOutputTextBox>(Feld<AustrittControl>(fenster, "austrittControlFall1"), "txtTemperaturAussenluft").Text, CultureInfo.InvariantCulture);
				// The bounds lie one degree inside the -12 and 22 °C of the inlet air.
				Assert.InRange(austritt, -11.0, 21.0);
				Assert.NotEqual("", Feld<TextBox>(fenster, "txtHinweisFall1").Text);

				// Copies the flows of case 1 into case 2, so 5000 must appear there.
				Feld<Button>(fenster, "buttonMengeNachFall2").PerformClick();
				Warten();
				var eintritt2 = Feld<EintrittControl>(fenster, "eintrittControlFall2");
				Assert.Equal(5000, Feld<NumberInputTextBox>(eintritt2, "txtMengeAussenluft").ValueOrNull);
				Assert.True(Feld<IProduktControl>(fenster, "m_ProduktControl").IstFall2Erfolgreich);
			});
		}

		[Fact]
		public void IpShowsTheVolumeFlowInCfmAndTheFlowTypeChoiceInMassFlow()
		{
			Starte(fenster =>
			{
				var menge = Feld<NumberInputTextBox>(Feld<EintrittControl>(fenster, "eintrittControlFall1"), "txtMengeAussenluft");
				Eingeben(menge, 5000);
				Assert.Equal("5000", menge.Text);

				Feld<ToolStripButton>(fenster, "toolStripButtonIP").PerformClick();
				Warten();
				Assert.Equal("IP", AllgemeineParameter.GlobalUnitSystemManager.UnitSystem.Id);
				// 5000 m³/h divided by 1.69901 m³/h per cfm is 2942.9, shown as "2943".
				Assert.Equal((5000 / 1.69901).ToString("0", CultureInfo.InvariantCulture), menge.Text);

				Feld<ToolStripButton>(fenster, "toolStripButtonSI").PerformClick();
				Warten();
				// Switching back to SI must show 5000 again, without drift from the conversion.
				Assert.Equal("5000", menge.Text);

				// Nominal volume flow at 1.2 kg/m³ as mass flow.
				var strom = Feld<ComboBox>(fenster, "cbStrom");
				strom.SelectedItem = strom.Items.Cast<frmMain.StromEintrag>().Single(e => e.TypedValue == AllgemeineTypen.VolumenstromTyp.Massenstrom);
				Warten();
				// 5000 m³/h at 1.2 kg/m³ gives 6000 kg/h.
				Assert.Equal("6000", menge.Text);
			});
		}

		[Fact]
		public void SettingsAreSavedAndReadBack()
		{
			// Lies inside the test folder, so Dispose removes it.
			string datenbank = Path.Combine(m_Ordner, "Datenbank");
			Directory.CreateDirectory(datenbank);
			Starte(fenster =>
			{
				var einstellungen = Feld<ToolStripMenuItem>(fenster, "vorgabenToolStripMenuItem");
				string gelesen = null;
				// The settings dialog is modal, so PerformClick does not return while it is open;
				// this timer works the dialog from inside its loop.
				var dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
				dialogTimer.Tick += delegate
				{
					var dialog = Application.OpenForms.OfType<frmEinstellungen>().FirstOrDefault();
					if (dialog == null || !dialog.Visible)
					{
						return;
					}

					// On the first opening, gelesen is still null: the tick enters values, sets
					// gelesen to "" and accepts. On the second opening, the tick reads the fields
					// back and cancels.
					if (gelesen == null)
					{
						Feld<NumberInputTextBox>(dialog, "txtMaxDruckverlust").Value = 300;
						Feld<TextBox>(dialog, "txtDatenbankpfad").Text = datenbank;
						gelesen = "";
						Feld<Button>(dialog, "buttonÜbernehmen").PerformClick();
					}
					else
					{
						gelesen = Feld<NumberInputTextBox>(dialog, "txtMaxDruckverlust").Text + ";" + Feld<TextBox>(dialog, "txtDatenbankpfad").Text;
						Feld<Button>(dialog, "buttonAbbrechen").PerformClick();
					}
				};
				dialogTimer.Start();
				einstellungen.PerformClick();
				// The second opening shows whether the accepted values were kept.
				einstellungen.PerformClick();
				dialogTimer.Dispose();

				Assert.Equal("300;" + datenbank, gelesen);
				Assert.Equal(datenbank, AllgemeineParameter.DatenbankPfad);
			});

			// Both values must also have reached Pref.dat once the program has ended.
			Preferences gespeichert = Preferences.Deserialize(false);
			Assert.Equal(300, gespeichert.MaximalerDruckverlust);
			Assert.Equal(datenbank, gespeichert.Datenbankpfad);
		}

		[Fact]
		public void WetBulbSettingsAtAnAltitudeKeepTheStoredHumidity()
		{
			// Replaces the constructor's preferences with wet-bulb input switched on and a level
			// of 2000.
			Preferences.Serialize(new Preferences { AutomatischeUpdateSuche = false, CultureID = "en", SiFeuchtkugelTemperaturAktiv = true, Level = 2000 });
			Starte(fenster =>
			{
				var dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
				dialogTimer.Tick += delegate
				{
					var dialog = Application.OpenForms.OfType<frmEinstellungen>().FirstOrDefault();
					if (dialog != null && dialog.Visible)
					{
						// Accepts the dialog unchanged, so the stored values should survive a
						// round trip through it.
						Feld<Button>(dialog, "buttonÜbernehmen").PerformClick();
					}
				};
				dialogTimer.Start();
				Feld<ToolStripMenuItem>(fenster, "vorgabenToolStripMenuItem").PerformClick();
				dialogTimer.Dispose();
			});

			Preferences gespeichert = Preferences.Deserialize(false);
			Assert.Equal(2000, gespeichert.Level);
			// Compared to one decimal place.
			Assert.Equal(90, gespeichert.WinterAussenluftRelativeFeuchte, 1);
		}

		[Fact]
		public void AnErrorInTheRunningProgramShowsTheCriticalErrorBoxAndEndsIt()
		{
			// Thrown from a timer of the window's message loop, as an error of a window handler would be.
			Starte(null, new InvalidOperationException("Testfehler"));

			// Under Mono the message loop the error left behind ends a later loop of this thread at once;
			// empty loops take that here, so that the next test's program runs.
			for (int i = 0; i < 3; i++)
			{
				// Each pass runs an empty message loop that a 200 ms timer ends. A pass that ends
				// before the timer fires has taken the pending end, so the loop stops; otherwise
				// another pass runs, at most three in all.
				var leer = new ApplicationContext();
				bool abgelaufen = false;
				var timer = new System.Windows.Forms.Timer { Interval = 200 };
				timer.Tick += delegate { abgelaufen = true; leer.ExitThread(); };
				timer.Start();
				Application.Run(leer);
				timer.Dispose();
				if (!abgelaufen)
				{
					break;
				}
			}

			// Exactly one message, the critical error box carrying the injected text.
			Assert.Single(m_Meldungen);
			Assert.StartsWith("CriticalErrorBox: ", m_Meldungen[0]);
			Assert.Contains("Testfehler", m_Meldungen[0]);
		}
	}
}
