using System.Diagnostics;

namespace CalvoNor.Net
{
	/// <summary>
	/// Stand-in for the Windows Safer/token API wrapper (advapi32 SaferCreateLevel, a restricted
	/// desktop-user token and CreateProcessAsUser), which is Windows-only and not in the repository.
	/// The admin check uses the program's own WindowsPrincipal check; the "normal user" restart
	/// starts the program as the current user.
	/// </summary>
	internal static class WinSafer
	{
		public static bool IsAdminUser()
		{
			return AppUpdaterUtilities.IsAdministrator();
		}

		public static bool CreateProcessForDesktopUser(string path)
		{
			Process.Start(path);
			return true;
		}
	}
}
