/*
 * Builds the program update address from a base address plus a folder chosen by user kind and
 * environment mode. GlobalSettings can override the base addresses for updates and info files.
 */
namespace CalvoNor.Net
{
    using System.Windows.Forms;

    internal static class WebUtilities
    {
        public static string HoleRelvanteProgrammUpdateUrl()
        {
            // IstEvbetoBenutzer decides between the public and the internal update folder.
            if (!AllgemeineParameter.IstEvbetoBenutzer())
            {
                return HoleÖffentlichenProgrammUpdateUrl();
            }
            else
            {
                return HoleInternerProgrammUpdateUrl();
            }
        }

        /// <summary>
        /// Die Adresse aus GlobalSettings.xml (UpdateServerUrl), sonst die fest eingetragene.
        /// </summary>
        private static string HoleUpdateServerUrl()
        {
            // The null-conditional gives null when GlobalSettings is null, so the fixed address is
            // used. The base is joined without a separator and must end with "/".
            return EinstellungOderFesteUrl(AllgemeineParameter.GlobalSettings?.UpdateServerUrl, "https://download.example/");
        }

        /// <summary>
        /// Die Adresse der Infodateien aus GlobalSettings.xml (InfoServerUrl), sonst die fest eingetragene.
        /// </summary>
        public static string HoleInfoUrl(string festeUrl)
        {
            // The caller supplies the fallback address, so each kind of info file can have its own
            // default.
            return EinstellungOderFesteUrl(AllgemeineParameter.GlobalSettings?.InfoServerUrl, festeUrl);
        }

        private static string EinstellungOderFesteUrl(string einstellung, string festeUrl)
        {
            // An empty setting counts as unset, just like null.
            return string.IsNullOrEmpty(einstellung) ? festeUrl : einstellung;
        }

        private static string HoleÖffentlichenProgrammUpdateUrl()
        {
            if (Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI)
            {
                // AHRI mode gets its own folder with an _ahri suffix; every folder name ends with
                // "/", so the result does too.
                return HoleUpdateServerUrl() + "programmupdate_ahri/";
            }
            else
            {
                return HoleUpdateServerUrl() + "programmupdate/";
            }
        }

        private static string HoleInternerProgrammUpdateUrl()
        {
            if (Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI)
            {
                return HoleUpdateServerUrl() + "internerprogrammupdate_ahri/";
            }
            else
            {
                return HoleUpdateServerUrl() + "internerprogrammupdate/";
            }
        }
    }
}
