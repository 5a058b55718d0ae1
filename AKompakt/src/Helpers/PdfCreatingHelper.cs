// Plain stand-in for the PDF helper of the printout (not in the first commit; no XPS-to-PDF converter
// is to be had here). It writes the paginated report as an XPS document next to the working directory
// under the unit code and tells its name; it opens nothing.
using System.IO;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;

namespace AKompakt.Helpers
{
    internal class PdfCreatingHelper
    {
        public string fileName;

        public void CreateOpenOrSavePDF(DocumentPaginator paginator, string name, string folder)
        {
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            fileName = Path.GetFullPath(Path.Combine(folder, name + ".xps"));
            using (var document = new XpsDocument(fileName, FileAccess.Write))
            {
                XpsDocument.CreateXpsDocumentWriter(document).Write(paginator);
            }
        }
    }
}
