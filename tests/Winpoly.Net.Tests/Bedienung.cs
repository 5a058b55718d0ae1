using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using CalvoNor.Net;

namespace Winpoly.Net.Tests
{
	/// <summary>What the Windows Forms tests share to drive the program's windows.</summary>
	static class Bedienung
	{
		/// <summary>A field of the object's class or of one of its base classes, public or not.</summary>
		internal static T Feld<T>(object objekt, string name)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
			Type typ = objekt.GetType();
			while (typ.GetField(name, flags) == null)
			{
				typ = typ.BaseType;
			}
			return (T)typ.GetField(name, flags).GetValue(objekt);
		}

		internal static void Warten()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		internal static void Eingeben(NumberInputTextBox box, double wert)
		{
			box.Value = wert;
			Warten();
		}

		/// <summary>
		/// Runs the program with <paramref name="argumente"/> and, in its message loop, <paramref name="aktion"/>
		/// with the first main window; then closes every main window, which ends the program. With
		/// <paramref name="fehlerImProgramm"/> that error is thrown into the loop instead. Message boxes are
		/// closed and kept in <paramref name="meldungen"/>, the critical error box as "CriticalErrorBox: text"
		/// (the main windows are closed with it).
		/// </summary>
		internal static void StarteProgramm(string[] argumente, List<string> meldungen, Action<frmMain> aktion, Exception fehlerImProgramm = null)
		{
			Exception fehler = null;
			var meldungsTimer = new System.Windows.Forms.Timer { Interval = 50 };
			meldungsTimer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (form.GetType().Name == "MessageBoxForm")
					{
						meldungen.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
						form.Close();
					}
					else if (form is CriticalErrorBox)
					{
						meldungen.Add("CriticalErrorBox: " + Feld<TextBox>(form, "txtFehler").Text);
						form.Close();
						foreach (frmMain fenster in Application.OpenForms.OfType<frmMain>().ToList())
						{
							fenster.Close();
						}
					}
				}
			};

			// A timer of its own: under Mono a timer whose Tick threw ticks no more, and one does not
			// tick again while its Tick runs. The window is driven once the program's message loop runs
			// (not in a message box of its start).
			var kontext = typeof(Program).GetField("m_ApplicationContext", BindingFlags.Static | BindingFlags.NonPublic);
			object alterKontext = kontext.GetValue(null);
			var startTimer = new System.Windows.Forms.Timer { Interval = 50 };
			startTimer.Tick += delegate
			{
				var fenster = Application.OpenForms.OfType<frmMain>().FirstOrDefault();
				if (fenster == null || !fenster.Visible || kontext.GetValue(null) == alterKontext)
				{
					return;
				}

				startTimer.Stop();
				if (fehlerImProgramm != null)
				{
					throw fehlerImProgramm;
				}

				try
				{
					Warten();
					aktion(fenster);
				}
				catch (Exception ex)
				{
					fehler = ex;
				}

				foreach (frmMain form in Application.OpenForms.OfType<frmMain>().ToList())
				{
					form.Close();
				}
			};
			meldungsTimer.Start();
			startTimer.Start();
			try
			{
				typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { argumente });
			}
			finally
			{
				meldungsTimer.Dispose();
				startTimer.Dispose();
			}

			if (fehler != null)
			{
				ExceptionDispatchInfo.Capture(fehler).Throw();
			}
		}
	}
}
