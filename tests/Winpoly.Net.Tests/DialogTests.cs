/*
 * Drives the main window end to end through Program.Main. Each test starts the program with
 * Starte, acts inside its message loop, and then checks the collected message box texts, which
 * must stay empty unless a message is expected. Helpers reach private controls by reflection with
 * Feld, open modal dialogs through ImDialog and its polling timer, and enter values as a user
 * does. The constructor points XDG_CONFIG_HOME at a new temporary folder and writes preferences
 * there; Dispose restores the variable and deletes the folder. Static settings that a test changes
 * are reset in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net;
using Xunit;

using static Winpoly.Net.Tests.Bedienung;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The dialogs and documents of the main window as a user reaches them: type search, bypass, print
	/// preview, save and open, info, messages, ErP reference configuration, extended results, project data,
	/// result rows. The program runs through Program.Main; Pref.dat and the saved designs go to a folder of the test.
	/// </summary>
	[Collection("WinForms")]
	public class DialogTests : IDisposable
	{
		/// <summary>
		/// A new folder name for each test instance; Dispose deletes it together with everything
		/// saved in it.
		/// </summary>
		readonly string m_Ordner = Path.Combine(Path.GetTempPath(), "WinpolyDialog" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Kept so Dispose can restore the variable; if it was null, setting null removes the
		/// variable again.
		/// </summary>
		readonly string m_AlterConfigOrdner = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		/// <summary>
		/// Message texts closed and collected by the timer of StarteProgramm; most tests require it
		/// to be empty at the end.
		/// </summary>
		readonly List<string> m_Meldungen = new List<string>();

		public DialogTests()
		{
			// Sets the invariant culture on the test thread, which is the thread that later runs
			// the program's message loop.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_Ordner);
			// Must come after the variable is set, so the preferences go to the test folder: no
			// automatic update search, CultureID en.
			Preferences.Serialize(new Preferences { AutomatischeUpdateSuche = false, CultureID = "en" });
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_AlterConfigOrdner);
			Directory.Delete(m_Ordner, true);
		}

		void Starte(string[] argumente, Action<frmMain> aktion) => StarteProgramm(argumente, m_Meldungen, aktion);

		/// <summary>
		/// Runs <paramref name="öffnen"/>, which shows a modal dialog of type T, and <paramref name="aktion"/>
		/// in it; the dialog is closed afterwards unless the action closed it.
		/// </summary>
		static void ImDialog<T>(Action öffnen, Action<T> aktion, Func<T, bool> passt = null) where T : Form
		{
			// Carries an exception out of the Tick handler, so the test receives it instead of the
			// dialog's message loop.
			Exception fehler = null;
			bool gezeigt = false;
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			// The timer ticks inside the modal dialog's own message loop, which öffnen enters and
			// leaves only when the dialog closes.
			timer.Tick += delegate
			{
				// The main window is excluded because T may be Form itself; passt narrows the
				// match further, for example to the file dialog's form.
				var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !(f is frmMain) && (passt == null || passt(f)));
				if (dialog == null)
				{
					return;
				}

				// Stopped before the action runs, so a dialog that the action opens is not taken
				// up by this timer again.
				timer.Stop();
				gezeigt = true;
				try
				{
					Warten();
					aktion(dialog);
				}
				catch (Exception ex)
				{
					fehler = ex;
				}

				// The action may already have closed the dialog, as a confirm button does; it is
				// closed here only if still open.
				if (!dialog.IsDisposed && dialog.Visible)
				{
					dialog.Close();
				}
			};
			timer.Start();
			// Returns only after the modal dialog has closed.
			öffnen();
			// Disposing also stops the timer if no dialog ever appeared; Warten then lets the main
			// window handle what the closing left queued.
			timer.Dispose();
			Warten();
			if (fehler != null)
			{
				ExceptionDispatchInfo.Capture(fehler).Throw();
			}
			// Fails when öffnen returned without any matching dialog appearing, for example
			// because its button was disabled.
			Assert.True(gezeigt, typeof(T).Name + " was not shown");
		}

		/// <summary>Enters <paramref name="pfad"/> in the file dialog that <paramref name="öffnen"/> shows and confirms it.</summary>
		static void InDateiDialog(Action öffnen, string pfad)
		{
			// The file dialog shows as a form named DialogForm whose owner field holds the
			// FileDialog; the path goes into its file name box and its open/save button confirms.
			ImDialog<Form>(öffnen, dialog =>
			{
				var fileDialog = Feld<FileDialog>(dialog, "owner");
				Feld<ComboBox>(fileDialog, "fileNameComboBox").Text = pfad;
				Feld<Button>(fileDialog, "openSaveButton").PerformClick();
			}, f => f.GetType().Name == "DialogForm");
		}

		/// <summary>A mouse click on a control without PerformClick (picture box, bypass tile).</summary>
		static void Klicke(Control control)
		{
			// OnClick is protected, so it is invoked by reflection; it raises Click without any
			// mouse events.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
			Warten();
		}

		/// <summary>Chooses the product in the product list (and its option), as a user does.</summary>
		static void WähleProdukt(frmMain fenster, string produktId, ProduktKategorie? kategorie)
		{
			var produkte = Feld<ComboBox>(fenster, "cbProdukt");
			// An entry is either a product itself or a list item holding two options; a plain
			// entry is treated as a list of one option.
			foreach (frmMain.ProduktEintrag eintrag in produkte.Items)
			{
				var optionen = (eintrag.Optionen ?? new[] { eintrag }).ToList();
				// A null category accepts any option with the id.
				int option = optionen.FindIndex(o => o.TypedValue == produktId && (kategorie == null || o.ProduktKategorie == kategorie));
				if (option >= 0)
				{
					produkte.SelectedItem = eintrag;
					Warten();
					if (eintrag.Optionen != null)
					{
						// Option index 0 selects the first radio button, and any higher index the
						// second.
						Feld<RadioButton>(fenster, option == 0 ? "optProduktOption1" : "optProduktOption2").Checked = true;
						Warten();
					}
					// Confirms that the window really switched to the requested product.
					Assert.Equal(produktId, Feld<IProdukt>(fenster, "m_Produkt").ProduktBeschreibung.ProduktId);
					return;
				}
			}
			// An id that no entry offers ends the test here, instead of leaving the previous
			// product selected.
			throw new ArgumentException(produktId);
		}

		static IProduktControl ProduktControl(frmMain fenster)
		{
			return Feld<IProduktControl>(fenster, "m_ProduktControl");
		}

		/// <summary>
		/// Case 1 of each product as a user enters it, up to a successful calculation: the volume flows, the
		/// width (and height), and a type of the sample data where the product asks for one.
		/// </summary>
		static void BerechneFall1(frmMain fenster, string produktId, ProduktKategorie? kategorie, bool mitTyp = true)
		{
			WähleProdukt(fenster, produktId, kategorie);
			var eintritt = Feld<EintrittControl>(fenster, "eintrittControlFall1");
			// wpab is entered with larger numbers, 10000 for the flows and 2000 for the sizes; the
			// others get 2000 and 600.
			double menge = produktId == "wpab" ? 10000 : 2000;
			Eingeben(Feld<NumberInputTextBox>(eintritt, "txtMengeAussenluft"), menge);
			Eingeben(Feld<NumberInputTextBox>(eintritt, "txtMengeFortluft"), menge);
			var control = (Control)ProduktControl(fenster);
			foreach (string name in new[] { "txtBreite", "txtHöhe", "txtAktiveBreite" })
			{
				// Only visible boxes are filled, because products show different subsets of width,
				// height and active width.
				var box = control.Controls.Find(name, true).OfType<NumberInputTextBox>().FirstOrDefault(b => b.Visible);
				if (box != null)
				{
					Eingeben(box, produktId == "wpab" ? 2000 : 600);
				}
			}
			foreach (string name in mitTyp ? new[] { "cbAbluftAbstand", "cbZuluftAbstand", "cbKantenlänge", "cbGehäuseMaterial" } : new string[0])
			{
				// Only a combo box still at its first entry or at none is set, so choices already
				// made are kept.
				var box = control.Controls.Find(name, true).OfType<ComboBox>().FirstOrDefault(b => b.Visible && b.Enabled && b.SelectedIndex <= 0);
				if (box != null)
				{
					// The housing material takes entry 1 and every other list its middle entry;
					// with 5 items that is index 5 / 2 = 2.
					box.SelectedIndex = name == "cbGehäuseMaterial" ? 1 : box.Items.Count / 2;
					Warten();
				}
			}
			// With mitTyp false the type is still open, so the caller sets it and checks success
			// itself, as the type search tests do.
			if (mitTyp)
			{
				// On failure the message carries the hint text of case 1, which tells why the
				// calculation did not succeed.
				Assert.True(ProduktControl(fenster).IstFall1Erfolgreich, produktId + ": " + Feld<TextBox>(fenster, "txtHinweisFall1").Text);
			}
		}

		static IEnumerable<Control> AlleControls(Control control)
		{
			// Depth first, each control before its children.
			foreach (Control kind in control.Controls)
			{
				yield return kind;
				foreach (Control enkel in AlleControls(kind))
				{
					yield return enkel;
				}
			}
		}

		/// <summary>What the window shows of inputs and results: the text of each visible box and choice (and the counterflow type).</summary>
		static Dictionary<string, string> Anzeige(frmMain fenster)
		{
			// Typ holds the counterflow product type, or null for any other product.
			var anzeige = new Dictionary<string, string> { ["Typ"] = (Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false) as Gegenstrom)?.ProduktTyp };
			foreach (Control control in AlleControls(fenster).Where(c => c.Visible && (c is TextBoxBase || c is ComboBox || c is CheckBox || c is RadioButton)))
			{
				// The key is the path of control names from the window down, so boxes of the same
				// name in different panels stay apart.
				string pfad = control.Name;
				for (Control parent = control.Parent; parent != fenster; parent = parent.Parent)
				{
					pfad = parent.Name + "/" + pfad;
				}
				// Check boxes and radio buttons are compared by their checked state, every other
				// control by its text.
				anzeige[pfad] = control is ButtonBase && !(control is Button) ? ((dynamic)control).Checked.ToString() : control.Text;
			}
			return anzeige;
		}

		[Theory]
		[InlineData("wca", null)]
		[InlineData("wpvb", null)]
		[InlineData("wpsc", null)]
		[InlineData("wpgd", null)]
		[InlineData("wpab", null)]
		[InlineData("wpcx", ProduktKategorie.Enthalpie)]
		public void ASavedDesignOfEachProductOpensWithTheSameInputsAndResults(string produktId, ProduktKategorie? kategorie)
		{
			// Saving under the name Auslegung gives the file the product's own extension, which
			// the existence check then confirms.
			string datei = Path.Combine(m_Ordner, "Auslegung." + produktId);
			Dictionary<string, string> gespeichert = null, geöffnet = null, alsArgument = null;
			// The first run saves and reopens within one session; the second run opens the same
			// file given as a program argument.
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, produktId, kategorie);
				if (produktId == "wpcx")
				{
					// The counterflow design with a central bypass (its defaults are not written).
					ImDialog<frmBypassMitBildAuswahl>(() => Feld<Button>(ProduktControl(fenster), "buttonBypass").PerformClick(), bypass =>
					{
						// Choosing the central tile and accepting moves the design away from its
						// defaults, so the saved file must carry the bypass.
						Klicke(Feld<BypassItemContainer>(bypass, "bypassItemsBypassPosition").Controls.OfType<BypassItem>().Single(p => p.Id.Contains("Mittig")));
						Feld<Button>(bypass, "buttonÜbernehmen").PerformClick();
					});
					Assert.True(((Gegenstrom)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false)).Bypass.Mittig);
				}
				// The project name also has to travel through the saved file.
				Feld<TextBox>(Projekt(fenster), "txtProjekt").Text = "Halle 3";
				InDateiDialog(() => Feld<ToolStripButton>(fenster, "saveAsToolStripButton").PerformClick(), Path.Combine(m_Ordner, "Auslegung"));
				Assert.True(File.Exists(datei));
				Assert.Contains("Auslegung." + produktId, fenster.Text);
				// The window as it stands right after saving is the reference for both reopenings.
				gespeichert = Anzeige(fenster);

				// Another product, then the design through "Open".
				WähleProdukt(fenster, produktId == "wca" ? "wpgd" : "wca", null);
				// Opening must replace the other product chosen just before with the saved one.
				InDateiDialog(() => Feld<ToolStripButton>(fenster, "openToolStripButton").PerformClick(), datei);
				Warten();
				geöffnet = Anzeige(fenster);
			});
			Starte(new[] { datei }, fenster => alsArgument = Anzeige(fenster));

			Assert.Empty(m_Meldungen);
			Assert.Contains("Halle 3", gespeichert.Values);
			// Both dictionaries must match key by key, so every visible box and choice must come
			// back with the same text.
			Assert.Equal(gespeichert, geöffnet);
			Assert.Equal(gespeichert, alsArgument);
		}

		[Fact]
		public void AnUnreadableDesignGivenToTheProgramIsReportedAndTheWindowStaysUsable()
		{
			string datei = Path.Combine(m_Ordner, "Kaputt.wca");
			// A file whose content is no design at all.
			File.WriteAllText(datei, "keine Auslegung");
			Starte(new[] { datei }, fenster =>
			{
				// By the time the window is driven, the load error is the only message.
				Assert.Equal(new[] { TextService.Get("Allgemein.FehlerBeimLaden") }, m_Meldungen);
				// The title does not take on the name of a file that failed to load.
				Assert.DoesNotContain("Kaputt", fenster.Text);

				// Nothing was loaded, not even the default temperatures: the user enters them.
				var eintritt = Feld<EintrittControl>(fenster, "eintrittControlFall1");
				Eingeben(Feld<NumberInputTextBox>(eintritt, "txtTemperaturFortluft"), 22);
				Eingeben(Feld<NumberInputTextBox>(eintritt, "txtTemperaturAussenluft"), -12);
				BerechneFall1(fenster, "wca", null);
			});
		}

		/// <summary>
		/// The preview needs a printer: without one Mono's preview control shows "No printers are installed."
		/// from its painting, again and again (CI: CUPS with a PDF printer as default).
		/// </summary>
		static void DruckerVorhanden()
		{
			// IsValid is false when no default printer is set up.
			Assert.True(new System.Drawing.Printing.PrinterSettings().IsValid, "No printer (CUPS with a default printer) is installed.");
		}

		/// <summary>The first page the preview dialog rendered (Mono's PrintPreviewControl keeps them in page_infos).</summary>
		static Bitmap VorschauSeite(frmDruckvorschau vorschau)
		{
			var control = Feld<PrintPreviewControl>(vorschau, "printPreviewControl");
			// Pages appear only once the preview has painted, so the loop pumps messages for up to
			// 100 rounds with 20 ms sleeps, about two seconds in all.
			for (int i = 0; i < 100 && Feld<System.Drawing.Printing.PreviewPageInfo[]>(control, "page_infos") == null; i++)
			{
				Warten();
				Thread.Sleep(20);
			}
			var seiten = Feld<System.Drawing.Printing.PreviewPageInfo[]>(control, "page_infos");
			// The datasheet must fit on exactly one page.
			Assert.Single(seiten);
			return (Bitmap)seiten[0].Image;
		}

		/// <summary>Share of the page's pixels that are not white.</summary>
		static double Bedruckt(Bitmap seite)
		{
			int bedruckt = 0, gesamt = 0;
			// Every fourth pixel in each direction is sampled, one pixel in sixteen.
			for (int y = 0; y < seite.Height; y += 4)
			{
				for (int x = 0; x < seite.Width; x += 4)
				{
					Color farbe = seite.GetPixel(x, y);
					gesamt++;
					// A pixel counts as printed when any of its channels is below 200.
					if (farbe.R < 200 || farbe.G < 200 || farbe.B < 200)
					{
						bedruckt++;
					}
				}
			}
			// gesamt is at least 1 for any page of at least one pixel, so the division is defined.
			return (double)bedruckt / gesamt;
		}

		[Theory]
		[InlineData("wca", null)]
		[InlineData("wpvb", null)]
		[InlineData("wpsc", null)]
		[InlineData("wpgd", null)]
		[InlineData("wpab", null)]
		[InlineData("wpcx", ProduktKategorie.Enthalpie)]
		public void ThePreviewRendersTheDatasheetPageOfEachProduct(string produktId, ProduktKategorie? kategorie)
		{
			DruckerVorhanden();
			double bedruckt = 0;
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, produktId, kategorie);
				ImDialog<frmDruckvorschau>(() => Feld<ToolStripButton>(fenster, "printPreviewToolStripButton").PerformClick(),
					vorschau => bedruckt = Bedruckt(VorschauSeite(vorschau)));
			});

			Assert.Empty(m_Meldungen);
			// Between 2 % and 50 % printed, so both a blank page and a mostly dark one fail.
			Assert.InRange(bedruckt, 0.02, 0.5);
		}

		[Fact]
		public void ThePreviewOfTheSavedVersionShowsThePageStoredWithTheDesign()
		{
			DruckerVorhanden();
			Bitmap gespeichert = null;
			double bedruckt = 0;
			Starte(new string[0], fenster =>
			{
				// The saved version can be previewed where prices are selectable (in-house users).
				AllgemeineParameter.PreiseWählbar = true;
				// The flag is static for the process; finally resets it, so the tests that follow
				// see prices as not selectable.
				try
				{
					BerechneFall1(fenster, "wca", null);
					var alteVersion = Feld<ToolStripButton>(fenster, "printPreviewAlteVersionToolStripButton");
					// Before any save there is no stored page, so the button is disabled.
					Assert.False(alteVersion.Enabled);
					InDateiDialog(() => Feld<ToolStripButton>(fenster, "saveAsToolStripButton").PerformClick(), Path.Combine(m_Ordner, "Auslegung"));
					// Saving stores the rendered page with the design and enables the button.
					Assert.True(alteVersion.Visible && alteVersion.Enabled);

					var dokument = Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false).EingebettetesDokument;
					// The stored page is decoded from its string form so its size and content can
					// be checked.
					gespeichert = (Bitmap)TauscherDrucker.HoleBildVonString(dokument.Dokument, dokument.DokumentenFormat);
					ImDialog<frmDruckvorschau>(() => alteVersion.PerformClick(), vorschau => bedruckt = Bedruckt(VorschauSeite(vorschau)));
				}
				finally
				{
					AllgemeineParameter.PreiseWählbar = false;
				}
			});

			Assert.Empty(m_Meldungen);
			// An A4 page at 100 dpi, one pixel per 1/100 inch of the preview.
			Assert.Equal(new Size(827, 1169), gespeichert.Size);
			Assert.InRange(Bedruckt(gespeichert), 0.02, 0.5);
			// The preview of the stored version must show printed content as well.
			Assert.InRange(bedruckt, 0.02, 0.5);
		}

		[Fact]
		public void ACounterflowDesignOpensWithItsBaseType()
		{
			string datei = Path.Combine(m_Ordner, "Auslegung.wpcx");
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wpcx", ProduktKategorie.Enthalpie);
				// As the type search sets it for a device type of the customer.
				((Gegenstrom)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false)).DimensionenVomGerätetyp = "Sample device type 1";
				InDateiDialog(() => Feld<ToolStripButton>(fenster, "saveAsToolStripButton").PerformClick(), Path.Combine(m_Ordner, "Auslegung"));
				// Changing the width after saving shows that opening restores the saved state
				// rather than keeping the current one.
				Eingeben(Feld<NumberInputTextBox>(ProduktControl(fenster), "txtBreite"), 800);

				InDateiDialog(() => Feld<ToolStripButton>(fenster, "openToolStripButton").PerformClick(), datei);
				Warten();
				Assert.Equal("Sample device type 1", ((Gegenstrom)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false)).DimensionenVomGerätetyp);
				var grundtyp = Feld<Label>(ProduktControl(fenster), "lblGrundtyp");
				// For a design with a device type, the base type label is shown with that name.
				Assert.True(grundtyp.Visible && grundtyp.Text == "Sample device type 1");
			});
			Assert.Empty(m_Meldungen);
		}

		/// <summary>Confirms the print dialog that <paramref name="öffnen"/> shows.</summary>
		static void Drucke(Action öffnen)
		{
			// The print dialog also shows as a DialogForm; its owner field holds the PrintDialog,
			// whose accept button confirms.
			ImDialog<Form>(öffnen, dialog => Feld<Button>(Feld<PrintDialog>(dialog, "owner"), "accept_button").PerformClick(), f => f.GetType().Name == "DialogForm");
		}

		[Fact]
		public void APrintAfterThePreviewGoesToThePrinter()
		{
			DruckerVorhanden();
			var controller = new List<string>();
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wca", null);
				// Taken before printing, so a handler can record which print controller each job
				// uses.
				var dokument = Feld<DokumentenDrucker>(fenster, "m_Drucker").PrintDocument;
				// The preview's Print, then the window's Print.
				ImDialog<frmDruckvorschau>(() => Feld<ToolStripButton>(fenster, "printPreviewToolStripButton").PerformClick(), vorschau =>
				{
					VorschauSeite(vorschau);
					// Registered once inside the preview, so it records both the preview's print
					// and the window's print that follows.
					dokument.BeginPrint += (s, e) => controller.Add(dokument.PrintController.GetType().Name);
					Drucke(() => Feld<Button>(vorschau, "buttonDrucken").PerformClick());
				});
				Drucke(() => Feld<ToolStripButton>(fenster, "printToolStripButton").PerformClick());
			});

			Assert.Empty(m_Meldungen);
			// Both jobs use the standard controller, the one that prints to the printer, not to a
			// preview.
			Assert.Equal(new[] { "StandardPrintController", "StandardPrintController" }, controller);
		}

		/// <summary>Type search: the types found for the entered air flows and width; the picked one becomes the product's type.</summary>
		static void SucheTyp(frmMain fenster, Func<IProdukt, string> typ)
		{
			string gewählt = null;
			ImDialog<frmTypSuche>(() => Feld<Button>(ProduktControl(fenster), "buttonTypSuchen").PerformClick(), suche =>
			{
				var resultate = Feld<ListView>(suche, "Resultate");
				// At least two types are found; the last one is picked.
				Assert.True(resultate.Items.Count > 1);
				var letzter = resultate.Items[resultate.Items.Count - 1];
				letzter.Selected = true;
				gewählt = letzter.Text;
				Feld<Button>(suche, "buttonÜbernehmen").PerformClick();
			});

			Assert.True(ProduktControl(fenster).IstFall1Erfolgreich, Feld<TextBox>(fenster, "txtHinweisFall1").Text);
			// The text of the picked row contains the type that the product now holds.
			Assert.Contains(typ(Feld<IProdukt>(fenster, "m_Produkt")), gewählt);
		}

		[Fact]
		public void TheTypeSearchOfThePlateExchangerSetsThePickedType()
		{
			Starte(new string[0], fenster =>
			{
				// mitTyp false leaves the plate exchanger without a type, so the type search has
				// to set it.
				BerechneFall1(fenster, "wca", null, false);
				SucheTyp(fenster, produkt => ((HE)produkt.HoleDatenObjekt(false)).Evbetotyp);
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void TheTypeSearchOfTheCounterflowExchangerSetsThePickedType()
		{
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wpcx", ProduktKategorie.Enthalpie);
				SucheTyp(fenster, produkt => ((Gegenstrom)produkt.HoleDatenObjekt(false)).ProduktTyp);
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void ABypassChoiceChangesThePlateExchanger()
		{
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wca", null);
				// The type before the bypass, to compare with the type after it.
				string typOhneBypass = ((HE)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false)).GetProduktTyp();
				string titelOhneBypass = null, titelMitBypass = null;
				ImDialog<frmBypass>(() => Feld<Button>(ProduktControl(fenster), "buttonBypass").PerformClick(), bypass =>
				{
					var titel = Feld<GroupBox>(bypass, "groupBoxBild");
					titelOhneBypass = titel.Text;
					// Index 1 chooses a bypass; the picture title must change at once, before
					// accepting.
					Feld<ComboBox>(bypass, "cbBypass").SelectedIndex = 1;
					Warten();
					titelMitBypass = titel.Text;
					Feld<Button>(bypass, "buttonÜbernehmen").PerformClick();
				});

				Assert.NotEqual(titelOhneBypass, titelMitBypass);
				var tauscher = (HE)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false);
				Assert.True(tauscher.MitBypass);
				Assert.True(tauscher.Bypassbreite > 0);
				Assert.NotEqual(typOhneBypass, tauscher.GetProduktTyp());
				Assert.True(ProduktControl(fenster).IstFall1Erfolgreich);
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void ABypassChoiceChangesTheCounterflowExchangerAndItsPicture()
		{
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wpcx", ProduktKategorie.Enthalpie);
				Assert.False(((Gegenstrom)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false)).Bypass.MitBypass);
				string bypassTyp = null;
				ImDialog<frmBypassMitBildAuswahl>(() => Feld<Button>(ProduktControl(fenster), "buttonBypass").PerformClick(), bypass =>
				{
					var bild = Feld<TauscherBildControl>(bypass, "tauscherBildControl");
					var titel = Feld<GroupBox>(bypass, "groupBoxBild");
					Image bildSeitlich = Feld<Image>(bild, "m_Bild");
					string titelSeitlich = titel.Text;

					// The tile of the central bypass position.
					var mittig = Feld<BypassItemContainer>(bypass, "bypassItemsBypassPosition").Controls.OfType<BypassItem>().Single(p => p.Id.Contains("Mittig"));
					Klicke(mittig);

					Assert.True(mittig.IsSelected);
					Assert.NotNull(bildSeitlich);
					Assert.NotNull(Feld<Image>(bild, "m_Bild"));
					Assert.NotSame(bildSeitlich, Feld<Image>(bild, "m_Bild"));
					Assert.NotEqual(titelSeitlich, titel.Text);
					// The last word of the new title is the bypass type, which the product type
					// must end with after a hyphen.
					bypassTyp = titel.Text.Split(' ').Last();
					Feld<Button>(bypass, "buttonÜbernehmen").PerformClick();
				});

				var tauscher = (Gegenstrom)Feld<IProdukt>(fenster, "m_Produkt").HoleDatenObjekt(false);
				Assert.True(tauscher.Bypass.MitBypass && tauscher.Bypass.Mittig);
				Assert.EndsWith("-" + bypassTyp, tauscher.ProduktTyp);
				Assert.True(ProduktControl(fenster).IstFall1Erfolgreich);
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void TheDialogsOfTheMainWindowShowTheirContent()
		{
			Starte(new string[0], fenster =>
			{
				// Info: name and version.
				ImDialog<frmInfo>(() => Feld<ToolStripButton>(fenster, "infoToolStripButton").PerformClick(),
					info => Assert.Equal(UIUtilities.HoleApplikationsNameMitVersion(EnvironmentMode.Standard), Feld<Label>(info, "lblApplikation").Text));

				// The product info sheet of the counterflow enthalpy exchanger comes from the info server of the
				// settings and is handed to the desktop's handler, here a script on PATH that notes its argument.
				string pfad = Environment.GetEnvironmentVariable("PATH");
				string geöffnet = Path.Combine(m_Ordner, "geöffnet.txt");
				Directory.CreateDirectory(Path.Combine(m_Ordner, "bin"));
				File.WriteAllText(Path.Combine(m_Ordner, "bin", "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + geöffnet + "\"\n");
				// The script must be executable to be found and run through PATH.
				System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(m_Ordner, "bin", "xdg-open") + "\"").WaitForExit();
				// Putting the test's bin folder first makes its xdg-open the one found; PATH is
				// set back after the server block.
				Environment.SetEnvironmentVariable("PATH", Path.Combine(m_Ordner, "bin") + ":" + pfad);
				using (var server = new SwitchTests.UpdateServer(m_Ordner))
				{
					var blatt = new byte[] { 37, 80, 68, 70 };
					server.Lege("info/02_vapobloc-eng.pdf", blatt);
					// Points the info server of the settings at the test server.
					AllgemeineParameter.GlobalSettings.InfoServerUrl = server.Url + "info";
					Klicke(Feld<PictureBox>(fenster, "pictureBoxProduktInfos"));
					Assert.True(server.WarteAufAnfrage("GET /info/02_vapobloc-eng.pdf 200", 5000));
					// The file is downloaded into DownloadedInfoFiles under the user path and must
					// arrive byte for byte.
					string datei = Path.Combine(AllgemeineParameter.CurrentUserPath, "DownloadedInfoFiles", "02_vapobloc-eng.pdf");
					Assert.Equal(blatt, File.ReadAllBytes(datei));
					// The script runs in a separate process, so the test polls up to 50 times
					// every 100 ms, about five seconds.
					for (int i = 0; i < 50 && !File.Exists(geöffnet); i++)
						Thread.Sleep(100);
					Assert.Equal(datei, File.ReadAllText(geöffnet).Trim());
				}
				Environment.SetEnvironmentVariable("PATH", pfad);
				Assert.Empty(m_Meldungen);

				// Messages of both cases, as the hint lines show them; Softcool with its cooling case.
				BerechneFall1(fenster, "wpsc", null);
				// Sets the flows of case 2 from case 1, after which case 2 must calculate
				// successfully.
				Feld<Button>(fenster, "buttonMengeNachFall2").PerformClick();
				Warten();
				Assert.True(ProduktControl(fenster).IstFall2Erfolgreich, Feld<TextBox>(fenster, "txtHinweisFall2").Text);
				var hinweise = Feld<Button>(fenster, "buttonHinweiseAnzeigen");
				Assert.True(hinweise.Visible);
				ImDialog<frmMeldungen>(() => hinweise.PerformClick(), meldungen =>
				{
					Assert.Equal(Feld<TextBox>(fenster, "txtHinweisFall1").Text, Feld<TextBox>(meldungen, "txtFall1").Text);
					Assert.Equal(Feld<TextBox>(fenster, "txtHinweisFall2").Text, Feld<TextBox>(meldungen, "txtFall2").Text);
					Assert.NotNull(Feld<PictureBox>(meldungen, "pictureBoxFall1").Image);
				});

				// The info link of the ErP line: the reference configuration the ErP value is calculated for.
				var erpInfos = Feld<Label>(fenster, "lblInfosLink");
				Assert.True(erpInfos.Visible);
				ImDialog<frmErpBezugskonfiguration>(() => Klicke(erpInfos), erp =>
				{
					Assert.Equal(TextService.Get("frmErpBezugskonfiguration.Text"), erp.Text);
					Assert.Contains("1253/2014", Feld<RichTextBox>(erp, "richTextBox").Text);
				});

				// Extended results of the cooling case, for in-house users.
				AllgemeineParameter.Benutzer = AllgemeineParameter.User.Evbeto;
				// Benutzer is static; the finally block returns it to the standard user for the
				// tests that follow.
				try
				{
					// Changing a case 2 flow recalculates, and the extended results button is then
					// visible for the in-house user.
					Eingeben(Feld<NumberInputTextBox>(Feld<EintrittControl>(fenster, "eintrittControlFall2"), "txtMengeAussenluft"), 2100);
					var weitere = Feld<Button>(fenster, "buttonWeitereErgebnisse");
					Assert.True(weitere.Visible);
					ImDialog<frmErweiterteErgebnisse>(() => weitere.PerformClick(), ergebnisse =>
					{
						var zeilen = Feld<ListView>(ergebnisse, "listViewErgebnisse").Items.Cast<ListViewItem>().Select(z => z.Text + "=" + z.SubItems[1].Text).ToList();
						// The dialog's rows must list the control's extended results, name and
						// value, in the same order.
						Assert.Equal(((IErweiterteErgebnisse)ProduktControl(fenster)).ErweiterteErgebnisse.Select(z => z.Name + "=" + z.Value), zeilen);
						// One of the rows is the one named by the text
						// Plattentauscher.ErweiterteErgebnisse.Taupunkt.
						Assert.Contains(zeilen, z => z.StartsWith(TextService.Get("Plattentauscher.ErweiterteErgebnisse.Taupunkt") + "="));
					});
				}
				finally
				{
					AllgemeineParameter.Benutzer = AllgemeineParameter.User.Standard;
				}

				// Project data: the details dialog edits the project of the design.
				var projekt = Projekt(fenster);
				// The name typed in the panel and the reference typed in the details dialog must
				// both end up in m_ProjektDaten.
				Feld<TextBox>(projekt, "txtProjekt").Text = "Halle 3";
				ImDialog<frmProjektDaten>(() => Feld<Button>(projekt, "buttonDetails").PerformClick(), daten =>
				{
					Feld<TextBox>(daten, "txtReferenz").Text = "R-17";
					Feld<Button>(daten, "buttonÜbernehmen").PerformClick();
				});
				var projektDaten = Feld<ProjektDaten>(fenster, "m_ProjektDaten");
				Assert.Equal("Halle 3", projektDaten.Projekt);
				Assert.Equal("R-17", projektDaten.Referenz);
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void TheWaterDemandOfTheSoftcoolCoolingCaseShowsInItsRow()
		{
			Starte(new string[0], fenster =>
			{
				BerechneFall1(fenster, "wpsc", null);
				Feld<Button>(fenster, "buttonMengeNachFall2").PerformClick();
				Warten();
				// The case 2 exchanger is read from the product's private field to get the
				// expected water demand.
				double wasserbedarf = Feld<HE>(Feld<IProdukt>(fenster, "m_Produkt"), "m_Fall2Tauscher").Wasserbedarf;
				var ergebnis = Feld<ErgebnisControl>(fenster, "ergebnisControlFall2");
				// The row index of the water demand selects the matching box in both column lists.
				int nr = Feld<List<ErgebnisZeilenBeschreibung>>(ergebnis, "m_Zeilen").FindIndex(z => z.ErgebnisZeile == ErgebnisZeile.Wasserbedarf);
				var felder = new[] { Feld<List<NumberOutputTextBox>>(ergebnis, "m_AussenluftTextBoxes")[nr], Feld<List<NumberOutputTextBox>>(ergebnis, "m_AbluftTextBoxes")[nr] };
				Assert.True(wasserbedarf > 0);
				// Exactly one of the two boxes is visible, and it shows that value.
				Assert.Equal(new double?[] { wasserbedarf }, felder.Where(f => f.Visible).Select(f => f.Value));
			});
			Assert.Empty(m_Meldungen);
		}

		[Fact]
		public void GdInIpUnitsOffersNoRowsItDoesNotCompute()
		{
			Starte(new string[0], fenster =>
			{
				// IP units are switched on before the product is chosen, so the result rows are
				// built for IP.
				Feld<ToolStripButton>(fenster, "toolStripButtonIP").PerformClick();
				WähleProdukt(fenster, "wpgd", null);
				// The rows are read before switching back to SI, which rebuilds them.
				var zeilen = Feld<List<ErgebnisZeilenBeschreibung>>(Feld<ErgebnisControl>(fenster, "ergebnisControlFall1"), "m_Zeilen").Select(z => z.ErgebnisZeile).ToList();
				// Back to SI: the unit system stays the program's for the tests that follow.
				Feld<ToolStripButton>(fenster, "toolStripButtonSI").PerformClick();
				Assert.DoesNotContain(ErgebnisZeile.TotalEffektivität, zeilen);
				Assert.DoesNotContain(ErgebnisZeile.NettoZuluftVolumen, zeilen);
			});
			Assert.Empty(m_Meldungen);
		}

		/// <summary>
		/// Without an extension the program's project panel; with the stand-in extension named in GlobalSettings
		/// (stubs/BratalorExtension), an Accubloc shows its panel, details dialog and printout. The entry is set on
		/// the loaded settings: the test host's start folder, where GlobalSettings.xml is read, is not the program's.
		/// </summary>
		[Fact]
		public void AnInstalledExtensionShowsItsProjectPanelDetailsDialogAndAccublocPrintout()
		{
			DruckerVorhanden();
			double bedruckt = 0;
			// GlobalSettings outlives the program run, so finally removes the extension entry even
			// if the run throws.
			try
			{
				Starte(new string[0], fenster =>
				{
					Projekt(fenster); // the program's own panel, as long as no extension is named
					// Set after the start, on the settings already loaded; the next product choice
					// brings in the extension's panel.
					AllgemeineParameter.GlobalSettings.CustomServiceProvider = "BratalorExtension.BratalorServiceProvider, BratalorExtension";
					BerechneFall1(fenster, "wpab", null);
					// The project group now holds the extension's panel.
					var projekt = Feld<GroupBox>(fenster, "groupBoxProjekt").Controls.OfType<BratalorProjektControl>().Single();
					Assert.Equal("Unit Tag", Feld<Label>(projekt, "lblUnitTag").Text);
					ImDialog<frmBratalorProjektDaten>(() => Feld<Button>(projekt, "buttonDetails").PerformClick(),
						daten => Assert.Equal("Customer Name", Feld<Label>(daten, "lblCustomerName").Text));
					ImDialog<frmDruckvorschau>(() => Feld<ToolStripButton>(fenster, "printPreviewToolStripButton").PerformClick(),
						vorschau => bedruckt = Bedruckt(VorschauSeite(vorschau)));
					// For this product the printer comes from the extension.
					Assert.IsType<BratalorAccublocDrucker>(Feld<IProdukt>(fenster, "m_Produkt").ErzeugeTauscherDrucker());
				});
			}
			finally
			{
				AllgemeineParameter.GlobalSettings.CustomServiceProvider = null;
			}

			Assert.Empty(m_Meldungen);
			Assert.InRange(bedruckt, 0.02, 0.5);
		}

		static ProjektControl Projekt(frmMain fenster)
		{
			// Single fails if the group holds no ProjektControl, or more than one.
			return Feld<GroupBox>(fenster, "groupBoxProjekt").Controls.OfType<ProjektControl>().Single();
		}
	}
}
