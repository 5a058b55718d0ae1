using System;
using System.IO;
using System.Reflection;

namespace CalvoNor.Net
{
	/// <summary>
	/// Zugang zu einer Kunden-Erweiterung (ICustomServiceProvider, z.B. eigene Projektmaske, Texte,
	/// Bilder, Druckdienst). Installiert ist sie, wenn GlobalSettings.xml neben der exe ihre Klasse nennt
	/// (CustomServiceProvider: "Namespace.Klasse, Assembly", die Assembly neben der exe). Ohne Erweiterung
	/// gelten die Standardtypen des Programms, Texte und Ressourcen der Erweiterung gibt es nicht (null).
	/// </summary>
	internal sealed class UiCustomization
	{
		private static readonly UiCustomization m_Instance = new UiCustomization();

		private string m_ProviderTypName;

		private ICustomServiceProvider m_Provider;

		public static UiCustomization Instance
		{
			get { return m_Instance; }
		}

		private UiCustomization()
		{
		}

		/// <summary>Die Erweiterung aus GlobalSettings oder null; neu erzeugt, wenn der Eintrag wechselt.</summary>
		private ICustomServiceProvider Provider
		{
			get
			{
				string typName = AllgemeineParameter.GlobalSettings?.CustomServiceProvider;
				if (typName != m_ProviderTypName)
				{
					m_Provider = String.IsNullOrEmpty(typName) ? null : (ICustomServiceProvider)Activator.CreateInstance(Type.GetType(typName, true));
					m_ProviderTypName = typName;
				}
				return m_Provider;
			}
		}

		/// <summary>Voll qualifizierter .NET-Typ der Maske (für Type.GetType).</summary>
		public string GetPanelDotNetType(CustomPanelType panelType, string produktId)
		{
			return Provider?.GetCustomPanelType(panelType, produktId) ?? typeof(ProjektControl).FullName;
		}

		public string GetText(string languageId, string textId)
		{
			return Provider?.GetText(languageId, textId);
		}

		public Stream GetResource(string resourceId)
		{
			return Provider?.GetResource(resourceId);
		}

		public string GetExtensionNameOrNull()
		{
			return Provider?.ExtensionName;
		}

		/// <summary>
		/// Erzeugt den Dienst des Typs, den die Erweiterung für den Standardtyp nennt (sonst den Standardtyp),
		/// mit den Argumenten des Konstruktors des Standardtyps.
		/// </summary>
		public object CreateService(Type defaultType, params object[] args)
		{
			string typName = Provider?.GetCustomServiceType(defaultType.FullName);
			return Activator.CreateInstance(typName == null ? defaultType : Type.GetType(typName, true), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
		}
	}
}
