namespace CalvoNor.Net
{
    using System.Windows.Forms;

    internal static class WebUtilities
    {
        /// <summary>
        /// Picks one of four URLs: internal or public by user type, each with an AHRI variant
        /// chosen by the startup environment mode. Every URL ends with a slash.
        /// </summary>
        public static string HoleRelvanteProgrammUpdateUrl()
        {
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                return HoleÖffentlichenProgrammUpdateUrl();
            }
            else
            {
                return HoleInternerProgrammUpdateUrl();
            }
        }

        private static string HoleÖffentlichenProgrammUpdateUrl()
        {
            if (Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI)
            {
                return "https://download.example/programmupdate_ahri/";
            }
            else
            {
                return "https://download.example/programmupdate/";
            }
        }

        private static string HoleInternerProgrammUpdateUrl()
        {
            if (Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI)
            {
                return "https://download.example/internerprogrammupdate_ahri/";
            }
            else
            {
                return "https://download.example/internerprogrammupdate/";
            }
        }
    }
}
