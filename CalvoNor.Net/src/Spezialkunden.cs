/*
 * Keeps one static customer flag and notifies subscribers through NotifyKundeGeändert when it is
 * set or cleared. It also checks whether a file name begins with a customer ID.
 */
namespace CalvoNor.Net
{
    using System;
    using System.IO;

    public static class Spezialkunden
    {
        public static bool IstTalnoLia { get; private set; }

        public static void SetzeIstTalnoLia()
        {
            // Raises the event only on the change from false to true; repeated calls are silent.
            if (!IstTalnoLia)
            {
                IstTalnoLia = true;
                if (NotifyKundeGeändert != null)
                {
                    NotifyKundeGeändert(null, EventArgs.Empty);
                }
            }
        }

        public static event EventHandler NotifyKundeGeändert;


        public static void Clear()
        {
            // Unlike SetzeIstTalnoLia, this always notifies, even if the flag was already false.
            // Sender is null because the class is static.
            IstTalnoLia = false;
            if (NotifyKundeGeändert != null)
            {
                NotifyKundeGeändert(null, EventArgs.Empty);
            }
        }

        public static bool IstDateiVonKunde(string kundenId, string fileName)
        {
            // Only the file name part is compared, so a matching folder name does not count. For
            // example, ID "ab" matches "AB_1.xml" and also "abc.xml". A null fileName stays null
            // and returns false below.
            fileName = Path.GetFileName(fileName);

            if ((string.IsNullOrEmpty(kundenId)) || (string.IsNullOrEmpty(fileName)))
            {
                return false;
            }

            if (fileName.StartsWith(kundenId, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }
    }
}
