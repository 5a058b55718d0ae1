/*
 * Drives the in-house tools of the main window through its controls. Each test gets its own copy
 * of the sample database in a folder named with a GUID, plus a redirected XDG_CONFIG_HOME. Two
 * private static fields of Program are replaced with new objects. Starte writes the preferences
 * and loads them, and ÖffneHauptfenster opens frmMain. Taste sends a shortcut key, while Bediene
 * runs an action as a timer answers message boxes and hands each new window to a handler in turn.
 * Dispose closes every open window, restores the variable, reloads the parameters and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net;
using CalvoNor.Net.DatenExport;
using CalvoNor.Net.KonstantenErmittlung;
using CalvoNor.Net.TextEditor;
using Xunit;

using static Winpoly.Net.Tests.Bedienung;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The in-house tools of the main window, on a copy of CalvoNor.Net/SampleDatabase: the database path
	/// is set in the preferences (Pref.dat in a temporary XDG_CONFIG_HOME), and the folder's
	/// Kundenübersicht\Kunden.DAT makes the user the in-house user.
	/// </summary>
	[Collection("WinForms")]
	public class InHouseTests : IDisposable
	{
		/// <summary>
		/// Reflection flags for the non-public instance members these helpers reach, such as
		/// ProcessCmdKey, OnKeyDown and the fields of message boxes and file dialogs.
		/// </summary>
		const BindingFlags Privat = BindingFlags.Instance | BindingFlags.NonPublic;

		/// <summary>
		/// Root of everything a test writes; Dispose deletes it recursively.
		/// </summary>
		readonly string m_Ordner;
		/// <summary>
		/// The copied database, so tests may change or delete its files freely.
		/// </summary>
		readonly string m_Datenbank;
		/// <summary>
		/// The value held before the constructor ran. It may be null, and setting null in Dispose
		/// removes the variable again.
		/// </summary>
		readonly string m_XdgVorher;

		/// <summary>
		/// xUnit creates a new instance for each test, so this setup and Dispose run once per test.
		/// </summary>
		public InHouseTests()
		{
			// Makes the number parsing and formatting in the assertions independent of the
			// machine's culture.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			// The "N" format gives 32 hex digits without hyphens, so repeated or parallel runs
			// never share a folder.
			m_Ordner = Path.Combine(Path.GetTempPath(), "InHouseTests" + Guid.NewGuid().ToString("N"));
			m_Datenbank = Path.Combine(m_Ordner, "Database");
			// SampleDatabase is looked up beside the test assembly.
			Kopiere(Path.Combine(Path.GetDirectoryName(typeof(InHouseTests).Assembly.Location), "SampleDatabase"), m_Datenbank);

			m_XdgVorher = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
			// This must happen before Starte, because Preferences.Serialize writes Pref.dat under
			// this folder.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(m_Ordner, "config"));
			// Fresh objects in these private static fields keep state left by an earlier test out
			// of this one.
			typeof(Program).GetField("m_Updater", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new AppUpdater());
			typeof(Program).GetField("m_ApplicationContext", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new Program.WinPolyApplicationContext());
		}

		/// <summary>
		/// Runs even when a test fails, so windows, environment and files never carry over to the
		/// next test.
		/// </summary>
		public void Dispose()
		{
			// ToList takes a copy first, because disposing a form removes it from
			// Application.OpenForms during the loop.
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				form.Dispose();
			}
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_XdgVorher);
			// Reloads the parameters once the original XDG_CONFIG_HOME is back.
			AllgemeineParameter.Load(false, true);
			Directory.Delete(m_Ordner, true);
		}

		/// <summary>
		/// Copies files first, then recurses into each subfolder. File.Copy does not overwrite,
		/// which is fine because the target folder is new.
		/// </summary>
		static void Kopiere(string quelle, string ziel)
		{
			Directory.CreateDirectory(ziel);
			foreach (string datei in Directory.GetFiles(quelle))
			{
				File.Copy(datei, Path.Combine(ziel, Path.GetFileName(datei)));
			}
			foreach (string ordner in Directory.GetDirectories(quelle))
			{
				Kopiere(ordner, Path.Combine(ziel, Path.GetFileName(ordner)));
			}
		}

		/// <summary>Saves the preferences with this database path and loads them as the program does at start.</summary>
		static void Starte(string datenbankPfad)
		{
			Preferences.Serialize(new Preferences { Datenbankpfad = datenbankPfad });
			// Must follow Serialize, so Load reads the file just written.
			AllgemeineParameter.Load(false, false);
		}

		static frmMain ÖffneHauptfenster()
		{
			var form = new frmMain(GegenstromProduktBeschreibung.Instance.ProduktId, ProduktKategorie.Enthalpie, EnvironmentMode.Standard);
			// DoEvents runs the messages queued by Show before the test reads or changes any
			// control.
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Depth-first search over the descendants of control, not control itself. It returns the
		/// first match in child order, or null when no descendant has that name.
		/// </summary>
		static Control Finde(Control control, string name)
		{
			foreach (Control kind in control.Controls)
			{
				Control treffer = kind.Name == name ? kind : Finde(kind, name);
				if (treffer != null)
				{
					return treffer;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the protected ProcessCmdKey with an empty Message, as if the key had been pressed.
		/// The result tells whether the form handled it, and tests use false to show that a key did
		/// nothing.
		/// </summary>
		static bool Taste(Form form, Keys taste)
		{
			var message = new Message();
			bool behandelt = (bool)typeof(Form).GetMethod("ProcessCmdKey", Privat).Invoke(form, new object[] { message, taste });
			// Lets a window opened by the key show before the caller looks for it.
			Application.DoEvents();
			return behandelt;
		}

		/// <summary>
		/// Runs <paramref name="aktion"/>; each window it opens is handed in turn to the next of
		/// <paramref name="bediener"/> (called from the message loop, so a handler may open further dialogs), and
		/// each message box is answered with OK or Yes. Returns the texts of the message boxes.
		/// </summary>
		static List<string> Bediene(Action aktion, params Action<Form>[] bediener)
		{
			var meldungen = new List<string>();
			// Windows that were open before the action count as known, so only windows opened by
			// aktion are handled.
			var bekannt = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			int nächster = 0;
			// A WinForms timer ticks on the UI thread, so it keeps firing inside the modal loop of
			// a dialog that aktion opens with ShowDialog.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					// Visible is checked first, so an invisible window is not yet added and is
					// picked up on a later tick. HashSet.Add returns false for known windows, so
					// each window is handled only once.
					if (!form.Visible || !bekannt.Add(form))
					{
						continue;
					}
					// Only message box windows have a msgbox_text field; every other new window
					// goes to the next handler.
					FieldInfo text = form.GetType().GetField("msgbox_text", Privat);
					if (text != null)
					{
						meldungen.Add((string)text.GetValue(form));
						var knöpfe = (MessageBoxButtons)form.GetType().GetField("msgbox_buttons", Privat).GetValue(form);
						// A box with Yes and No buttons, with or without Cancel, is answered Yes;
						// any other box is answered OK.
						bool mitJa = knöpfe == MessageBoxButtons.YesNo || knöpfe == MessageBoxButtons.YesNoCancel;
						form.GetType().GetMethod(mitJa ? "YesClick" : "OkClick", Privat).Invoke(form, new object[] { form, EventArgs.Empty });
					}
					else if (nächster < bediener.Length)
					{
						// BeginInvoke runs the handler later from the message loop, not inside
						// Tick. A handler can therefore open its own modal dialog while the timer
						// keeps serving the windows it opens.
						form.BeginInvoke(bediener[nächster++], form);
					}
				}
			};
			timer.Start();
			try
			{
				aktion();
			}
			finally
			{
				// Disposing in finally stops the ticks even when aktion throws.
				timer.Dispose();
			}
			// Runs handlers that are still queued before the count is checked.
			Application.DoEvents();
			// Fails when fewer windows opened than handlers were given.
			Assert.Equal(bediener.Length, nächster);
			return meldungen;
		}

		/// <summary>Enters a path in Mono's file dialog and confirms it.</summary>
		static Action<Form> WähleDatei(string pfad)
		{
			return form =>
			{
				// The window passed in is the dialog's form, and its private owner field holds the
				// FileDialog. Setting the file name box and clicking the open/save button confirms
				// the path.
				var dialog = (FileDialog)form.GetType().GetField("owner", Privat).GetValue(form);
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Privat).GetValue(dialog)).Text = pfad;
				((Button)typeof(FileDialog).GetField("openSaveButton", Privat).GetValue(dialog)).PerformClick();
			};
		}

		[Fact]
		public void CustomerComboLoadsThePriceFactorsAndTheDeviceTypesOfTheCustomer()
		{
			// Starte must come first, because the in-house check reads the loaded database path.
			Starte(m_Datenbank);
			Assert.True(AllgemeineParameter.IstEvbetoBenutzer());
			using (frmMain form = ÖffneHauptfenster())
			{
				Taste(form, Keys.F2);
				var kunden = Feld<ToolStripComboBox>(form, "toolStripComboBoxKunden");
				var gerätetypen = Feld<ToolStripComboBox>(form, "toolStripComboBoxGerätetypen");
				Control preis = Finde(form, "txtPreis");
				// The combo's first entry is skipped; the customers follow it in file order.
				Assert.Equal(new[] { "Sample customer A", "Sample customer B" }, kunden.Items.Cast<frmMain.KundenEintrag>().Skip(1).Select(a => a.KUNDE));
				Assert.Equal("---", preis.Text);

				kunden.SelectedIndex = 1;
				Application.DoEvents();
				string preisA = preis.Text;
				Assert.EndsWith(" EUR", preisA);
				// Choosing the first customer loads its factors, whose KundenID is MUSTER1.
				Assert.Equal("MUSTER1", AllgemeineParameter.KundenfaktorenRP.KundenID);
				Assert.Equal(2, gerätetypen.Items.Count);
				Assert.True(gerätetypen.Enabled);

				kunden.SelectedIndex = 2;
				Application.DoEvents();
				Assert.EndsWith(" CHF", preis.Text);
				Assert.NotEqual(preisA, preis.Text);
				// The second customer has no AN factors, and its device types stay disabled.
				Assert.Null(AllgemeineParameter.KundenfaktorenAN);
				Assert.False(gerätetypen.Enabled);

				// An unreadable device type file leaves the device types off and the file as it was.
				string datei = Path.Combine(m_Datenbank, "Gerätetypen", "MUSTER1GT.DAT");
				// A truncated XML text that cannot be parsed.
				File.WriteAllText(datei, "<DeviceTypes><DeviceType>");
				kunden.SelectedIndex = 1;
				Application.DoEvents();
				Assert.False(gerätetypen.Enabled);
				Assert.False(AllgemeineParameter.KundentypenVorhanden);
				// Loading it neither rewrote nor deleted the file.
				Assert.Equal("<DeviceTypes><DeviceType>", File.ReadAllText(datei));
				form.Close();
			}
		}

		[Fact]
		public void CustomerFileOfAnOlderVersionLoadsWithoutTheLaterProductColumns()
		{
			// Removing the VB, AC and RP columns and their _VERSION and _DATUM columns gives a
			// table shaped like an older customer file.
			var alt = new KundenübersichtDataTable();
			foreach (string produkt in new[] { "VB", "AC", "RP" })
			{
				foreach (string endung in new[] { "", "_VERSION", "_DATUM" })
				{
					alt.Columns.Remove(produkt + endung);
				}
			}
			DataRow zeile = alt.NewRow();
			zeile["KUNDE"] = "Sample customer A";
			zeile["AN"] = true;
			alt.Rows.Add(zeile);
			string datei = Path.Combine(m_Ordner, "Kunden.DAT");
			KundenübersichtDataTable.Serialize(alt, datei);

			KundenübersichtDataTable kunden = KundenübersichtDataTable.Deserialize(datei);
			Assert.Equal("Sample customer A", kunden[0].KUNDE);
			Assert.True(kunden[0].AN);
			// A column missing from the file reads back as false.
			Assert.False(kunden[0].RP);
		}

		[Fact]
		public void PriceFactorFilesAreReadWithTheTypesOfTheirFormatOnly()
		{
			// The sample factor file loads, and so does the table in its SOAP form.
			string muster = Path.Combine(m_Datenbank, "Preisfaktoren", "MUSTER1AN.Dat");
			string soap = Path.Combine(m_Ordner, "MUSTER1AN.soap");
			// The sample file is read with DeserializeConfident, and its copy written to the .soap
			// path is read back with Deserialize. The two must hold the same TTP values in the
			// same order.
			KundenfaktorenDataTable tabelle = KundenfaktorenDataTable.DeserializeConfident(muster);
			KundenfaktorenDataTable.Serialize(tabelle, soap);
			Assert.Equal(tabelle.Rows.Cast<KundenfaktorenRow>().Select(a => a.TTP), KundenfaktorenDataTable.Deserialize(soap).Rows.Cast<KundenfaktorenRow>().Select(a => a.TTP));

			// A factor file holding an object of a type its format does not use is refused.
			KFE faktoren = KFE.Deserialize(muster);
			// A StringBuilder is put into recs before the object is serialized again with
			// BinaryFormatter.
			faktoren.recs.Add(new System.Text.StringBuilder("W"));
			string datei = Path.Combine(m_Ordner, "FREMD1AN.Dat");
			using (FileStream stream = File.Create(datei))
			{
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, faktoren);
			}
			// Assert.Throws<Exception> passes only when the thrown type is exactly
			// System.Exception, not a subclass.
			Assert.Throws<Exception>(() => KFE.Deserialize(datei));
		}

		[Fact]
		public void MaterialFileOfTheDatabaseFolderIsReadWithCommentsAmongTheMaterials()
		{
			Starte(m_Datenbank);
			// CreateDirectory returns the folder even when it already exists.
			string ordner = Directory.CreateDirectory(Path.Combine(m_Datenbank, "WärmeleitfähigkeitKonstanten")).FullName;
			File.WriteAllText(Path.Combine(ordner, MaterialWärmeLeitfähigkeitKonstanten.DatenbankDateiName),
				"<WaermeleitfaehigkeitKonstanten><!-- metals --><Material nameDE=\"Kupfer\" nameEN=\"Copper\" heatConductivity=\"380\" />"
				+ "<Material nameDE=\"Messing\" nameEN=\"Brass\" heatConductivity=\"110\" /></WaermeleitfaehigkeitKonstanten>");

			var materialien = new MaterialWärmeLeitfähigkeitKonstanten(false).ToList();
			// The XML comment before the first Material must not become a material.
			Assert.Equal(new[] { "Kupfer", "Messing" }, materialien.Select(m => m.GetName("de")));
			// Ids count materials only, starting at 0, so the comment does not shift them.
			Assert.Equal(new[] { 0, 1 }, materialien.Select(m => m.Id));
			// Re-reading the constant files also re-reads the table the program uses.
			KonstantenUtilities.KonstantenDateienNeuEinlesen();
			// After KonstantenDateienNeuEinlesen, AllgemeineParameter.WärmeleitfähigkeitKonstanten
			// holds the same two materials.
			Assert.Equal(new[] { "Kupfer", "Messing" }, AllgemeineParameter.WärmeleitfähigkeitKonstanten.Select(m => m.GetName("de")));
		}

		[Fact]
		public void DeviceTypeIsAddedWithADesignSavedAndLoadedIntoTheMainWindow()
		{
			Starte(m_Datenbank);
			string auslegung = Path.Combine(m_Ordner, "Auslegung.wpcx");
			using (frmMain form = ÖffneHauptfenster())
			{
				Taste(form, Keys.F2);
				Feld<ToolStripComboBox>(form, "toolStripComboBoxKunden").SelectedIndex = 1;
				var menge = (NumberInputTextBox)Finde(form, "txtMengeAussenluft");
				// 2250 is the value shown after choosing the first customer.
				Assert.Equal(2250, menge.Value);
				// Changing it to 3000 makes the saved design distinguishable from that value
				// later.
				menge.Value = 3000;
				// The save-as click opens a file dialog, which WähleDatei fills with the design
				// path.
				Bediene(Feld<ToolStripButton>(form, "saveAsToolStripButton").PerformClick, WähleDatei(auslegung));
				Assert.True(File.Exists(auslegung));

				frmGerätetypen dialog = null;
				// In the device type dialog: a new row after the sample type, named, with the saved design attached;
				// save, then open the design in the main window.
				Bediene(Feld<ToolStripMenuItem>(form, "kundentypenToolStripMenuItem").PerformClick, fenster =>
				{
					dialog = (frmGerätetypen)fenster;
					var tabelle = Feld<DataGridView>(dialog, "dataGridViewGeräteTypen");
					tabelle.Rows[0].Selected = true;
					Feld<ToolStripButton>(dialog, "bindingNavigatorAddNewItem").PerformClick();
					// The new row is row 1, right after the one sample type in row 0.
					tabelle.CurrentCell = tabelle.Rows[1].Cells[0];
					tabelle.CurrentCell.Value = "Sample device type 2";
					tabelle.CurrentCell = tabelle.Rows[0].Cells[0];
					tabelle.Rows[1].Selected = true;
					Feld<Button>(dialog, "buttonNeu").PerformClick();
					Feld<ToolStripButton>(dialog, "toolStripButton1").PerformClick();
					Feld<Button>(dialog, "buttonAuslegungÖffnen").PerformClick();
				}, WähleDatei(auslegung));
				// dialog was captured by the handler, so its state can be checked after the window
				// has closed.
				Assert.True(dialog.WurdeGespeichert);

				var gespeichert = KundentypenDataTable.Deserialize(Path.Combine(m_Datenbank, "Gerätetypen", "MUSTER1GT.DAT"));
				Assert.Equal(new[] { "Sample device type 1", "Sample device type 2" }, gespeichert.Rows.Cast<KundentypenRow>().Select(a => a.KUNDTYP));
				Assert.Equal("MUSTER1GT", gespeichert.CustomerID);
				// Row 1 of the saved file carries a heat exchanger in its first TAUSCHERLISTE
				// entry, from the attached design.
				Assert.NotNull(gespeichert[1].TAUSCHERLISTE[0].Tauscher);

				// The device type combo lists the new type and loads its design.
				Taste(form, Keys.F2);
				// After F2 the quantity is still 2250; it only changes once the new type is
				// chosen.
				Assert.Equal(2250, menge.Value);
				var gerätetypen = Feld<ToolStripComboBox>(form, "toolStripComboBoxGerätetypen");
				// Three entries: the first entry of the combo plus the two device types.
				Assert.Equal(3, gerätetypen.Items.Count);
				gerätetypen.SelectedIndex = 2;
				Application.DoEvents();
				// Choosing index 2, the new type, loads its design with the 3000 saved earlier.
				Assert.Equal(3000, menge.Value);
				form.Close();
			}
		}

		[Fact]
		public void ADeviceTypeFileWithACommentKeepsItsTypes()
		{
			string datei = Path.Combine(m_Datenbank, "Gerätetypen", "MUSTER1GT.DAT");
			// Replace inserts the comment before every DeviceType element; the sample file has
			// one.
			File.WriteAllText(datei, File.ReadAllText(datei).Replace("<DeviceType>", "<!-- Sample --><DeviceType>"));
			Assert.Equal(new[] { "Sample device type 1" }, KundentypenDataTable.Deserialize(datei).Rows.Cast<KundentypenRow>().Select(a => a.KUNDTYP));
		}

		[Fact]
		public void DatabaseUpdateCopiesTheChosenDatFileIntoTheDatabaseFolderAndLoadsIt()
		{
			// An empty folder has no Kundenübersicht\Kunden.DAT, so the user is not the in-house
			// user.
			string kundenDatenbank = Path.Combine(m_Ordner, "Kunde");
			Directory.CreateDirectory(kundenDatenbank);
			Starte(kundenDatenbank);
			Assert.False(AllgemeineParameter.IstEvbetoBenutzer());
			using (frmMain form = ÖffneHauptfenster())
			{
				Taste(form, Keys.F2);
				Control preis = Finde(form, "txtPreis");
				Assert.Equal("---", preis.Text);
				var update = Feld<ToolStripMenuItem>(form, "updateToolStripMenuItem");
				// The expected text comes from TextService, so the check holds in any language.
				string erfolg = TextService.Get("Update.UpdateErfolgreich");

				// Bediene returns the texts of all message boxes, so exactly one success message
				// is expected.
				Assert.Equal(new[] { erfolg }, Bediene(update.PerformClick, WähleDatei(Path.Combine(m_Datenbank, "Preisfaktoren", "MUSTER2RP.Dat"))));
				Assert.True(File.Exists(Path.Combine(kundenDatenbank, "MUSTER2RP.Dat")));
				Assert.Equal("MUSTER2", AllgemeineParameter.KundenfaktorenRP.KundenID);
				Assert.EndsWith(" CHF", preis.Text);

				Assert.Equal(new[] { erfolg }, Bediene(update.PerformClick, WähleDatei(Path.Combine(m_Datenbank, "Gerätetypen", "MUSTER1GT.DAT"))));
				// KundentypenFilename points to the copy in the customer's database folder, not to
				// the chosen source.
				Assert.Equal(Path.Combine(kundenDatenbank, "MUSTER1GT.DAT"), AllgemeineParameter.KundentypenFilename);
				Assert.Equal(2, Feld<ToolStripComboBox>(form, "toolStripComboBoxGerätetypen").Items.Count);

				// A file chosen in the database folder itself is refused.
				Assert.Equal(new[] { TextService.Get("Update.QuellDateiImDatenbankPfad") },
					Bediene(update.PerformClick, WähleDatei(Path.Combine(kundenDatenbank, "MUSTER2RP.Dat"))));
				form.Close();
			}
		}

		[Fact]
		public void TextEditorEditsAndSavesTheTextsAndExchangesThemThroughTheClipboard()
		{
			Starte(m_Datenbank);
			string texte = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Texts");
			// Remembers whether Texts existed, so finally deletes the folder only when this test
			// created it.
			bool texteVorhanden = Directory.Exists(texte);
			try
			{
				using (frmMain form = ÖffneHauptfenster())
				{
					// F10 is handled and opens the text editor.
					Assert.True(Taste(form, Keys.F10));
					frmTextEditor editor = Application.OpenForms.OfType<frmTextEditor>().Single();
					string bearbeitet = Feld<TextBox>(editor, "txtEditFile").Text;
					Assert.Equal(texte, Path.GetDirectoryName(bearbeitet));
					Feld<TextBox>(editor, "txtCompareFile").Text = Path.Combine(texte, "texts-de.xml");
					Feld<Button>(editor, "buttonStartCompare").PerformClick();
					var liste = Feld<ListView>(editor, "listViewCompare");
					Assert.Equal(4, liste.Columns.Count);

					Feld<Button>(editor, "buttonCopyToClipboard").PerformClick();
					// The clipboard text is split into lines and each line into tab-separated
					// fields; the first line is the header.
					List<string[]> zeilen = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None).Select(a => a.Split('\t')).ToList();
					Assert.Equal(new[] { "ID", "Compare text", "Text" }, zeilen[0]);
					// Each row holds the ID, the German text used for comparison, and the current
					// text.
					Assert.Equal(new[] { "Allgemein.Leiste.Info", TextService.Instance.Languages.First(a => a.CultureId == "de").GetText("Allgemein.Leiste.Info", false), TextService.Get("Allgemein.Leiste.Info") },
						zeilen.Single(a => a[0] == "Allgemein.Leiste.Info"));

					// Edit one text in the list, take another from the clipboard, and save.
					ListViewItem eintrag = liste.Items.Cast<ListViewItem>().Single(a => a.SubItems[1].Text == "Allgemein.Leiste.Info");
					eintrag.Selected = true;
					var eingabe = Feld<TextBox>(editor, "txtInlineEdit");
					eingabe.Text = "Info (edited)";
					// OnKeyDown is protected, so Return is sent through reflection to commit the
					// inline edit into column 3 of the selected row.
					typeof(Control).GetMethod("OnKeyDown", Privat).Invoke(eingabe, new object[] { new KeyEventArgs(Keys.Return) });
					Assert.Equal("Info (edited)", eintrag.SubItems[3].Text);
					// One line of ID, a tab and a text is what the paste button imports.
					Clipboard.SetText("Allgemein.Leiste.Vorgaben\tDefaults (imported)");
					Feld<Button>(editor, "buttonPasteFromClipboard").PerformClick();
					Feld<Button>(editor, "buttonSaveChanges").PerformClick();

					Assert.Equal("Info (edited)", TextService.Get("Allgemein.Leiste.Info"));
					Assert.Equal("Defaults (imported)", TextService.Get("Allgemein.Leiste.Vorgaben"));
					// Reading the edited file again shows that the pasted text was written to
					// disk.
					Assert.Equal("Defaults (imported)", new TextLanguage(bearbeitet).GetText("Allgemein.Leiste.Vorgaben", false));
					// Saving leaves a backup whose name starts with the edited file's name
					// followed by "_".
					Assert.Contains(Directory.GetFiles(Path.Combine(texte, "Backup")), a => Path.GetFileName(a).StartsWith(Path.GetFileNameWithoutExtension(bearbeitet) + "_"));
					editor.Close();
					form.Close();
				}
			}
			finally
			{
				if (!texteVorhanden && Directory.Exists(texte))
				{
					Directory.Delete(texte, true);
				}
				// Runs even on failure, so TextService reads its texts from the files again after
				// this test's edits.
				TextService.Instance.Refresh();
			}
		}

		[Fact]
		public void ConstantsToolFitsTheConstantsAndWritesAndRereadsTheDataFiles()
		{
			Starte(m_Datenbank);
			string programmOrdner = Path.GetDirectoryName(Application.ExecutablePath);
			// Only XML files that are not in this set are deleted later, so files the program
			// already had stay.
			var vorher = new HashSet<string>(Directory.GetFiles(programmOrdner, "*.xml"));
			try
			{
				using (frmMain form = ÖffneHauptfenster())
				{
					// Choosing the first customer gives a price to compare before and after
					// re-reading.
					Feld<ToolStripComboBox>(form, "toolStripComboBoxKunden").SelectedIndex = 1;
					Taste(form, Keys.F2);
					Control preis = Finde(form, "txtPreis");
					string preisVorher = preis.Text;

					Assert.True(Taste(form, Keys.F11));
					frmKonstantenBerechnung werkzeug = Application.OpenForms.OfType<frmKonstantenBerechnung>().Single();
					Finde(werkzeug, "txtKantenlänge").Text = "0.5";
					Finde(werkzeug, "txtBreite").Text = "0.5";
					Finde(werkzeug, "txtTyp").Text = "20";
					// Three points with equal flows on both sides and the same heat recovery: the heat transfer
					// then grows in proportion to the velocity, so only the linear constant remains. The pressure
					// drop grows with v^1.8.
					string[,] punkte =
					{
						{ "1000", "2000", "3000" }, { "1000", "2000", "3000" }, { "1.2", "1.2", "1.2" }, { "1.2", "1.2", "1.2" },
						{ "0.6", "0.6", "0.6" }, { "800", "1600", "2400" }, { "50", (50 * Math.Pow(2, 1.8)).ToString("R", CultureInfo.InvariantCulture), "" },
					};
					// Fills txtZeile0Punkt1 to txtZeile6Punkt3 from the table: row r, point p goes
					// to row r, column p-1. The pressure row leaves point 3 empty, so only two
					// pressure values are given.
					for (int zeile = 0; zeile < 7; zeile++)
					{
						for (int punkt = 0; punkt < 3; punkt++)
						{
							Finde(werkzeug, "txtZeile" + zeile + "Punkt" + (punkt + 1)).Text = punkte[zeile, punkt];
						}
					}
					((Button)Finde(werkzeug, "buttonRückwärmzahlKonstanten")).PerformClick();
					double k2 = double.Parse(Finde(werkzeug, "txtKonstante2").Text, CultureInfo.InvariantCulture);
					Assert.True(k2 > 0);
					// Constants 1 and 3 must be zero relative to constant 2, to six decimals.
					Assert.Equal(0, double.Parse(Finde(werkzeug, "txtKonstante1").Text, CultureInfo.InvariantCulture) / k2, 6);
					Assert.Equal(0, double.Parse(Finde(werkzeug, "txtKonstante3").Text, CultureInfo.InvariantCulture) / k2, 6);

					((Button)Finde(werkzeug, "buttonDruckkonstanten")).PerformClick();
					double ep = double.Parse(Finde(werkzeug, "txtEp").Text, CultureInfo.InvariantCulture);
					double ap = double.Parse(Finde(werkzeug, "txtAp").Text, CultureInfo.InvariantCulture);
					// With 800 m³/h: 800/3600 = 0.2222 m³/s, and 0.5/(2·0.0035) = 71.43. Then
					// 0.2222/71.43/0.0035/0.5 = 1.778 m/s, exactly 16/9.
					double v1 = 800 / 3600.0 / (0.5 / (2 * 0.0035)) / 0.0035 / 0.5; // V / (n · gap · edge length)
					// Doubling the flow multiplies the drop by 2^1.8 (50 to about 174.1), so the
					// fitted exponent is 1.8.
					Assert.Equal(1.8, ep, 6);
					// The first measured drop of 50 must come back from ap·1.778^1.8·1.2·0.5.
					Assert.Equal(50, ap * Math.Pow(v1, ep) * 1.2 * 0.5, 6);

					// The data files are written beside the program; an edited file is used after re-reading.
					Assert.Empty(Bediene(((Button)Finde(werkzeug, "buttonDateienErzeugen")).PerformClick));
					string preise = Path.Combine(programmOrdner, "GegenstromPreise.xml");
					Assert.True(File.Exists(Path.Combine(programmOrdner, "PWTTechnischeKonstanten.xml")));
					string cvBasis = "Typ=\"CV\" Gruppe=\"basis\" Grundpreis=\"";
					// The written price file holds a CV base price of 1100. Raising it to 2100 and
					// re-reading must change the shown price.
					Assert.Contains(cvBasis + "1100\"", File.ReadAllText(preise));
					File.WriteAllText(preise, File.ReadAllText(preise).Replace(cvBasis + "1100\"", cvBasis + "2100\""));
					((Button)Finde(werkzeug, "buttonDateienEinlesen")).PerformClick();
					Taste(form, Keys.F2);
					Assert.NotEqual(preisVorher, preis.Text);

					// With the new files deleted and re-read, the price returns to its value from
					// before the files were written.
					foreach (string datei in Directory.GetFiles(programmOrdner, "*.xml").Where(a => !vorher.Contains(a)))
					{
						File.Delete(datei);
					}
					((Button)Finde(werkzeug, "buttonDateienEinlesen")).PerformClick();
					Taste(form, Keys.F2);
					Assert.Equal(preisVorher, preis.Text);
					werkzeug.Close();
					form.Close();
				}
			}
			finally
			{
				foreach (string datei in Directory.GetFiles(programmOrdner, "*.xml").Where(a => !vorher.Contains(a)))
				{
					File.Delete(datei);
				}
				// Runs even on failure, so the program's constants match the files left in the
				// folder.
				KonstantenUtilities.KonstantenDateienNeuEinlesen();
			}
		}

		[Fact]
		public void DataExportPutsTheTableOfEachSeriesOnTheClipboard()
		{
			Starte(m_Datenbank);
			using (frmMain form = ÖffneHauptfenster())
			{
				Assert.True(Taste(form, Keys.F12));
				frmDatenExport export = Application.OpenForms.OfType<frmDatenExport>().Single();
				// Opening the export window sets GrenzenDeaktivieren, and closing it clears it
				// again.
				Assert.True(AllgemeineParameter.GrenzenDeaktivieren);
				var typ = (ComboBox)Finde(export, "cbTyp");
				Assert.Equal(new[] { "AN", "CA", "VB", "PP", "CR", "CV", "CK" }, typ.Items.Cast<string>());
				for (int i = 0; i < typ.Items.Count; i++)
				{
					typ.SelectedIndex = i;
					// Clearing first ensures the text read below comes from this click.
					Clipboard.Clear();
					Assert.Empty(Bediene(((Button)Finde(export, "buttonInZwischenablage")).PerformClick));
					// RemoveEmptyEntries drops blank lines, so rows 0, 2 and 3 count only lines
					// that have text.
					string[][] zeilen = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split('\t')).ToArray();
					Assert.StartsWith("Winpoly.Net V", zeilen[0][0]);
					Assert.EndsWith(" Standard", zeilen[0][0]);
					// Header: the axes, then the velocities 0.5 to 9 m/s; one row per type with its dry heat recovery.
					Assert.Equal(Enumerable.Range(1, 18).Select(a => (a * 0.5).ToString(CultureInfo.InvariantCulture)), zeilen[2].Skip(1));
					Assert.StartsWith((string)typ.Items[i], zeilen[3][0]);
					double[] werte = zeilen[3].Skip(1).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();
					Assert.Equal(18, werte.Length);
					// Every value lies between 0.1 and 1, and the first is higher than the last.
					Assert.All(werte, a => Assert.InRange(a, 0.1, 1));
					Assert.True(werte.First() > werte.Last());
				}
				export.Close();
				Assert.False(AllgemeineParameter.GrenzenDeaktivieren);
				form.Close();
			}
		}

		[Fact]
		public void ModeMenuOpensANewWindowInTheOtherMode()
		{
			Starte(m_Datenbank);
			using (frmMain form = ÖffneHauptfenster())
			{
				// In the Standard-mode window the Standard item is disabled and the AHRI item is
				// enabled.
				Assert.False(Feld<ToolStripMenuItem>(form, "standardToolStripMenuItem").Enabled);
				Feld<ToolStripMenuItem>(form, "AHRIModusToolStripMenuItem").PerformClick();
				Application.DoEvents();
				// The menu opens a second frmMain instead of switching this one.
				frmMain ahri = Application.OpenForms.OfType<frmMain>().Single(a => a != form);
				Assert.Equal(EnvironmentMode.AHRI, ahri.EnvironmentMode);
				Assert.StartsWith("Winpoly.Net AHRI V", ahri.Text);
				Assert.False(Feld<ToolStripMenuItem>(ahri, "AHRIModusToolStripMenuItem").Enabled);

				Feld<ToolStripMenuItem>(ahri, "standardToolStripMenuItem").PerformClick();
				Application.DoEvents();
				// Switching back opens a third window, so all three are closed at the end.
				frmMain standard = Application.OpenForms.OfType<frmMain>().Single(a => a != form && a != ahri);
				Assert.Equal(EnvironmentMode.Standard, standard.EnvironmentMode);
				Assert.StartsWith("Winpoly.Net V", standard.Text);
				standard.Close();
				ahri.Close();
				form.Close();
			}
		}

		/// <summary>
		/// Without Kundenübersicht\Kunden.DAT in the database folder the user is a customer: no customer list, no
		/// device type editor, no mode menu, and F10 to F12 open nothing.
		/// </summary>
		[Fact]
		public void WithoutTheCustomerOverviewTheInHouseToolsStayClosed()
		{
			// Deleting this file before Starte makes the loaded parameters treat the user as not
			// in-house.
			File.Delete(Path.Combine(m_Datenbank, "Kundenübersicht", "Kunden.DAT"));
			Starte(m_Datenbank);
			Assert.False(AllgemeineParameter.IstEvbetoBenutzer());
			using (frmMain form = ÖffneHauptfenster())
			{
				Assert.False(Feld<ToolStripComboBox>(form, "toolStripComboBoxKunden").Available);
				Assert.False(Feld<ToolStripMenuItem>(form, "kundentypenToolStripMenuItem").Available);
				Assert.False(Feld<ToolStripMenuItem>(form, "AHRIModusToolStripMenuItem").Available);
				// The window count is taken before the keys, so any window they open would show as
				// a difference.
				int fenster = Application.OpenForms.Count;
				Assert.False(Taste(form, Keys.F10));
				Assert.False(Taste(form, Keys.F11));
				Assert.False(Taste(form, Keys.F12));
				Assert.Equal(fenster, Application.OpenForms.Count);
				form.Close();
			}
		}
	}
}
