/*
 * Binds the material, sheet-thickness, flange and type-key inputs to two GD objects, one per Fall,
 * and copies every accepted edit into both so they receive the same input. Each edit ends in
 * ProdukteigenschaftenGeändert, which queues a recalculation through WerteBerechnen and raises
 * ProduktEigenschaftenChanged. The queued WerteBerechnenDelayed runs BerechneTauscher for the
 * requested cases, then fills the read-only dimension, weight, price and picture fields. Handlers
 * skip model writes while the context reports InLoading, and some also while it reports
 * InApplyTexts, so ResetControls can push model values into the controls without writing them
 * back. m_BerechnungAbgelegt and m_FallDelayed merge several edits into one pending calculation.
 */
namespace CalvoNor.Net
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Globalization;
    using static CalvoNor.Net.GDTypen;

    internal partial class GDControl : UserControl, IProduktControl, ILanguageInvariantControlsSupport
    {
        /// <summary>
        /// Builds only the designer layout: no context or GD objects are set and InitControls is
        /// not run, so none of the handlers below are wired.
        /// </summary>
        public GDControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so every control exists before InitControls
        /// fills and wires it.
        /// </summary>
        public GDControl(IProduktContext context, GD fall1Tauscher, GD fall2Tauscher)
            : this()
        {
            m_Context = context;
            m_Fall1Tauscher = fall1Tauscher;
            m_Fall2Tauscher = fall2Tauscher;

            if (m_Context != null)
            {
                m_UnitSystemManager = m_Context.UnitSystemManager;
                m_UnitSystemManager.PropertyChanged += new PropertyChangedEventHandler(m_LocalUnitSystemManager_PropertyChanged);
                // The unit label gets the current length unit instead of the designer's fixed
                // text. It is listed in GetExcludedControls and is refreshed by
                // m_LocalUnitSystemManager_PropertyChanged.
                lblGDMillimeter.Text = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Length);
            }
            // Must run after the GD objects and context are stored, because it subscribes to
            // m_Context and later handlers write into the GD objects.
            InitControls();
        }

        private void InitControls()
        {
            // Each combo box is filled before its SelectedIndexChanged handler is attached, so the
            // initial filling cannot write into the GD objects or start a calculation.
            UIUtilities.FülleComboBox(cbGDMaterial, HoleMaterialEinträge(), false);
            cbGDMaterial.SelectedIndexChanged += new EventHandler(cbGDMaterial_SelectedIndexChanged);
            rbGDMaterialStandard.CheckedChanged += new EventHandler(rbGDMaterialStandard_CheckedChanged);
            txtLeitfähigkeit.ValueChanged += new EventHandler(txtLeitfähigkeit_ValueChanged);
            txtBezeichnung.TextChanged += new EventHandler(txtBezeichnung_TextChanged);
            txtTrennlagen.ValueChanged += new EventHandler(txtTrennlagen_ValueChanged);
            txtWelllagen.ValueChanged += new EventHandler(txtWelllagen_ValueChanged);
            txtFlansch.ValueChanged += new EventHandler(txtFlansch_ValueChanged);
            
            //Typenschlüssel
            FülleTypComboBox(cbKantenlänge, GDUtilities.HoleKanten(null));            
            // null is passed because no edge length or plate spacing is chosen yet. The
            // Kantenlänge and spacing handlers later call the same methods with the selected value
            // to narrow the lists.
            FülleTypComboBox(cbZuluftAbstand, GDUtilities.HolePlattenabstände(null));
            FülleTypComboBox(cbAbluftAbstand, GDUtilities.HolePlattenabstände(null));
            UIUtilities.FülleComboBox(cbPlattenanordnung, HolePlattenanordnungEinträge(), false);
            
            cbPlattenanordnung.SelectedIndexChanged += new EventHandler(cbPlattenanordnung_SelectedIndexChanged);
            cbAbluftAbstand.SelectedIndexChanged += new EventHandler(cbAbluftAbstand_SelectedIndexChanged);
            cbZuluftAbstand.SelectedIndexChanged += new EventHandler(cbZuluftAbstand_SelectedIndexChanged);
            cbKantenlänge.SelectedIndexChanged += new EventHandler(cbKantenlänge_SelectedIndexChanged);
            txtAktiveBreite.ValueChanged += new EventHandler(txtAktiveBreite_ValueChanged);
            chkGegensinn.CheckedChanged += new EventHandler(chkGegensinn_CheckedChanged);
            chkTragRahmen.CheckedChanged += new EventHandler(chkTragRahmen_CheckedChanged);
            // Removed again in Dispose, together with the unit manager subscription.
            m_Context.EinstellungenGeändert += new EventHandler(m_Context_EinstellungenGeändert);
        }

        /// <summary>
        /// While loading, the GD objects are left untouched. ProdukteigenschaftenGeändert is still
        /// called, but it does nothing itself while InLoading is set.
        /// </summary>
        private void chkTragRahmen_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Context.InLoading)
            {
                m_Fall1Tauscher.m_TragrahmenKonstruktion = chkTragRahmen.Checked;
                m_Fall2Tauscher.m_TragrahmenKonstruktion = m_Fall1Tauscher.m_TragrahmenKonstruktion;
            }
            ProdukteigenschaftenGeändert();
        }

        private void cbPlattenanordnung_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selections that change while texts are applied or data is loaded are ignored, so
            // only choices made outside those phases reach the GD objects.
            if (m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }
            m_Fall1Tauscher.m_Plattenanordnung = ((PlattenanordnungEintrag)cbPlattenanordnung.SelectedItem).TypedValue;
            m_Fall2Tauscher.m_Plattenanordnung = m_Fall1Tauscher.m_Plattenanordnung;
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Rebuilds the material list after settings change and tries to restore the previous
        /// choice. Matching is by Value, not by object, because the rebuilt list holds new
        /// MaterialEintrag instances. If no new entry has the old value, the selection is left as
        /// FülleComboBox set it.
        /// </summary>
        private void m_Context_EinstellungenGeändert(object sender, EventArgs e)
        {
            MaterialEintrag alterEintrag = cbGDMaterial.SelectedItem as MaterialEintrag;
            UIUtilities.FülleComboBox(cbGDMaterial, HoleMaterialEinträge(), false);
            if (alterEintrag != null)
            {
                foreach (MaterialEintrag eintrag in cbGDMaterial.Items)
                {
                    if (eintrag.Value == alterEintrag.Value)
                    {
                        cbGDMaterial.SelectedItem = eintrag;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// lblGDMillimeter is listed because its text is the unit symbol taken from the
        /// UnitSystemManager, not a translatable text.
        /// </summary>
        public List<string> GetExcludedControls()
        {
            List<string> exclusions = new List<string>();
            exclusions.Add("lblGDMillimeter");
            return exclusions;
        }

        /// <summary>
        /// Combo entry for one conductivity constant, whose value is the constant's Id. The
        /// displayed text comes from ToString, not from the "not used" text id.
        /// </summary>
        internal sealed class MaterialEintrag : TypedComboBoxEintrag<int>
        {
            private readonly MaterialWärmeLeitfähigkeitKonstanten.MaterialWärmeLeitfähigkeit m_MaterialWärmeLeitfähigkeit;

            internal MaterialEintrag(MaterialWärmeLeitfähigkeitKonstanten.MaterialWärmeLeitfähigkeit wärmeLeitfähigkeit)
                : base("not used", wärmeLeitfähigkeit.Id, false)
            {
                m_MaterialWärmeLeitfähigkeit = wärmeLeitfähigkeit;                
            }

            public override string ToString()
            {
                // Substring(0, 2) keeps the language part of the culture id, so "de-CH" gives
                // "de". A culture id shorter than two characters would throw here.
                return m_MaterialWärmeLeitfähigkeit.GetName(TextService.Instance.CurrentLanguage.CultureId.Substring(0, 2));
            }

            public double Wärmeleitfähigkeit
            {
                get
                {
                    return m_MaterialWärmeLeitfähigkeit.WärmeLeitfähigkeit;
                }
            }

            public bool IstMaterial(string material)
            {
                return m_MaterialWärmeLeitfähigkeit.IstMaterial(material);
            }
        }

        /// <summary>
        /// Replaces only the GD references; the controls keep showing the old values until
        /// ResetControls is called.
        /// </summary>
        internal void SetzeTauscher(GD fall1Tauscher, GD fall2Tauscher)
        {
            m_Fall1Tauscher = fall1Tauscher;
            m_Fall2Tauscher = fall2Tauscher;
        }

        /// <summary>
        /// Set only through SetzeIstErfolgreich, which raises IstFall1ErfolgreichChanged when the
        /// value flips.
        /// </summary>
        public bool IstFall1Erfolgreich
        {
            get
            {
                return m_IstFall1Erfolgreich;
            }
        }

        public bool IstFall2Erfolgreich
        {
            get
            {
                return m_IstFall2Erfolgreich;
            }
        }

        /// <summary>
        /// Each event is raised only when its flag actually changes, not after every calculation.
        /// </summary>
        public event EventHandler IstFall1ErfolgreichChanged;
        public event EventHandler IstFall2ErfolgreichChanged;

        /// <summary>
        /// Reads only Fall1, because every handler writes the same input to both GD objects.
        /// </summary>
        public void ResetControls()
        {
            // A stored material counts as standard only if both its name and its conductivity
            // match a list entry; otherwise it is shown as individual under its own name.
            int matIndex = SucheMaterialIndex(m_Fall1Tauscher);
            if (matIndex >= 0)
            {
                // Changing a radio button raises rbGDMaterialStandard_CheckedChanged, which also
                // sets the thickness and conductivity boxes. That is why the stored values are
                // assigned below, after the radio buttons.
                rbGDMaterialStandard.Checked = true;
                cbGDMaterial.SelectedIndex = matIndex;
                txtBezeichnung.Text = null;
            }
            else
            {
                rbGDMaterialIndividuell.Checked = true;
                txtBezeichnung.Text = m_Fall1Tauscher.Material;
            }
            // Assigned after the radio buttons so the stored conductivity replaces whatever the
            // CheckedChanged handler put into the box.
            txtLeitfähigkeit.Value = m_Fall1Tauscher.lambda_mat;
            txtBezeichnung.Enabled = matIndex < 0;
            txtLeitfähigkeit.Enabled = txtBezeichnung.Enabled;

            //In normalen Aufbauten werden Well- und Trennlagen nie gebraucht
            txtTrennlagen.Enabled = AllgemeineParameter.IstEvbetoBenutzer();
            // Both thickness boxes are enabled or disabled together, depending on
            // AllgemeineParameter.IstEvbetoBenutzer.
            txtWelllagen.Enabled = AllgemeineParameter.IstEvbetoBenutzer();
            txtTrennlagen.Value = m_Fall1Tauscher.mat_dicke;
            txtWelllagen.Value = m_Fall1Tauscher.welldicke;

            // The key is parsed at the fixed positions written by SetzeBasisTyp. For example,
            // "0507.400600.00" gives exhaust "05", supply "07", edge "40" and width 600. A
            // non-empty key shorter than 11 characters would make Substring throw.
            if (String.IsNullOrEmpty(m_Fall1Tauscher.BasisTyp))
            {
                cbAbluftAbstand.Text = null;
                cbZuluftAbstand.Text = null;
                cbKantenlänge.Text = null;
                // Marks the width as missing, so HoleFehlendeEingabeMeldung reports it on the next
                // calculation.
                txtAktiveBreite.SetInvalid();
            }
            else
            {
                cbAbluftAbstand.Text = m_Fall1Tauscher.BasisTyp.Substring(0, 2);
                cbZuluftAbstand.Text = m_Fall1Tauscher.BasisTyp.Substring(2, 2);
                cbKantenlänge.Text = m_Fall1Tauscher.BasisTyp.Substring(5, 2);
                txtAktiveBreite.Value = int.Parse(m_Fall1Tauscher.BasisTyp.Substring(7, 4));
            }
            chkGegensinn.Checked = m_Fall1Tauscher.InSerieGeschaltet;
            // The entry is found by the enum's integer value.
            var plattenAnordnungsEintrag = UIUtilities.SucheComboBoxEintrag(cbPlattenanordnung, (int)(m_Fall1Tauscher.m_Plattenanordnung));
            cbPlattenanordnung.SelectedItem = plattenAnordnungsEintrag;
            chkTragRahmen.Checked = m_Fall1Tauscher.m_TragrahmenKonstruktion;
        }

        /// <summary>
        /// Returns the index of the first entry whose name and conductivity both match, or -1.
        /// Conductivity is compared with exact double equality, so a value that differs only by
        /// rounding is treated as individual.
        /// </summary>
        private int SucheMaterialIndex(GD tauscher)
        {
            int index = 0;
            foreach (MaterialEintrag eintrag in cbGDMaterial.Items)
            {
                if (eintrag.IstMaterial(tauscher.Material) && eintrag.Wärmeleitfähigkeit == tauscher.lambda_mat)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// With synchron true the calculation finishes before this returns; otherwise it is queued
        /// on the UI thread. Without a window handle nothing is calculated.
        /// </summary>
        public void BerechneWerte(Fall fall, bool synchron)
        {
            WerteBerechnen(fall, synchron);
        }

        /// <summary>
        /// Fall.undef throws, and every other value besides Fall1 is treated as Fall2. Messages
        /// come only from a successful calculation; otherwise the list is empty and the error is
        /// available from HoleAktuelleFehlerMeldung.
        /// </summary>
        public IEnumerable<Meldung> HoleAktuelleMeldungen(Fall fall, MeldungsTyp typ)
        {
            if (fall == Fall.undef)
            {
                throw new NotSupportedException();
            }            
            bool erfolgreich = false;
            GD tauscher = null;            
            if (fall == Fall.Fall1)
            {
                erfolgreich = IstFall1Erfolgreich;
                tauscher = m_Fall1Tauscher;
            }
            else
            {
                erfolgreich = IstFall2Erfolgreich;
                tauscher = m_Fall2Tauscher;
            }
            if (erfolgreich)
            {
                return GDUtilities.HoleAktuelleMeldungen(m_Context.UnitSystemManager, tauscher, typ);
            }
            return new List<Meldung>();
        }

        /// <summary>
        /// Returns the message stored by the last BerechneTauscher run for that case. This is null
        /// before any run, after a successful run, and for Fall.undef.
        /// </summary>
        public FehlerMeldung HoleAktuelleFehlerMeldung(Fall fall)
        {
            if (fall == Fall.Fall1)
            {
                return m_FehlerMeldungsIdFall1;
            }
            else if (fall == Fall.Fall2)
            {
                return m_FehlerMeldungsIdFall2;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// ProduktEigenschaftenChanged follows every edit made outside loading. ErgebnisseChanged
        /// follows every BerechneTauscher run, successful or not, and carries the case.
        /// </summary>
        public event EventHandler ProduktEigenschaftenChanged;
        public event EventHandler<ErgebnisseChangedEventArgs> ErgebnisseChanged;

        /// <summary>
        /// Clearing the box in standard mode also passes through here and writes the empty text as
        /// Material. The standard branch of rbGDMaterialStandard_CheckedChanged overwrites it
        /// afterwards.
        /// </summary>
        private void txtBezeichnung_TextChanged(object sender, EventArgs e)
        {
            if (!m_Context.InLoading)
            {
                m_Fall1Tauscher.Material = txtBezeichnung.Text;
                m_Fall2Tauscher.Material = m_Fall1Tauscher.Material;
            }
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Only valid values are copied. An invalid entry keeps the old thickness in the GD objects
        /// but still starts a recalculation, in which HoleFehlendeEingabeMeldung reports the
        /// missing value.
        /// </summary>
        private void txtWelllagen_ValueChanged(object sender, EventArgs e)
        {
            if (txtWelllagen.IsValid && !m_Context.InLoading)
            {
                m_Fall1Tauscher.welldicke = txtWelllagen.Value;
                m_Fall2Tauscher.welldicke = m_Fall1Tauscher.welldicke;
            }            
            ProdukteigenschaftenGeändert();
        }

        private void txtTrennlagen_ValueChanged(object sender, EventArgs e)
        {
            if (txtTrennlagen.IsValid && !m_Context.InLoading)
            {
                m_Fall1Tauscher.mat_dicke = txtTrennlagen.Value;
                m_Fall2Tauscher.mat_dicke = m_Fall1Tauscher.mat_dicke;              
            }            
            ProdukteigenschaftenGeändert();
        }

        private void txtLeitfähigkeit_ValueChanged(object sender, EventArgs e)
        {
            if (txtLeitfähigkeit.IsValid && !m_Context.InLoading)
            {
                m_Fall1Tauscher.lambda_mat = txtLeitfähigkeit.Value;
                m_Fall2Tauscher.lambda_mat = m_Fall1Tauscher.lambda_mat;
            }            
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Unlike the other inputs, an invalid flange is not left to the missing-input check. It is
        /// replaced by GD.DefaultFlanschBreite in both the box and the GD objects.
        /// </summary>
        private void txtFlansch_ValueChanged(object sender, EventArgs e)
        {
            if (!m_Context.InLoading)
            {
                double flansch = txtFlansch.Value;
                if (!txtFlansch.IsValid)
                {
                    flansch = GD.DefaultFlanschBreite;
                    txtFlansch.Value = flansch;
                }
                m_Fall1Tauscher.m_Flansch = flansch;
                m_Fall2Tauscher.m_Flansch = flansch;
            }
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Only the standard button is subscribed. Both buttons share groupBoxAufbau, so checking
        /// either one changes the standard button's state and reaches this handler.
        /// </summary>
        private void rbGDMaterialStandard_CheckedChanged(object sender, EventArgs e)
        {
            txtBezeichnung.Enabled = rbGDMaterialIndividuell.Checked;
            txtLeitfähigkeit.Enabled = rbGDMaterialIndividuell.Checked;
            cbGDMaterial.Enabled = rbGDMaterialStandard.Checked;
            if (!m_Context.InLoading)
            {
                // Every mode switch resets the thicknesses: separator layers to 0.5, and well
                // layers to 0.5 for individual or 0.1 for standard material.
                double trennlagen = 0.5;
                double welllagen = rbGDMaterialIndividuell.Checked ? 0.5 : 0.1;
                m_Fall1Tauscher.mat_dicke = trennlagen;
                m_Fall2Tauscher.mat_dicke = m_Fall1Tauscher.mat_dicke;
                txtTrennlagen.Value = trennlagen;

                m_Fall1Tauscher.welldicke = welllagen;
                m_Fall2Tauscher.welldicke = m_Fall1Tauscher.welldicke;
                txtWelllagen.Value = welllagen;
            }
            //Standardwert
            if (rbGDMaterialStandard.Checked)
            {
                if (cbGDMaterial.SelectedIndex >= 0)
                {
                    var matWert = (MaterialEintrag)cbGDMaterial.SelectedItem;
                    txtLeitfähigkeit.Value = matWert.Wärmeleitfähigkeit;
                    txtBezeichnung.Text = null;
                    if (!m_Context.InLoading)
                    {
                        // This must come after txtBezeichnung is cleared, because its TextChanged
                        // handler has just written the empty text into Material. Reversing the
                        // order would leave the name empty.
                        m_Fall1Tauscher.Material = matWert.ToString();
                        m_Fall2Tauscher.Material = m_Fall1Tauscher.Material;
                        m_Fall1Tauscher.lambda_mat = txtLeitfähigkeit.Value;
                        m_Fall2Tauscher.lambda_mat = m_Fall1Tauscher.lambda_mat;
                    }
                }
            }
            else
            {
                // The emptied conductivity makes HoleFehlendeEingabeMeldung report it until a
                // value is entered. The GD objects keep their previous lambda_mat, because the
                // value handler copies only valid values.
                txtLeitfähigkeit.SetInvalid();
            }
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Does not call ProdukteigenschaftenGeändert itself. In standard mode, a changed
        /// conductivity raises txtLeitfähigkeit_ValueChanged, which copies the value and queues the
        /// recalculation, and the name written below is set before that queued run.
        /// </summary>
        private void cbGDMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbGDMaterial.SelectedIndex >= 0)
            {
                var matWert = (MaterialEintrag)cbGDMaterial.SelectedItem;
                if (rbGDMaterialStandard.Checked)
                {
                    txtLeitfähigkeit.Value = matWert.Wärmeleitfähigkeit;
                }
                if (!m_Context.InApplyTexts && !m_Context.InLoading)
                {
                    m_Fall1Tauscher.Material = matWert.ToString();
                    m_Fall2Tauscher.Material = m_Fall1Tauscher.Material;
                }
            }
        }

        private void txtAktiveBreite_ValueChanged(object sender, EventArgs e)
        {
            // The type key is rebuilt only for a valid width. With an invalid width the old
            // BasisTyp stays, but the width check runs before the type check in
            // HoleFehlendeEingabeMeldung, so the calculation still stops.
            if (txtAktiveBreite.IsValid)
            {
                SetzeBasisTyp(); 
            }            
            ProdukteigenschaftenGeändert();
        }

        private void chkGegensinn_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Context.InLoading)
            {
                m_Fall1Tauscher.InSerieGeschaltet = chkGegensinn.Checked;
                m_Fall2Tauscher.InSerieGeschaltet = m_Fall1Tauscher.InSerieGeschaltet;
            }            
            ProdukteigenschaftenGeändert();
        }

        private void cbKantenlänge_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }
            // The spacing boxes keep their handlers, and refilling them can make those handlers
            // refill this combo. Detaching this handler meanwhile stops that from re-entering
            // here.
            cbKantenlänge.SelectedIndexChanged -= new EventHandler(cbKantenlänge_SelectedIndexChanged);
            int? kantenlänge = HoleComboBoxWertVonText(cbKantenlänge);
            FülleTypComboBox(cbZuluftAbstand, GDUtilities.HolePlattenabstände(kantenlänge));
            FülleTypComboBox(cbAbluftAbstand, GDUtilities.HolePlattenabstände(kantenlänge));

            cbKantenlänge.SelectedIndexChanged += new EventHandler(cbKantenlänge_SelectedIndexChanged);

            SetzeBasisTyp();
            ProdukteigenschaftenGeändert();
        }

        private void cbAbluftAbstand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }
            // Both spacing handlers are detached, so copying the exhaust spacing into the supply
            // box and refilling the edge list cannot re-enter either of them.
            cbAbluftAbstand.SelectedIndexChanged -= new EventHandler(cbAbluftAbstand_SelectedIndexChanged);
            cbZuluftAbstand.SelectedIndexChanged -= new EventHandler(cbZuluftAbstand_SelectedIndexChanged);          

            int? plattenabstand = HoleComboBoxWertVonText(cbAbluftAbstand);
            FülleTypComboBox(cbKantenlänge, GDUtilities.HoleKanten(plattenabstand));
            if (plattenabstand.HasValue) //Mit Absicht 0 zulässig
            {
                // For example, choosing "05" for exhaust also selects "05" for supply, while
                // choosing the empty entry leaves the supply box unchanged.
                cbZuluftAbstand.Text = cbAbluftAbstand.Text;
            }

            cbAbluftAbstand.SelectedIndexChanged += new EventHandler(cbAbluftAbstand_SelectedIndexChanged);
            cbZuluftAbstand.SelectedIndexChanged += new EventHandler(cbZuluftAbstand_SelectedIndexChanged);

            SetzeBasisTyp();
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// Refills the edge list and rebuilds the type key, with both spacing handlers detached for
        /// the same re-entry reason as in the exhaust handler.
        /// </summary>
        private void cbZuluftAbstand_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Context.InApplyTexts || m_Context.InLoading)
            {
                return;
            }
            cbAbluftAbstand.SelectedIndexChanged -= new EventHandler(cbAbluftAbstand_SelectedIndexChanged);
            cbZuluftAbstand.SelectedIndexChanged -= new EventHandler(cbZuluftAbstand_SelectedIndexChanged);          

            int? plattenabstand = HoleComboBoxWertVonText(cbAbluftAbstand);
            FülleTypComboBox(cbKantenlänge, GDUtilities.HoleKanten(plattenabstand));            

            cbAbluftAbstand.SelectedIndexChanged += new EventHandler(cbAbluftAbstand_SelectedIndexChanged);
            cbZuluftAbstand.SelectedIndexChanged += new EventHandler(cbZuluftAbstand_SelectedIndexChanged);

            SetzeBasisTyp();
            ProdukteigenschaftenGeändert();
        }

        /// <summary>
        /// All four parts must be present, otherwise BasisTyp becomes null. For example, exhaust
        /// "05", supply "07", edge "40" and width 600 give "0507.400600.00". The width is rounded
        /// by Convert.ToInt32 and padded to four invariant digits, so ResetControls can read it
        /// back at fixed positions.
        /// </summary>
        private void SetzeBasisTyp()
        {
            if (!m_Context.InLoading)
            {
                string typ = null;
                if (!String.IsNullOrEmpty(cbAbluftAbstand.Text) && !String.IsNullOrEmpty(cbZuluftAbstand.Text) && !String.IsNullOrEmpty(cbKantenlänge.Text) && txtAktiveBreite.IsValid)
                {
                    typ = cbAbluftAbstand.Text + cbZuluftAbstand.Text + "." + cbKantenlänge.Text + Convert.ToInt32(txtAktiveBreite.Value).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0') + ".00";
                }
                m_Fall1Tauscher.BasisTyp = typ;
                m_Fall2Tauscher.BasisTyp = m_Fall1Tauscher.BasisTyp;
            }
        }

        /// <summary>
        /// Does nothing while InLoading is set, so control assignments made during loading start
        /// neither a calculation nor a change event.
        /// </summary>
        private void ProdukteigenschaftenGeändert()
        {
            if (!m_Context.InLoading)
            {
                WerteBerechnen(Fall.undef, false);
                OnProduktEigenschaftenChanged();
            }
        }

        private void OnProduktEigenschaftenChanged()
        {
            if (ProduktEigenschaftenChanged != null)
            {
                ProduktEigenschaftenChanged(this, EventArgs.Empty);
            }
        }

        private static List<MaterialEintrag> HoleMaterialEinträge()
        {
            List<MaterialEintrag> einträge = new List<MaterialEintrag>();
            foreach (var wärmeLeitfähigkeit in AllgemeineParameter.WärmeleitfähigkeitKonstanten)
            {
                einträge.Add(new MaterialEintrag(wärmeLeitfähigkeit));
            }
            return einträge;
        }

        /// <summary>
        /// Merges requests. The first one records its Fall and sets m_BerechnungAbgelegt; a later
        /// one for a different Fall, arriving while the first is pending, widens the target to
        /// Fall.undef, meaning both cases. For example, Fall1 then Fall2, both asynchronous, give
        /// one run that computes both. Without a window handle BeginInvoke cannot be used, so
        /// requests are dropped.
        /// </summary>
        private void WerteBerechnen(Fall fall, bool synchron)
        {
            if (this.IsHandleCreated)
            {
                if (!m_BerechnungAbgelegt)
                {
                    m_FallDelayed = fall;
                    m_BerechnungAbgelegt = true;
                    if (!synchron)
                    {
                        BeginInvoke(new ThreadStart(WerteBerechnenDelayed));
                    }
                }
                else
                {
                    if (fall != m_FallDelayed)
                    {
                        m_FallDelayed = Fall.undef;
                    }
                }
                // A synchronous request runs the pending work immediately. The queued callback, if
                // any, later finds the flag cleared and returns.
                if (synchron)
                {
                    WerteBerechnenDelayed();
                }
            }
        }

        private void WerteBerechnenDelayed()
        {
            // Returns when a synchronous call has already done the work.
            if (!m_BerechnungAbgelegt)
            {
                return;
            }
            try
            {
                Fall fall = m_FallDelayed;
                if (fall == Fall.undef || fall == Fall.Fall1)
                {
                    BerechneTauscher(Fall.Fall1);
                }
                if (fall == Fall.undef || fall == Fall.Fall2)
                {
                    BerechneTauscher(Fall.Fall2);
                }
                AktualisiereAbmessungen();
            }
            finally
            {
                // The flag is cleared only here, so a handler triggered while results are written
                // back, for example by txtFlansch.Value in AktualisiereAbmessungen, finds it still
                // set and queues no second calculation. The finally block also clears it when
                // Berechnen throws something other than WinpolyException.
                m_BerechnungAbgelegt = false;
            }
        }

        private void BerechneTauscher(Fall fall)
        {
            GD tauscher = fall == Fall.Fall1 ? m_Fall1Tauscher : m_Fall2Tauscher;
            FehlerMeldung meldung = null;
            bool berechnetErfolgreich = false;            
            // The result type fields are cleared first, so a run that fails or is skipped leaves
            // no type from an earlier run.
            tauscher.m_ProduktTyp = null;
            tauscher.ErgebnisBasisTyp = null;

            // The context's check comes before this control's own checks, and only the first
            // missing input found is reported.
            meldung = m_Context.HoleFehlendeEingabeMeldung(fall);
            if (meldung == null)
            {
                meldung = HoleFehlendeEingabeMeldung();
            }
            if (meldung == null)
            {
                try
                {
                    GDBerechnungen.Berechnen(tauscher);
                    berechnetErfolgreich = true;
                }
                catch (WinpolyException ex)
                {
                    meldung = new FehlerMeldung(ex);
                    tauscher.ErgebnisBasisTyp = null;
                }
                if (!berechnetErfolgreich && meldung == null)
                {
                    meldung = new FehlerMeldung("GD.Meldungen.BerechnungNichtMöglich");
                }
                if (berechnetErfolgreich)
                {
                    // After success, the context's Produkt reads the parameters back for the same
                    // case.
                    m_Context.Produkt.LeseTauscherParameter(fall, fall == Fall.Fall1 ? m_Context.Fall1Tauscher : m_Context.Fall2Tauscher, false);
                }
            }
            // The message and success flag are updated even when missing input prevented the
            // calculation.
            SetzeFehlerMeldung(fall, meldung);
            SetzeIstErfolgreich(fall, berechnetErfolgreich);

            // Raised for every attempt, so listeners also learn when a case has become invalid.
            if (ErgebnisseChanged != null)
            {
                ErgebnisseChanged(this, new ErgebnisseChangedEventArgs(fall));
            }
        }

        private void SetzeFehlerMeldung(Fall fall, FehlerMeldung fehlerMeldung)
        {
            if (fall == Fall.Fall1)
            {
                m_FehlerMeldungsIdFall1 = fehlerMeldung;
            }
            else if (fall == Fall.Fall2)
            {
                m_FehlerMeldungsIdFall2 = fehlerMeldung;
            }
        }

        /// <summary>
        /// Checks run in a fixed order: the individual-material fields first, then both
        /// thicknesses, the width, and finally the type key. Fall1's key is used for both cases
        /// because SetzeBasisTyp writes the same key to both.
        /// </summary>
        private FehlerMeldung HoleFehlendeEingabeMeldung()
        {
            if (rbGDMaterialIndividuell.Checked)
            {
                if (!txtLeitfähigkeit.IsValid)
                {
                    return new FehlerMeldung("GD.Meldungen.WärmeleitfähigkeitNichtVorhanden");
                }
                if (String.IsNullOrEmpty(txtBezeichnung.Text))
                {
                    return new FehlerMeldung("GD.Meldungen.MaterialBezeichnungNichtVorhanden");
                }
            }
            if (!txtTrennlagen.IsValid)
            {
                return new FehlerMeldung("GD.Meldungen.TrennlagendickeNichtVorhanden");
            }
            if (!txtWelllagen.IsValid)
            {
                return new FehlerMeldung("GD.Meldungen.WelllagendickeNichtVorhanden");
            }
            if (!txtAktiveBreite.IsValid)
            {
                return new FehlerMeldung("GD.Meldungen.AktiveBreiteNichtVorhanden");
            }
            if (String.IsNullOrEmpty(m_Fall1Tauscher.BasisTyp))
            {
                return new FehlerMeldung("GD.Meldungen.TypNichtVorhanden");
            }
            return null;
        }

        /// <summary>
        /// Stores the flag and raises the matching Changed event only when the value differs from
        /// the stored one.
        /// </summary>
        private void SetzeIstErfolgreich(Fall fall, bool erfolgreich)
        {
            if (fall == Fall.Fall1)
            {
                if (erfolgreich != m_IstFall1Erfolgreich)
                {
                    m_IstFall1Erfolgreich = erfolgreich;
                    if (IstFall1ErfolgreichChanged != null)
                    {
                        IstFall1ErfolgreichChanged(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                if (erfolgreich != m_IstFall2Erfolgreich)
                {
                    m_IstFall2Erfolgreich = erfolgreich;
                    if (IstFall2ErfolgreichChanged != null)
                    {
                        IstFall2ErfolgreichChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the results of the object chosen by HoleTauscherFürErgebnisse. When that object is
        /// not calculated, the title returns to its standard text and the output boxes are emptied;
        /// the picture is updated in both cases.
        /// </summary>
        private void AktualisiereAbmessungen()
        {
            GD tauscher = HoleTauscherFürErgebnisse();
            if (tauscher.Berechnet)
            {
                groupBoxAbmessungen.Text = tauscher.ProduktTyp;

                txtHöhe.Value = GDUtilities.HoleHöhe(tauscher);
                txtPlattenquadrat.Value = GDUtilities.HolePlattenquadrat(tauscher);
                txtLänge.Value = GDUtilities.HoleLänge(tauscher);
                txtFlansch.Value = tauscher.m_Flansch;
                txtPlattenabstand1.Value = GDUtilities.HolePlattenabstand1(tauscher);
                txtPlattenabstand2.Value = GDUtilities.HolePlattenabstand2(tauscher);
                txtLagenanzahl.Value = GDUtilities.HoleAnzahlLagen(tauscher);
                AktualisiereGewicht();
                string preis, errorValue;
                GDUtilities.HolePreis(tauscher, "---", out preis, out errorValue);
                txtPreis.Text = preis;
                // "---" is the placeholder passed to HolePreis for a missing price. The per-piece
                // suffix is added only to a real price and only when the units are connected in
                // series.
                if (tauscher.InSerieGeschaltet && txtPreis.Text != "---")
                {
                    txtPreis.Text += " " + TextService.Get("Allgemein.Ausdruck.ProStück");
                }
            }
            else
            {
                groupBoxAbmessungen.Text = TextService.Get("frmMain.groupBoxAbmessungen.Text");

                txtHöhe.Value = null;
                txtPlattenquadrat.Value = null;
                txtPlattenabstand1.Value = null;
                txtPlattenabstand2.Value = null;
                txtLagenanzahl.Value = null;
                txtLänge.Value = null;
                txtPreis.Text = null;
                txtGewicht.Text = null;
            }
            tauscherBildControl.AktualisiereBild(GDUtilities.HoleTauscherBild(tauscher));
        }

        /// <summary>
        /// Empty text, which is the first entry from FülleTypComboBox, gives null. Anything else is
        /// parsed as an integer, so "05" gives 5.
        /// </summary>
        private int? HoleComboBoxWertVonText(ComboBox comboBox)
        {
            if (String.IsNullOrEmpty(comboBox.Text))
            {
                return null;
            }
            return int.Parse(comboBox.Text);
        }

        /// <summary>
        /// Puts an empty entry first so a choice can be cleared, and pads numbers to two digits, so
        /// 5 becomes "05". This matches the two-character fields that SetzeBasisTyp joins into
        /// BasisTyp.
        /// </summary>
        private void FülleTypComboBox(ComboBox comboBox, List<int> einträge)
        {
            List<string> comboItems = new List<string>();
            comboItems.Add("");
            foreach (int item in einträge)
            {
                comboItems.Add(item.ToString().PadLeft(2, '0'));
            }
            UIUtilities.FülleComboBox(comboBox, comboItems, false);
        }

        private static List<PlattenanordnungEintrag> HolePlattenanordnungEinträge()
        {
            List<PlattenanordnungEintrag> retval = new List<PlattenanordnungEintrag>();
            retval.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Stehend", Plattenanordnung.Stehend));
            retval.Add(new PlattenanordnungEintrag("Plattentauscher.Plattenanordnung.Liegend", Plattenanordnung.Liegend));
            return retval;
        }

        /// <summary>
        /// The weight is rebuilt because HoleGewicht formats it through the unit manager.
        /// </summary>
        private void m_LocalUnitSystemManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lblGDMillimeter.Text = m_UnitSystemManager.GetUnit(PhysicalQuantityType.Length);
            AktualisiereGewicht();
        }

        /// <summary>
        /// Prefers Fall1. Fall2 is used only when Fall1 is not calculated and Fall2 is.
        /// </summary>
        private GD HoleTauscherFürErgebnisse()
        {
            return ((!m_Fall1Tauscher.Berechnet && m_Fall2Tauscher.Berechnet) ? m_Fall2Tauscher : m_Fall1Tauscher);            
        }

        /// <summary>
        /// Uses the same choice as AktualisiereAbmessungen, so weight and dimensions come from one
        /// object; "---" is passed to HoleGewicht as the placeholder text.
        /// </summary>
        private void AktualisiereGewicht()
        {
            GD tauscher = HoleTauscherFürErgebnisse();
            if (tauscher.Berechnet)
            {
                string gewichtText = GDUtilities.HoleGewicht(m_UnitSystemManager, tauscher, "---");
                txtGewicht.Text = gewichtText;
            }
            else
            {
                txtGewicht.Text = null;
            }
        }
    }
}
