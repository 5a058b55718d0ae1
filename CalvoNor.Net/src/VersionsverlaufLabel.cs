/*
 * A link label with fixed localized text that, when clicked, opens a NewsFeed PDF chosen by
 * environment mode and UI language.
 */
namespace CalvoNor.Net
{
    using System.Windows.Forms;

    public class VersionsverlaufLabel : LinkLabel
    {
        public override string Text
        {
            get
            {
                return TextService.Get("frmProgrammUpdateVorhanden.InformationenZuSoftwareUpdates");
            }
            // Assignments are ignored, so neither the designer nor code can replace the text from
            // TextService.
            set
            {
            }
        }

        public VersionsverlaufLabel()
        {
            this.LinkClicked += this.VersionsverlaufLabel_LinkClicked;
        }

        private void VersionsverlaufLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var programmUpdateUrl = WebUtilities.HoleRelvanteProgrammUpdateUrl();
            var baseFileName = Program.GetStartupEnvironmentMode() == EnvironmentMode.AHRI ? "NewsFeed-Ahri" : "NewsFeed";
            var languageSuffix = TextService.Instance.CurrentLanguage.IstDeutsch() ? "de" : "en";
            // For example, AHRI mode in German gives "NewsFeed-Ahri-de.pdf"; any language that is
            // not German uses "en".
            var infoFileName = baseFileName + "-" + languageSuffix + ".pdf";

            PdfFileOpener.ShowInfoFile(infoFileName, programmUpdateUrl);
        }
    }
}
