/*
 * Lets the user pick a .DAT update file, copies it into the database directory and reloads the
 * matching table. Before the dialog opens, a custom database path is checked for existence and for
 * writability using a probe file. For the standard path, the directory is instead created after a
 * file is chosen. The file name's ending picks the handling: AN, CA, VB, AC and RP go in that
 * order through LadePreisDateiWennMöglich, and a GT ending replaces the customer-type table.
 * Copies use File.Copy, or Utilities.CopyFilePrivileged when the server default path is in use,
 * and each outcome is reported in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace CalvoNor.Net
{
    internal static class DatenbankUpdate
    {
        public static void Update(Form parent)
        {
            string zielDatenbankPfad = AllgemeineParameter.DatenbankPfad;
            // True only in server mode while the configured path equals the standard one; this
            // skips the checks below and routes every copy through the privileged helper.
            bool istServerStandardPfad = Utilities.IstServerBetrieb
                && AllgemeineParameter.DatenbankPfad == AllgemeineParameter.StandardDatenbankPfad;

            // The existence and write checks run only for a non-standard path that is not the
            // server default.
            if(!AllgemeineParameter.IstDatenbankPfadStandard && !istServerStandardPfad)
            {
                bool istDatenbankPfadFehlerhaft = false;
                try
                {
                    // A missing directory and an exception while checking are both treated as an
                    // invalid path.
                    if(!Directory.Exists(zielDatenbankPfad))
                        istDatenbankPfadFehlerhaft = true;
                }
                catch(Exception)
                {
                    istDatenbankPfadFehlerhaft = true;
                }
                if(istDatenbankPfadFehlerhaft)
                {
                    MessageBox.Show(
                        string.Format(TextService.Get("Update.DatenbankPfadUngültig"), zielDatenbankPfad),
                        TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // check if we can indeed create a file in the given directory, as
                // some thrid-party backup software creates the directory on offline backup,
                // but does not make it writable for a user
                bool istDatenbankPfadSchreibbar = true;
                // A random file name keeps the probe from touching existing files; if the name
                // were taken, CreateNew would throw and the path would count as not writable.
                string prüfDatei = Path.Combine(zielDatenbankPfad, Path.GetRandomFileName());
                try
                {
                    using(FileStream stream = new FileStream(prüfDatei, FileMode.CreateNew,
                        FileAccess.Write))
                        stream.WriteByte(0xff);
                    // The probe must still exist after being written; if it is gone, the directory
                    // is reported as not writable rather than deleted from.
                    if(File.Exists(prüfDatei))
                        File.Delete(prüfDatei);
                    else
                        istDatenbankPfadSchreibbar = false;
                }
                catch(Exception)
                {
                    istDatenbankPfadSchreibbar = false;
                }
                if(!istDatenbankPfadSchreibbar)
                {
                    MessageBox.Show(
                        string.Format(TextService.Get("Update.DatenbankPfadNichtBeschreibbar"), zielDatenbankPfad),
                        TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = TextService.Get("Update.Update");
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Only files ending in .DAT are offered, matching the suffix checks further down.
            dialog.Filter = TextService.Get("Update.UpdateDateien") + " (*.DAT)|*.DAT";

            if(dialog.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK)
            {
                // it is possible that the directory doesn't exist, as 3rd-party backup software
                // can create the directory, but it doesn't set can write permissions
                if(AllgemeineParameter.IstDatenbankPfadStandard)
                {
                    // If creating the standard directory fails, the not-writable message is shown
                    // with the path captured at the start, and nothing is copied.
                    try
                    {
                        if(!Directory.Exists(AllgemeineParameter.DatenbankPfad))
                            Directory.CreateDirectory(AllgemeineParameter.DatenbankPfad);
                    }
                    catch(Exception)
                    {
                        MessageBox.Show(
                            string.Format(TextService.Get("Update.DatenbankPfadNichtBeschreibbar"), zielDatenbankPfad),
                            TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                string quellDatei = Path.GetFileName(dialog.FileName);
                string vollerQuellDateinamen = dialog.FileName;

                bool bExitFunc = false;

                //if the filename equals a file in the destinationfolder its a problem
                if(string.Compare(
                        Path.Combine(zielDatenbankPfad, quellDatei),
                        vollerQuellDateinamen, true, CultureInfo.InvariantCulture) == 0)
                {
                    MessageBox.Show(TextService.Get("Update.QuellDateiImDatenbankPfad"),
                        TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Each call returns true only after a successful load. The suffixes are distinct
                // and equally long, so a name can match at most one of them, and a false return
                // after a failure just falls through to checks that cannot match.
                if(LadePreisDateiWennMöglich(vollerQuellDateinamen, "AN", zielDatenbankPfad, istServerStandardPfad))
                    return;

                if(LadePreisDateiWennMöglich(vollerQuellDateinamen, "CA", zielDatenbankPfad, istServerStandardPfad))
                    return;

                if(LadePreisDateiWennMöglich(vollerQuellDateinamen, "VB", zielDatenbankPfad, istServerStandardPfad))
                    return;

                if(LadePreisDateiWennMöglich(vollerQuellDateinamen, "AC", zielDatenbankPfad, istServerStandardPfad))
                    return;

                if(LadePreisDateiWennMöglich(vollerQuellDateinamen, "RP", zielDatenbankPfad, istServerStandardPfad))
                    return;

                // Customer-type files are handled here rather than by LadePreisDateiWennMöglich,
                // because their result is deserialized into a table instead of loaded as price
                // factors.
                if(quellDatei.EndsWith("GT.DAT", StringComparison.CurrentCultureIgnoreCase))
                {
                    try
                    {
                        AllgemeineParameter.KundentypenFilename = Path.Combine(zielDatenbankPfad, quellDatei);
                        // The availability flag is cleared before copying, so it stays false if
                        // the copy or the deserialization fails.
                        AllgemeineParameter.KundentypenVorhanden = false;
                        if(!istServerStandardPfad)
                            File.Copy(vollerQuellDateinamen, AllgemeineParameter.KundentypenFilename, true);
                        else
                            Utilities.CopyFilePrivileged(vollerQuellDateinamen, AllgemeineParameter.KundentypenFilename);
                    }
                    catch(Exception)
                    {
                        ShowUpdateFailedMessage();
                        bExitFunc = true;
                    }

                    if(!bExitFunc)
                    {
                        try
                        {
                            // The table is read from the copied file in the database directory,
                            // not from the chosen source.
                            AllgemeineParameter.Kundentypen = KundentypenDataTable.Deserialize(AllgemeineParameter.KundentypenFilename);
                            AllgemeineParameter.KundentypenVorhanden = true;
                        }
                        catch(Exception)
                        {
                            ShowUpdateFailedMessage();
                            bExitFunc = true;
                        }
                    }

                    // The success message appears only when both the copy and the deserialization
                    // succeeded.
                    if(!bExitFunc)
                        ShowUpdateSucceededMessage();
                }
            }
        }
        /// <summary>
        /// Returns true only when the file name ends in the given type plus ".DAT", the copy
        /// succeeded and the loader returned a non-empty name. It returns false for no match, a
        /// failed copy, a load exception or an empty load result, and shows a message in every
        /// matched case.
        /// </summary>
        private static bool LadePreisDateiWennMöglich(string quellDatei, string preisFaktorenTyp,
            string datenbankPfad, bool istServerBetriebStandardPfad)
        {
            bool bExitFunc = false;
            bool bDateiUpdatedErfolgreich = false;

            if(quellDatei.EndsWith(preisFaktorenTyp + ".DAT", StringComparison.CurrentCultureIgnoreCase))
            {
                // The destination keeps the source file's name, so the loader can find it by type
                // in the database directory.
                string destFile = Path.Combine(datenbankPfad, Path.GetFileName(quellDatei));

                try
                {
                    if(!istServerBetriebStandardPfad)
                        File.Copy(quellDatei, destFile, true);
                    else
                        Utilities.CopyFilePrivileged(quellDatei, destFile);
                }
                catch(Exception)
                {
                    ShowUpdateFailedMessage();
                    bExitFunc = true;
                }

                if(!bExitFunc)
                {
                    //try to load the table..
                    try
                    {
                        // The loader is given the database directory and the type; a null or empty
                        // result is reported with the message that a more current price file is
                        // already present.
                        string geladeneDatei = AllgemeineParameter.LadePreisfaktorenTabelle(null, datenbankPfad, preisFaktorenTyp);

                        if(!string.IsNullOrEmpty(geladeneDatei))
                            bDateiUpdatedErfolgreich = true;
                        else
                        {
                            MessageBox.Show(TextService.Get("Update.AktuellerePreisdateiVorhanden"),
                                TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Returning here skips the success message below, since the load did
                            // not take the new file.
                            return false;
                        }
                    }
                    catch(Exception)
                    {
                        ShowUpdateFailedMessage();
                        bExitFunc = true;
                    }
                }

                // Reached only if both the copy and the load succeeded, so the success message
                // follows a true result.
                if(!bExitFunc)
                    ShowUpdateSucceededMessage();
            }

            return bDateiUpdatedErfolgreich;
        }

        private static void ShowUpdateSucceededMessage()
        {
            MessageBox.Show(TextService.Get("Update.UpdateErfolgreich"), TextService.Get("Update.Update"));
        }

        private static void ShowUpdateFailedMessage()
        {
            // Shared error message for any copy or load exception, shown with an error icon.
            MessageBox.Show(TextService.Get("Update.UpdateGescheitert"),
                TextService.Get("Update.Update"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
