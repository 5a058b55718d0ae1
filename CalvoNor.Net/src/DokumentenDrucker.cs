using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Zuständig für das Drucken bzw. für die Druckvorschau eines Dokumentes
    /// </summary>
    sealed class DokumentenDrucker : IPrintFormClient
    {
        /// <summary>
        /// Der zu druckende Dokument
        /// </summary>
        private PrintDocument m_PrintDocument;
        /// <summary>
        /// Neuer Drucker-Dialog
        /// </summary>
        private PrintDialog m_PrintDialog;
        /// <summary>
        /// Kontext wo die Methode <see cref="DokumentenDrucker.Drucken"/> ausgeführt wird
        /// </summary>
        private IProduktContext m_Context;
        /// <summary>
        /// Gibt an ob eine alte Version angezeigt werden soll
        /// </summary>
        private bool m_AlteVersionAnzeigen;
        /// <summary>
        /// Ist <c>true</c> wenn gerade einen Druckvorgang stattfindet
        /// </summary>
        private bool m_InDrucken;
        /// <summary>
        /// Die Parameter der so aufgerufenen PrintPage-Methode
        /// </summary>
        private PrintAction m_PrintAction;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="context">Der Kontext wo die Methode <see cref="DokumentenDrucker.Drucken"/> ausgeführt wird</param>
        public DokumentenDrucker(IProduktContext context)
        {
            m_Context = context;
            InitPrinting();
        }

        private void InitPrinting()
        {
            m_PrintDocument = new PrintDocument();
            m_PrintDialog = new PrintDialog();
            m_PrintDialog.UseEXDialog = true;
            // Subscribes through the PrintDocument property, which returns m_PrintDocument, so
            // this must stay after the document is created.
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
            m_PrintDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
            // With false, drawing coordinates start at the printable area of the page, not at the
            // margins.
            m_PrintDocument.OriginAtMargins = false;
        }

        /// <summary>
        /// BeginPrint fires once per job before any PrintPage. The stored action tells the page
        /// handler whether it is drawing for a printer, a file or the preview.
        /// </summary>
        void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_PrintAction = e.PrintAction;
        }

        /// <summary>
        /// Direktes Drucken ohne vorheriger Kommunikation. (im Zusammenhang mit der Druckvorschau)
        /// </summary>
        /// <param name="previewForm"></param>
        public void DirektDrucken( Form previewForm )
        {
            // Called from the preview. Unlike Drucken, this leaves m_AlteVersionAnzeigen
            // unchanged, so printing from a preview of the saved version prints that version. The
            // dialog is owned by previewForm.
            if( m_InDrucken )
                return;
            // The flag blocks re-entry while the dialog is open, for example on a second click. It
            // is reset in finally, so an exception does not leave printing blocked.
            m_InDrucken = true;
            try
            {
                // Mono's PrintPreviewControl leaves its preview controller on the document; this one sends
                // the job to the printer again (also in Drucken).
                m_PrintDocument.PrintController = new StandardPrintController();
                if( m_PrintDialog.ShowDialog(previewForm) == DialogResult.OK )
                {
                    m_PrintDocument.PrinterSettings = m_PrintDialog.PrinterSettings;
                    m_PrintDocument.Print();
                }
            }
            catch( WinpolyException ex )
            {
                MessageBox.Show( ex.GetSpecificMessage( m_Context.UnitSystemManager ) );
            }
            catch( Exception )
            {
                m_PrintDocument.Print();
            }
            finally
            {
                m_InDrucken = false;
            }
        }

        /// <summary>
        /// Gibt den Dokument zurück.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                return m_PrintDocument;
            }
        }

        /// <summary>
        /// Druckt das aktuelle Dokument im <see cref="m_Context"/>
        /// </summary>
        public void Drucken()
        {
            // Same re-entry guard as DirektDrucken.
            if( m_InDrucken )
                return;
            m_InDrucken = true;
            try
            {
                // This path always prints the current design, never the saved one.
                m_AlteVersionAnzeigen = false;
                // Seeds the dialog with the document's settings, so the printer chosen last time
                // is preselected.
                m_PrintDialog.PrinterSettings = m_PrintDocument.PrinterSettings;
                m_PrintDocument.PrintController = new StandardPrintController();
                if( m_PrintDialog.ShowDialog() == DialogResult.OK )
                {
                    // Wird benötigt, da ansonsten wenn der User auf einem neuen Drucker umschwenkt bei p
                    // PrintDocument nur die alten PrinterSettings verwendet werden.
                    m_PrintDocument.PrinterSettings = m_PrintDialog.PrinterSettings;
                    m_PrintDocument.Print();
                }
            }
            catch( WinpolyException ex )
            {
                MessageBox.Show( ex.GetSpecificMessage( m_Context.UnitSystemManager ) );
            }
            catch( Exception )
            {
                m_PrintDocument.Print();
            }
            finally
            {
                m_InDrucken = false;
            }
        }

        /// <summary>
        /// Zeigt die Seitenansicht des aktuellen Dokumentes an.
        /// </summary>
        public void SeitenansichtAnzeigen()
        {
            m_AlteVersionAnzeigen = false;
            // Modal preview that renders through this instance. The flag set just before decides
            // which version it shows.
            frmDruckvorschau vors = new frmDruckvorschau( this );
            vors.ShowDialog();
        }

        /// <summary>
        /// Zeigt die Seitenansicht des letzten gespeicherten Dokumentes an.
        /// </summary>
        public void SeitenansichtVonAlterVersionAnzeigen()
        {
            m_AlteVersionAnzeigen = true;
            frmDruckvorschau vors = new frmDruckvorschau( this );
            vors.ShowDialog();
        }

        /// <summary>
        /// Runs once per page. HasMorePages is never set, so every job has exactly one page.
        /// </summary>
        private void PrintDocument_PrintPage( object sender, PrintPageEventArgs e )
        {
            // Without a product the page stays blank.
            if( m_Context.Produkt == null )
                return;

            if( !m_AlteVersionAnzeigen )
            {
                IProduktControl aktuellesProduktControl = m_Context.Produkt.HoleProduktControl();
                TauscherDrucker printer = m_Context.Produkt.ErzeugeTauscherDrucker();

                printer.Print(e, m_PrintAction);
            }
            else
            {
                var einbettetesDokument =
                    m_Context.Produkt.HoleDatenObjekt(false).EingebettetesDokument;
                // With no embedded document, the saved version prints as a blank page.
                if( einbettetesDokument != null )
                {
                    using( var image = TauscherDrucker.HoleBildVonString( einbettetesDokument.Dokument,
                        einbettetesDokument.DokumentenFormat ) )
                    {
                        // Draws the stored image at its own size from the page corner, clipped to
                        // the page bounds.
                        e.Graphics.DrawImageUnscaledAndClipped( image, e.PageBounds );

                        // Changed only after the image is drawn, so the date text and the margin
                        // values are taken as millimetres.
                        e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                        // The date uses the current culture's format.
                        string StrDatum = "Auslegung zuletzt gespeichert am " + einbettetesDokument.Datum.ToString();
                        using( Font f = new Font("Arial", 14, FontStyle.Bold) )
                        {
                            using( Brush b = new SolidBrush(Color.Black) )
                            {
                                var produktDrucker = m_Context.Produkt.ErzeugeTauscherDrucker();
                                e.Graphics.DrawString( StrDatum, f, b, produktDrucker.HoleOberenRand(),
                                    produktDrucker.HoleLinkenRand() );
                            }
                        }
                    }
                }
            }
        }
    }
}
