/*
 * Checks two behaviours of the program's forms under Windows Forms. First, a NumberInputTextBox on
 * a form whose unit system manager is set to IP must keep its limits and clamp its value. Second,
 * form texts must follow TextService's language. The number-box tests set the invariant culture
 * and create default Preferences when none exist, then compare the shown text with fixed strings
 * such as "68.0". HoleMeldung lets a test trigger a modal message box and read its text without a
 * user, because a UI-thread timer finds and closes the box.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalvoNor.Net;
using Xunit;

namespace Winpoly.Net.Tests
{
	/// <summary>
	/// Windows Forms tests (run under xvfb-run); they share one collection so that no two run at once.
	/// </summary>
	[CollectionDefinition("WinForms", DisableParallelization = true)]
	public class WinFormsCollection
	{
	}

	[Collection("WinForms")]
	public class ShellTests
	{
		/// <summary>A window of the program as the number boxes need it.</summary>
		class EingabeForm : WinpolyForm, IUnitSystemMangerSupport
		{
			/// <summary>
			/// Set before the form is shown; both number-box tests give it an IP manager.
			/// </summary>
			public UnitSystemManager UnitSystemManager { get; set; }
		}

		/// <summary>
		/// Runs <paramref name="aktion"/>, closes the message box it opens and returns its text
		/// (Mono's message box form keeps it in msgbox_text).
		/// </summary>
		static string HoleMeldung(System.Action aktion)
		{
			// Stays null when no message box opens while aktion runs.
			string meldung = null;
			// A Forms timer ticks on the UI thread, so it still fires inside the modal message
			// box's own loop while aktion is blocked; it checks every 100 ms.
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.GetType().Name == "MessageBoxForm")
					{
						// Stopped before the box is closed, so a later tick cannot look again.
						timer.Stop();
						// GetField returns null if the field does not exist, and GetValue then
						// throws NullReferenceException inside the tick.
						meldung = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
						// Closing the box ends its modal loop, so aktion can return.
						form.Close();
						return;
					}
				}
			};
			timer.Start();
			aktion();
			timer.Dispose();
			return meldung;
		}

		[Fact]
		public void NumberInputTextBoxRejectsAValuePastItsLimitsWithItsMessage()
		{
			// The invariant culture makes the box print "68.0" with a point, whatever the
			// machine's culture.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			if (AllgemeineParameter.Einstellungen == null)
			{
				AllgemeineParameter.Einstellungen = new Preferences();
			}
			// Value is kept in °C while the IP system shows °F: 20 °C appears as 68.0.
			var manager = new GlobalUnitSystemManager("IP");
			manager.UnitSystem = manager["IP"];

			using (var form = new EingabeForm { UnitSystemManager = manager, Name = "frmTest" })
			{
				var box = new NumberInputTextBox { Name = "txtTemperatur", PhysicalQuantityType = PhysicalQuantityType.Temperature };
				var andereBox = new TextBox { Name = "txtAndere", Top = 40 };
				form.Controls.Add(box);
				form.Controls.Add(andereBox);
				form.Show();
				// The limits -20 and 50 °C appear in the expected message as -4.0 and 122.0 °F.
				box.SetMinMaxValue(-20, 50);
				box.Value = 20;
				Assert.Equal("68.0", box.Text);

				box.Focus();
				Application.DoEvents();
				box.Text = "140"; // °F, i.e. 60 °C, above the maximum of 50 °C
				// Moving the focus to the other box makes the number box check its text, and the
				// message box opens during that check.
				string meldung = HoleMeldung(() => { andereBox.Focus(); Application.DoEvents(); });
				Application.DoEvents();

				string erwartet = TextService.Get("Fehlermeldungen.ZuGross") + "\n"
					+ TextService.Get("Allgemein.Eingabefehler.Minimum") + " -4.0\n"
					+ TextService.Get("Allgemein.Eingabefehler.Maximum") + " 122.0";
				Assert.Equal(erwartet, meldung);
				// The rejected input leaves the earlier 20 °C in place, both as value and as text.
				Assert.Equal(20, box.ValueOrNull);
				Assert.Equal("68.0", box.Text);
			}
		}

		[Fact]
		public void NumberInputTextBoxShowsTheValueItIsClampedToWhenItsLimitsChange()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			if (AllgemeineParameter.Einstellungen == null)
			{
				AllgemeineParameter.Einstellungen = new Preferences();
			}
			var manager = new GlobalUnitSystemManager("IP");
			manager.UnitSystem = manager["IP"];

			using (var form = new EingabeForm { UnitSystemManager = manager, Name = "frmTest" })
			{
				var box = new NumberInputTextBox { Name = "txtTemperatur", PhysicalQuantityType = PhysicalQuantityType.Temperature };
				form.Controls.Add(box);
				form.Show();
				box.Value = 20;

				// A maximum of 10 °C pulls the value 20 down to 10, shown as 50.0 °F.
				box.MaxValue = 10;
				Assert.Equal(10, box.ValueOrNull);
				Assert.Equal("50.0", box.Text);

				// The maximum goes back to 50 before the minimum rises to 15, so the limits never
				// cross; the value 10 is then raised to 15 °C, shown as 59.0 °F.
				box.MaxValue = 50;
				box.MinValue = 15;
				Assert.Equal(15, box.ValueOrNull);
				Assert.Equal("59.0", box.Text);
			}
		}

		class TexteForm : WinpolyForm
		{
			public override List<string> GetExcludedControls()
			{
				// Controls named here keep their designer text when the language changes.
				return new List<string> { "buttonSchließen" };
			}
		}

		[Fact]
		public void FormTextsFollowTheLanguageAndKeepTheDesignerTextWhereNoIdExists()
		{
			// Kept so the finally block can restore the language that other tests expect.
			TextLanguage vorher = TextService.Instance.CurrentLanguage;
			TextLanguage deutsch = TextService.Instance.Languages.First(a => a.CultureId == "de");
			TextLanguage englisch = TextService.Instance.Languages.First(a => a.CultureId == "en");
			TextService.Instance.ChangeLanguage(englisch);
			try
			{
				using (var form = new TexteForm { Name = "frmDruckvorschau" })
				{
					var panel = new Panel();
					// One button sits inside a panel, so its text is only found by walking child
					// controls; the other two have no text ID or are excluded.
					var drucken = new Button { Name = "buttonDrucken", Text = "Designer" };
					var ohneId = new Button { Name = "buttonOhneId", Text = "Designer" };
					var ausgeschlossen = new Button { Name = "buttonSchließen", Text = "Designer" };
					panel.Controls.Add(drucken);
					form.Controls.Add(panel);
					form.Controls.Add(ohneId);
					form.Controls.Add(ausgeschlossen);
					form.Show();

					string englischerText = drucken.Text;
					Assert.Equal(TextService.Get("frmDruckvorschau.buttonDrucken.Text"), englischerText);
					Assert.Equal(TextService.Get("frmDruckvorschau.Text"), form.Text);

					TextService.Instance.ChangeLanguage(deutsch);

					Assert.Equal(TextService.Get("frmDruckvorschau.buttonDrucken.Text"), drucken.Text);
					// Proves the switch changed the text, not merely that both lookups return the
					// same string.
					Assert.NotEqual(englischerText, drucken.Text);
					Assert.Equal("Designer", ohneId.Text);
					Assert.Equal("Designer", ausgeschlossen.Text);
				}
			}
			finally
			{
				TextService.Instance.ChangeLanguage(vorher);
			}
		}
	}
}
