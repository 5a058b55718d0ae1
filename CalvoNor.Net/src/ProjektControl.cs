/*
 * Shows the customer, project and description of a ProjektDaten object in three text boxes, and
 * copies every edit straight back into that object. Reset supplies the data object, the product
 * and the unit manager, and fills the boxes while their handlers are detached. From then on, each
 * TextChanged handler writes its box into the matching field, so Reset must run before any box is
 * edited. The Details button opens frmProjektDaten on the same object, passing the product's
 * delivery time and customer-specific notes, and raises ProjectDataChanged when the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace CalvoNor.Net
{
    /// <summary>
    /// Zeigt Kunde, Projekt, Beschreibung an
    /// </summary>
    internal partial class ProjektControl : UserControl, IProjectPanel
    {
        private ProjektDaten m_ProjektDaten;
        private LocalUnitSystemManager m_LocalUnitSystemManager;
        private IProdukt m_Produkt;


        public ProjektControl()
        {
            InitializeComponent();
            // The designer colour is replaced at runtime by the one from
            // UIUtilities.HoleEvbetoOrangeHell.
            txtProjekt.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            txtKunde.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            txtBeschreibung.BackColor = UIUtilities.HoleEvbetoOrangeHell();
            
            this.txtProjekt.TextChanged += new EventHandler(txtProjekt_TextChanged);
            this.txtKunde.TextChanged += new EventHandler(txtKunde_TextChanged);
            this.txtBeschreibung.TextChanged += new EventHandler(txtBeschreibung_TextChanged);
        }

        public string Kunde
        {
            get { return this.txtKunde.Text; }
            // Setting the text fires txtKunde_TextChanged, so the value also lands in
            // m_ProjektDaten.Kunde.
            set { this.txtKunde.Text = value; }
        }

        public void Reset(ProjektDaten projektDaten, IProdukt produkt, LocalUnitSystemManager unitSystemManager)
        {
            m_ProjektDaten = projektDaten;
            m_Produkt = produkt;
            m_LocalUnitSystemManager = unitSystemManager;

            // The handlers are detached while loading so the assignments below do not write back
            // into the data object. Otherwise a null field, for example, would be stored back as
            // the empty string the TextBox returns.
            this.txtProjekt.TextChanged -= new EventHandler(txtProjekt_TextChanged);
            this.txtKunde.TextChanged -= new EventHandler(txtKunde_TextChanged);
            this.txtBeschreibung.TextChanged -= new EventHandler(txtBeschreibung_TextChanged);
            this.txtKunde.Text = m_ProjektDaten.Kunde;
            this.txtProjekt.Text = m_ProjektDaten.Projekt;
            this.txtBeschreibung.Text = m_ProjektDaten.Beschreibung;
            this.txtProjekt.TextChanged += new EventHandler(txtProjekt_TextChanged);
            this.txtKunde.TextChanged += new EventHandler(txtKunde_TextChanged);
            this.txtBeschreibung.TextChanged += new EventHandler(txtBeschreibung_TextChanged);
        }

        private void buttonDetails_Click(object sender, EventArgs e)
        {
            string lieferzeitText = null;
            // Without a product, both the delivery time and the notes stay null, and the dialog
            // receives nulls.
            if (m_Produkt != null)
            {
                LieferzeitInWochen lieferzeit = m_Produkt.HoleDatenObjekt(false).StandardLieferzeitInWochen;
                if (lieferzeit != null)
                    lieferzeitText = UIUtilities.HoleStandardLieferzeit(lieferzeit);
            }
            string hinweisText = null, verknüpfteKlemme = null;
            if (m_Produkt != null)
                Utilities.HoleKundenspezifischeBedingungen(m_Produkt, out hinweisText, out verknüpfteKlemme);
            frmProjektDaten pf = new frmProjektDaten(m_ProjektDaten, m_LocalUnitSystemManager, lieferzeitText, hinweisText, verknüpfteKlemme);
            pf.ShowDialog(this);

            // Raised whenever the dialog closes, without checking its result or whether anything
            // changed.
            if (ProjectDataChanged != null)
                ProjectDataChanged(this, EventArgs.Empty);
        }

        public event EventHandler ProjectDataChanged;

        #region Von der Textbox kommen die Texte nachträglich - müssen also auf die Checkobjekte durchgereicht werden
        void txtBeschreibung_TextChanged(object sender, System.EventArgs e)
        {
            m_ProjektDaten.Beschreibung = txtBeschreibung.Text;
        }

        void txtKunde_TextChanged(object sender, System.EventArgs e)
        {
            m_ProjektDaten.Kunde = txtKunde.Text;
        }

        void txtProjekt_TextChanged(object sender, System.EventArgs e)
        {
            m_ProjektDaten.Projekt = txtProjekt.Text;
        }
        #endregion

    }
}
