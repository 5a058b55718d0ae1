/*
 * Checks that the program's resources and data tables can be loaded and give plausible values. It
 * also checks that the English texts contain every text id the built sources ask for. The table
 * checks read the sample types directly through each loader and assert signs, ranges, known values
 * and table versions. HoleTextIds collects the ids to check by walking up from the test assembly
 * to the CalvoNor.Net project. It skips the files the project file removes from compilation and
 * scans the rest with regular expressions. It then adds the ids the code assembles from form,
 * control and enum names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CalvoNor.Net;
using CalvoNor.Net.Properties;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// The shipped resources: the embedded Properties/form resources, the product tables as their loaders read
	/// them, and the texts for every id the code asks for. The loaders cache their tables in static fields
	/// without locks (the program loads them on its one UI thread), so these tests run alone.
	/// </summary>
	[Collection("WinForms")]
	public class ResourceTests
	{
		/// <summary>
		/// One counterflow type shared by the table test so that every loader there is asked about
		/// the same type.
		/// </summary>
		static readonly GegenstromTypBeschreibung Cv3122 = new GegenstromTypBeschreibung(GegenstromTypen.Baureihe.CV, 31, 22);

		public ResourceTests()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			// A default Preferences object is set only when none exists, so settings another test
			// class already loaded are kept.
			if (AllgemeineParameter.Einstellungen == null)
			{
				AllgemeineParameter.Einstellungen = new Preferences();
			}
		}

		[Fact]
		public void EveryPropertiesResourceAndFormResourceIsEmbedded()
		{
			// The generated Resources class exposes each resource as a static non-public property.
			// Apart from Culture and ResourceManager, any property that returns null names a
			// resource that failed to load.
			var fehlend = typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
				.Where(p => p.PropertyType != typeof(CultureInfo) && p.PropertyType != typeof(System.Resources.ResourceManager))
				.Where(p => p.GetValue(null) == null)
				.Select(p => p.Name).ToList();
			Assert.Empty(fehlend);

			// Each form's resources are checked through one known key per form.
			Assert.NotNull(new ComponentResourceManager(typeof(frmMain)).GetObject("newToolStripButton.Image"));
			Assert.NotNull(new ComponentResourceManager(typeof(frmGerätetypen)).GetObject("$this.Icon"));
			Assert.NotNull(new ComponentResourceManager(typeof(CalvoNor.Net.TextEditor.frmTextEditor)).GetObject("$this.Icon"));
		}

		[Fact]
		public void CounterFlowTablesGiveEfficienciesBelowOneAndPressureDropsRisingWithTheFlow()
		{
			Assert.Equal(1, GegenstromDatenpunkte.Version);
			double dp1 = GegenstromDatenpunkte.HoleDruckverlust(Cv3122, 2, 1.2, EnvironmentMode.Standard);
			double dp2 = GegenstromDatenpunkte.HoleDruckverlust(Cv3122, 4, 1.2, EnvironmentMode.Standard);
			// The message carries both values, so a failure shows which way the drop went.
			Assert.True(dp1 > 0 && dp2 > dp1, dp1 + " / " + dp2);
			Assert.True(GegenstromDatenpunkte.HoleKWert(Cv3122, 4, EnvironmentMode.Standard) > 0);

			Assert.Equal(0.6, GegenstromKonstanten.HoleRWZFeuchtFaktor(Cv3122));
			double rfz = GegenstromFeuchteKonstanten.BerechneRückfeuchtzahl(Cv3122, 590, 22, 0.3, 1.19, -5, 0.3, 1.3, EnvironmentMode.Standard);
			Assert.InRange(rfz, 0.3, 1.0);
			Assert.Equal(1.03, GegenstromKonstantenKorrekturen.Ahri.HoleTypKorrektur("CV-X-31-22").P1Faktor);

			Assert.Equal(1, GegenstromPreise.Version);
			Assert.NotNull(GegenstromPreise.HoleTypBasisPreise(Cv3122, 1));
			Assert.NotNull(GegenstromGewichte.HoleGewichtPosition(Cv3122, GegenstromGewichte.GruppenTyp.Basis));
		}

		[Fact]
		public void PlateTablesHoldTheConstantsPricesAndWeightsOfTheDefaultType()
		{
			var konstanten = PWTTechnischeKonstanten.HoleTypKonstanten(15, 6, "CA");
			Assert.True(konstanten.aP > 0 && konstanten.aK > 0);
			Assert.Contains(15, PWTTechnischeKonstanten.AlleAbstände);
			Assert.Equal(1, PWTTechnischeKonstanten.Version);

			Assert.Equal(1, PWTPreise.Version);
			Assert.NotNull(PWTPreise.HolePosition("W", "GEHÄUSE GP", "ALU", 6));
			Assert.NotNull(PWTGewichte.HolePosition("1515", "GEWICHT BLOCK", "ALU", 6));
			Assert.True(Druckverlusterhöhungen.BerechneDruckverlusterhöhungInProzent("ANCA", 15, 6, 1000, 200) > 0);
			Assert.Contains(new MaterialWärmeLeitfähigkeitKonstanten(true), m => m.IstMaterial("Kupfer") && m.WärmeLeitfähigkeit == 380);
		}

		[Fact]
		public void VapoblocAndAccublocTablesGiveRatiosBelowOne()
		{
			double rfz = VapoblocFeuchteKonstanten.BerechneRückfeuchtzahlKurvenwert(10, 6, 950, 4, false, EnvironmentMode.Standard);
			Assert.InRange(rfz, 0.3, 1.0);
			Assert.Equal(-9.5, VapoblocEinfriergrenzen.BerechneEinfriergrenze(8), 6);
			Assert.Equal(1.03, VapoblocKonstantenKorrekturen.HoleKonstantenTypKorrektur("6_2.5", EnvironmentMode.AHRI).PFaktor);

			Assert.Contains("5C20", AccublocDatenpunkte.HoleAlleTypen());
			Assert.InRange(AccublocDatenpunkte.HoleRWZ("5C20", 2.5), 0.5, 1.0);
			Assert.True(AccublocDatenpunkte.HoleDruckverlust("5C20", 1.2, 3) > AccublocDatenpunkte.HoleDruckverlust("5C20", 1.2, 2));
			Assert.NotNull(ACPreise.HolePosition("5C20", "Grundpreis", "ALU"));
			Assert.NotNull(ACGewichte.HolePosition("5C20", ACGewichte.GewichtProQm));
			Assert.InRange(Dichtigkeitsdaten.BerecheEATRInProzent("AC", null, Dichtigkeitsdaten.HoleBestenFlächenTypFürAC(560), 2.5), 1.0, 4.0);
		}

		[Fact]
		public void EnglishHoldsEveryTextIdTheCodeAsksFor()
		{
			var englisch = TextService.Instance.Languages.Single(l => l.CultureId == "en");
			// A null from GetText(id, true) counts the id as missing. Single throws if "en" is
			// missing or listed twice.
			var fehlend = HoleTextIds().Where(id => englisch.GetText(id, true) == null).ToList();
			Assert.Empty(fehlend);
		}

		/// <summary>
		/// The ids the built sources name (literals of the text groups; the "Form.Text" and "Form.Control.Text"
		/// ids WinpolyForm applies, controls hosted by frmMain using its name) and the ids the code builds from
		/// enum names.
		/// </summary>
		static IEnumerable<string> HoleTextIds()
		{
			// The CodeBase path is converted to a local path, then the loop climbs until a
			// directory contains CalvoNor.Net. If no ancestor does, GetDirectoryName returns null
			// at the root and Path.Combine throws.
			string teil = Path.GetDirectoryName(new Uri(typeof(ResourceTests).Assembly.CodeBase).LocalPath);
			while (!Directory.Exists(Path.Combine(teil, "CalvoNor.Net")))
			{
				teil = Path.GetDirectoryName(teil);
			}
			teil = Path.Combine(teil, "CalvoNor.Net");
			// The Compile Remove paths are made absolute relative to the project folder with
			// GetFullPath. That lets them compare equal to the enumerated file paths, so files
			// excluded from the build add no ids.
			var ausgelassen = new HashSet<string>(Regex.Matches(File.ReadAllText(Path.Combine(teil, "CalvoNor.Net.csproj")), "<Compile Remove=\"([^\"]+)\"")
				.Cast<Match>().Select(m => Path.GetFullPath(Path.Combine(teil, m.Groups[1].Value))));
			var dateien = Directory.GetFiles(Path.Combine(teil, "src"), "*.cs", SearchOption.AllDirectories).Where(d => !ausgelassen.Contains(Path.GetFullPath(d)));

			var ids = new HashSet<string>();
			// Matches a quoted group prefix followed by one or more dotted word segments and an
			// optional trailing space. The lookahead drops literals followed by "+". For example,
			// "Fehlermeldungen.MaxTemperaturKunststoff" + … is skipped here and its full id is
			// added further down.
			var literal = new Regex("\"((?:Plattentauscher\\w*|Allgemein|Fehlermeldungen|frm\\w+|GegenstromTauscher|GD|Accubloc|Update|Produkt|Lieferbestandteile|Menge|AHRIProdukte)(?:\\.[\\w]+)+ ?)\"(?!\\s*\\+)");
			foreach (var datei in dateien)
			{
				// "Update.exe" starts with the Update prefix but is a file name, not a text id.
				ids.UnionWith(literal.Matches(File.ReadAllText(datei)).Cast<Match>().Select(m => m.Groups[1].Value).Where(id => id != "Update.exe"));
			}

			// Maps each source file to the form whose name prefixes its control ids; the controls
			// hosted in frmMain use "frmMain".
			var formulare = new Dictionary<string, string>
			{
				{ "frmMain.cs", "frmMain" }, { "frmEinstellungen.cs", "frmEinstellungen" }, { "frmProjektDaten.designer.cs", "frmProjektDaten" },
				{ "frmBypass.cs", "frmBypass" }, { "frmBypassMitBildAuswahl.cs", "frmBypassMitBildAuswahl" }, { "frmTypSuche.cs", "frmTypSuche" },
				{ "GegenstromControl.cs", "frmMain" }, { "PlattentauscherControl.cs", "frmMain" }, { "AccublocControl.cs", "frmMain" },
				{ "GDControl.Designer.cs", "frmMain" }, { "EintrittControl.Designer.cs", "frmMain" }, { "AustrittControl.cs", "frmMain" },
				{ "ErgebnisControl.Designer.cs", "frmMain" }, { "AbmessungenControl.Designer.cs", "frmMain" }, { "NebenmasseControl.cs", "frmMain" },
				{ "ProjektControl.Designer.cs", "frmMain" }, { "frmInfo.Designer.cs", "frmInfo" }, { "frmMeldungen.Designer.cs", "frmMeldungen" },
				{ "frmErweiterteErgebnisse.Designer.cs", "frmErweiterteErgebnisse" }, { "frmDruckvorschau.Designer.cs", "frmDruckvorschau" },
			};
			// WinpolyForm also asks for the title of each window.
			ids.UnionWith(formulare.Values.Select(formular => formular + ".Text"));
			// Captures the field name and control type of each control these forms create.
			var typ = new Regex(@"this\.(\w+)\s*=\s*new\s+(?:[\w.]+\.)?(Label|Button|CheckBox|RadioButton|GroupBox|NumberLabel)\s*\(");
			foreach (var formular in formulare)
			{
				string code = File.ReadAllText(Path.Combine(teil, "src", formular.Key));
				// Only the code from InitializeComponent on is scanned, which limits matches to
				// the designer assignments. If that method is missing, IndexOf returns -1 and
				// Substring throws.
				code = code.Substring(code.IndexOf("void InitializeComponent()", StringComparison.Ordinal));
				foreach (Match m in typ.Matches(code))
				{
					string name = m.Groups[1].Value;
					// A Text assignment counts only if it holds at least one non-space character.
					// For example, Text = "" adds nothing, while Text = "Breite" adds
					// frmMain.<name>.Text. NumberLabels are added either way.
					bool hatText = Regex.IsMatch(code, @"this\." + name + @"\.Text\s*=\s*""[^""]*\S[^""]*""");
					if (hatText || m.Groups[2].Value == "NumberLabel")
					{
						ids.Add(formular.Value + "." + name + ".Text");
					}
				}
			}

			foreach (WinpolyExceptionType art in Enum.GetValues(typeof(WinpolyExceptionType)))
			{
				try
				{
					// A value that has no default message id throws NotSupportedException and is
					// skipped.
					ids.Add(WinpolyException.GetDefaultMessageId(art));
				}
				catch (NotSupportedException)
				{
				}
			}
			// These ids are built at run time from enum names, so the literal scan cannot find
			// them.
			ids.Add("Allgemein.Ausdruck." + Fall.Fall1);
			ids.Add("Allgemein.Ausdruck." + Fall.Fall2);
			foreach (PlattentauscherTypen.LochbildTyp lochbild in Enum.GetValues(typeof(PlattentauscherTypen.LochbildTyp)))
			{
				ids.Add("Plattentauscher.LochbildTyp." + lochbild);
			}
			// The enum name is appended to the prefix, which gives
			// "Fehlermeldungen.MaxTemperaturKunststoffPP".
			ids.Add("Fehlermeldungen.MaxTemperaturKunststoff" + PlattentauscherTypen.Blockmaterial.PP);
			foreach (var dichtstoff in new[] { "PUDichtstoff", "SilikonhaltigerDichtstoff", "KeramischerDichtstoff", "LösungsmittelhaltigerDichtstoff" })
			{
				// For example, this yields "Plattentauscher.Dichtstoff.PUDichtstoffKurz".
				ids.Add("Plattentauscher.Dichtstoff." + dichtstoff + "Kurz");
			}
			return ids;
		}
	}
}
