using System;
using System.IO;
using System.Reflection;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zugang zu einer Kunden-Erweiterung (ICustomServiceProvider, z.B. eigene Projektmaske, Texte,
	/// Bilder, Druckdienst). In diesem Build ist keine Erweiterung installiert: es gelten die
	/// Standardtypen des Programms, Texte und Ressourcen der Erweiterung gibt es nicht (null).
	/// </summary>
	internal sealed class UiCustomization
	{
		private static readonly UiCustomization m_Instance = new UiCustomization();

		public static UiCustomization Instance
		{
			get { return m_Instance; }
		}

		private UiCustomization()
		{
		}

		/// <summary>Voll qualifizierter .NET-Typ der Maske (für Type.GetType).</summary>
		public string GetPanelDotNetType(CustomPanelType panelType, string produktId)
		{
			return typeof(ProjektControl).FullName;
		}

		public string GetText(string languageId, string textId)
		{
			return null;
		}

		public Stream GetResource(string resourceId)
		{
			return null;
		}

		public string GetExtensionNameOrNull()
		{
			return null;
		}

		/// <summary>Erzeugt den Dienst des Standardtyps mit den Argumenten seines Konstruktors.</summary>
		public object CreateService(Type defaultType, params object[] args)
		{
			return Activator.CreateInstance(defaultType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}
	}
}
