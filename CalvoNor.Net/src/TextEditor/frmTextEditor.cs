/*
 * Lets the user edit a language XML file, optionally next to a second "compare" file, in a list
 * where only the edit column can be changed. LoadCompareData gets a list of CompareItem objects
 * from CompareItemCreator. UpdateListView filters that list into listViewCompare. A floating
 * txtInlineEdit box is laid over the edit cell of the selected row, and CloseInlineEdit copies its
 * text back into the row's CompareItem. Save rebuilds the XML from the items, backs up the old
 * file and refreshes TextService. m_CompareFile decides whether the compare column exists, and
 * m_IsChanged drives the save button and the save prompt on reload or close.
 */
namespace CalvoNor.Net.TextEditor
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using System.Xml;
    using System.Globalization;
    internal partial class frmTextEditor : Form
    {

        #region Constructors

        /// <summary>
        /// The timer and the event handlers are set up here; the handlers are attached only after
        /// InitializeComponent, because the controls exist only from then on.
        /// </summary>
        public frmTextEditor()
        {

            // Works as a one-shot delay: m_Timer_Tick stops the timer after its first tick.
            m_Timer = new Timer();
            m_Timer.Interval = 100;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);

            this.InitializeComponent();
            listViewCompare.SelectedIndexChanged += new EventHandler(listViewCompare_SelectedIndexChanged);
            txtInlineEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(txtInlineEdit_KeyDown);

            txtFilterByTextId.TextChanged += new EventHandler(txtFilterByTextId_TextChanged);
            txtFilterByCompareText.TextChanged += new EventHandler(txtFilterByCompareText_TextChanged);
            txtFilterByEditText.TextChanged += new EventHandler(txtFilterByEditText_TextChanged);
            listViewCompare.Scrolled += new EventHandler(listViewCompare_Scrolled);
            listViewCompare.ColumnWidthChanging += new ColumnWidthChangingEventHandler(listViewCompare_ColumnWidthChanging);
            listViewCompare.ColumnWidthChanged += new ColumnWidthChangedEventHandler(listViewCompare_ColumnWidthChanged);
            txtCultureId.TextChanged += new EventHandler(txtCultureId_TextChanged);
            txtDisplayText.TextChanged += new EventHandler(txtDisplayText_TextChanged);

            // With a current language, its file in the Texts folder beside the executable is
            // preselected and loaded at once; txtCompareFile is still empty, so it opens in
            // edit-only mode.
            if (TextService.Instance.CurrentLanguage != null)
            {

                this.txtEditFile.Text = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Texts"), TextService.Instance.CurrentLanguage.Source);

                LoadCompareData();
            }



            // The combo box handler is attached only after filling, so adding the items cannot
            // copy a culture into the text boxes.
            FillCultureComboBox();
            comboBoxCultures.SelectedIndexChanged += new EventHandler(comboBoxCultures_SelectedIndexChanged);

            UpdateIsChanged(false);
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// m_InstanceCount keeps at most one editor open; while one is open this call does nothing.
        /// PrepareForEditing runs before the form is built because the constructor reads
        /// TextService.Instance.CurrentLanguage.
        /// </summary>
        public static void Create()
        {
            if (m_InstanceCount == 0)
            {
                TextService.Instance.PrepareForEditing();

                frmTextEditor editor = new frmTextEditor();
                editor.Show();
                m_InstanceCount++;
            }
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// A resize recomputes the column widths and the filter box positions.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            AdjustColumns();
        }

        /// <summary>
        /// SaveChanges returns false on Cancel or on a failed save, and that keeps the form open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = !SaveChanges();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Lowering the count lets a later Create open a new editor.
            m_InstanceCount--;
        }

        #endregion Protected methods

        #region Private methods

        private void comboBoxCultures_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While this flag is set, the two TextChanged handlers keep the combo selection
            // instead of clearing it. The finally block resets the flag even if something throws.
            m_InComboBoxSelection = true;
            try
            {
                DefaultCulture item = comboBoxCultures.SelectedItem as DefaultCulture;
                if (item != null)
                {
                    txtDisplayText.Text = item.Culture.NativeName;
                    // Keeps at most the first two characters of the culture name; for example
                    // "de-AT" gives "de", and a shorter name is used whole.
                    txtCultureId.Text = item.Culture.Name.Length >= 2 ? item.Culture.Name.Substring(0, 2) : item.Culture.Name;
                }
            }
            finally
            {
                m_InComboBoxSelection = false;
            }
        }

        private void txtDisplayText_TextChanged(object sender, EventArgs e)
        {
            // Typing by hand makes the fields no longer match the chosen culture, so the combo
            // selection is cleared.
            if (!m_InComboBoxSelection)
            {
                comboBoxCultures.SelectedItem = null;
            }
            UpdateIsChanged(true);
        }

        private void txtCultureId_TextChanged(object sender, EventArgs e)
        {
            if (!m_InComboBoxSelection)
            {
                comboBoxCultures.SelectedItem = null;
            }
            UpdateIsChanged(true);
        }

        /// <summary>
        /// Both width events keep the inline editor over the edit cell while a column is being
        /// dragged.
        /// </summary>
        private void listViewCompare_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            LayoutInlineEdit();
        }

        private void listViewCompare_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            LayoutInlineEdit();
        }

        /// <summary>
        /// Each filter box rebuilds the list on every keystroke. UpdateListView first commits any
        /// open inline edit.
        /// </summary>
        private void txtFilterByEditText_TextChanged(object sender, EventArgs e)
        {
            UpdateListView();
        }

        /// <summary>
        /// Runs once, 100 ms after a row was selected with the mouse over its edit cell, and moves
        /// keyboard focus into the inline editor.
        /// </summary>
        private void m_Timer_Tick(object sender, EventArgs e)
        {
            SetInlineEditFocus();

            m_Timer.Stop();
        }

        /// <summary>
        /// Scrolled is raised by CompareListView. LayoutInlineEdit moves the editor with the cell,
        /// or hides it when the row leaves the view.
        /// </summary>
        private void listViewCompare_Scrolled(object sender, EventArgs e)
        {
            LayoutInlineEdit();
        }

        private void txtFilterByCompareText_TextChanged(object sender, EventArgs e)
        {

            UpdateListView();
        }

        private void txtFilterByTextId_TextChanged(object sender, EventArgs e)
        {

            UpdateListView();
        }

        private void txtInlineEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Any key marks the data as changed, including the arrow keys.
            UpdateIsChanged(true);

            // Return and Down move to the next row and Up to the previous one, with focus kept in
            // the editor.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Down)
            {
                Navigate(1, true);
            }
            else if (e.KeyCode == Keys.Up)
            {
                Navigate(-1, true);
            }
        }

        /// <summary>
        /// The target index is clamped to the range 0 to Count-1. For example, on the last of 10
        /// rows an offset of 1 gives 10, which is clamped to 9; that equals the current index, so
        /// nothing happens. Otherwise the current text is committed, the new row is opened and
        /// selected. With no inline edit open, the method does nothing.
        /// </summary>
        private void Navigate(int offset, bool setFocus)
        {
            if (m_InlineEditItem != null)
            {
                ListViewItem currentItem = m_InlineEditItem;
                int inlineEditIndex = currentItem.Index + offset;
                if (inlineEditIndex >= listViewCompare.Items.Count)
                {
                    inlineEditIndex = listViewCompare.Items.Count - 1;
                }
                if (inlineEditIndex < 0)
                {
                    inlineEditIndex = 0;
                }
                if (inlineEditIndex != currentItem.Index)
                {
                    CloseInlineEdit(true);
                    StartInlineEdit(inlineEditIndex, setFocus);
                    listViewCompare.SelectedIndices.Clear();
                    listViewCompare.SelectedIndices.Add(inlineEditIndex);
                }
            }
        }

        private void listViewCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty selection commits the open edit and hides the editor.
            if (listViewCompare.SelectedIndices.Count == 0)
            {
               
                CloseInlineEdit(true);
            }
            else
            {
                int index = listViewCompare.SelectedIndices[0];

                listViewCompare.EnsureVisible(index);
                
                // The editor opens without focus. Focus follows through the timer only when the
                // pointer is over the edit cell, so clicks on other columns leave focus in the
                // list.
                StartInlineEdit(index, false);

                if (IsMouseOverEditText())
                {
                    m_Timer.Start();
                }
            }
        }

        /// <summary>
        /// BeginInvoke posts the focus call to the message queue, so it runs after the current
        /// event has been handled.
        /// </summary>
        private void SetInlineEditFocusDelayed()
        {
            BeginInvoke((System.Threading.ThreadStart)SetInlineEditFocus);
        }

        /// <summary>
        /// Turns the screen mouse position into list client coordinates. It returns true only when
        /// the pointer is on the edit-column subitem of the row being edited inline.
        /// </summary>
        private bool IsMouseOverEditText()
        {
            Point p = Control.MousePosition;
            Point p2 = listViewCompare.PointToClient(p);
            
            ListViewItem item = listViewCompare.GetItemAt(p2.X, p2.Y);
            if (item == m_InlineEditItem)
            {
                ListViewItem.ListViewSubItem subItem = item.GetSubItemAt(p2.X, p2.Y);
                if (subItem != null)
                {
                    if (item.SubItems[GetEditColumn()] == subItem)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The edited CompareItem is reached through the row's Tag. With applyChanges, the box text
        /// goes into the item and the cell; empty text paints the cell red and other text resets
        /// its style. Without it, the box is reset to the stored text. m_InlineEditItem is cleared
        /// in every case.
        /// </summary>
        private void CloseInlineEdit(bool applyChanges)
        {
            if (m_InlineEditItem != null)
            {
                CompareItem compareItem = (CompareItem)m_InlineEditItem.Tag;
                if (applyChanges)
                {
                    compareItem.EditText = txtInlineEdit.Text;
                    m_InlineEditItem.SubItems[GetEditColumn()].Text = txtInlineEdit.Text;
                    if (!string.IsNullOrEmpty(txtInlineEdit.Text))
                    {
                        m_InlineEditItem.SubItems[GetEditColumn()].ResetStyle();
                    }
                    else
                    {
                        m_InlineEditItem.SubItems[GetEditColumn()].BackColor = System.Drawing.Color.Red;
                    }
                }
                else
                {
                    txtInlineEdit.Text = compareItem.EditText;
                }
                txtInlineEdit.Visible = false;
            }
            m_InlineEditItem = null;
        }

        private void StartInlineEdit(int inlineEditIndex, bool setFocus)
        {
            // Reopening the same row is a no-op, so text that is still being typed is not
            // overwritten from the cell.
            if(m_InlineEditItem != null && m_InlineEditItem.Index == inlineEditIndex)
            {
                return; 
            }
            // The previous row is committed before the reference is replaced; otherwise its text
            // would be lost.
            CloseInlineEdit(true);           

            m_InlineEditItem = listViewCompare.Items[inlineEditIndex];
            // Layout runs before the text is set and the box is shown, so it appears at the new
            // cell and not at the old one.
            LayoutInlineEdit();
            txtInlineEdit.Text = m_InlineEditItem.SubItems[GetEditColumn()].Text;
            txtInlineEdit.Visible = true;

            if (setFocus)
            {
                BeginInvoke((System.Threading.ThreadStart)SetInlineEditFocus);
            }
        }

        /// <summary>
        /// Hides the editor unless the whole row lies inside the list's client area, so a partly
        /// scrolled-out row gets no editor.
        /// </summary>
        private void LayoutInlineEdit()
        {
            if (m_InlineEditItem != null)
            {
                ListViewItem.ListViewSubItem subItem = m_InlineEditItem.SubItems[GetEditColumn()];

                if (!listViewCompare.ClientRectangle.Contains(m_InlineEditItem.Bounds))
                {
                    txtInlineEdit.Visible = false;
                    return;
                }

                // Subitem bounds are relative to the list view. Adding listViewCompare.Left/Top
                // places the box in the group box that holds both controls, with a 2 px inset on
                // the left.
                txtInlineEdit.SetBounds(
                  subItem.Bounds.Left + 2 + listViewCompare.Left,
                  subItem.Bounds.Top + listViewCompare.Top,
                  subItem.Bounds.Width,
                  subItem.Bounds.Height);

                txtInlineEdit.Visible = true;
            }
        }

        private void SetInlineEditFocus()
        {
            bool succeed = txtInlineEdit.Focus();
        }

        /// <summary>
        /// Columns are Index (0), ID (1), optionally Compare (2), then Edit. So the edit column is
        /// 2 without a compare file and 3 with one. This must agree with the columns that
        /// UpdateListView builds from the same m_CompareFile.
        /// </summary>
        private int GetEditColumn()
        {
            if (string.IsNullOrEmpty(m_CompareFile))
            {
                return 2;
            }
            return 3;
        }

        private void buttonSelectEditFile_Click(object sender, EventArgs e)
        {
            SelectFile(this.txtEditFile, "Select edit file");
        }

        /// <summary>
        /// Only fills the text box when the dialog returns OK. The file is not read until Start
        /// runs LoadCompareData.
        /// </summary>
        private void SelectFile(TextBox textBox, string title)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = title;
            dlg.InitialDirectory = GetTextsDirectory();
            dlg.Filter = "Language file (*.xml)|*.xml";
            dlg.CheckFileExists = true;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                textBox.Text = dlg.FileName;
            }
        }

        private static string GetTextsDirectory()
        {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Texts");
        }

        private void buttonSelectCompareFile_Click(object sender, EventArgs e)
        {
            SelectFile(this.txtCompareFile, "Select compare file");
        }

        /// <summary>
        /// Writes a new file that holds only a Texts root with the literal attribute values
        /// "&lt;XX&gt;" and "&lt;Languagename&gt;". It puts the path in txtEditFile but does not
        /// load it; Start does that.
        /// </summary>
        private void buttonCreateEditFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = "Create language file";
            dlg.InitialDirectory = GetTextsDirectory();
            dlg.Filter = "Language file (*.xml)|*.xml";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                txtEditFile.Text = dlg.FileName;

                XmlDocument doc = new XmlDocument();
                XmlElement elem = doc.CreateElement("Texts");
                doc.AppendChild(elem);
                elem.SetAttribute("culture", "<XX>");
                elem.SetAttribute("displayText", "<Languagename>");

                doc.Save(dlg.FileName);
            }
        }

        private void buttonStartCompare_Click(object sender, EventArgs e)
        {
            LoadCompareData();
        }

        /// <summary>
        /// Loads the chosen edit file and optional compare file into m_CompareItems. Unsaved
        /// changes are settled first. If the user cancels, nothing else changes.
        /// </summary>
        private void LoadCompareData()
        {
            if (!SaveChanges())
            {
                return; // Cancel loading.
            }

            if(string.IsNullOrEmpty(txtEditFile.Text))
            {
                MessageBox.Show("Edit file not selected.");
                return;
            }
            // The check ignores case. An empty compare path passes whenever an edit file is given,
            // which gives edit-only mode.
            if (string.Compare(txtEditFile.Text, txtCompareFile.Text, true) == 0)
            {
                MessageBox.Show("Compare file must be different from edit file.");                
                return;
            }
            CloseInlineEdit(true);
            // Both paths are cleared first, so a failed load leaves the form in edit-only layout
            // with no edit file. Save, copy and paste then do nothing.
            m_CompareFile = null;
            m_EditFile = null;
            string cultureId = null;
            string displayText = null;
            try
            {
                CompareItemCreator.GetCompareResult(txtCompareFile.Text, txtEditFile.Text, out m_CompareItems, out cultureId, out displayText);
                // These fields are set only after GetCompareResult returns without throwing.
                m_CompareFile = txtCompareFile.Text;
                m_EditFile = txtEditFile.Text;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // After a failure the list is empty, and cultureId and displayText stay null, so
                // both text boxes are cleared.
                m_CompareItems = new List<CompareItem>();
            }
            // Setting these raises TextChanged, which marks the data as changed and clears the
            // combo selection. The UpdateIsChanged(false) at the end undoes that.
            txtCultureId.Text = cultureId;
            txtDisplayText.Text = displayText;
            
            // Clearing a filter that held text raises its TextChanged and rebuilds the list. The
            // rebuild below covers the case where no filter changed.
            txtFilterByCompareText.Text = null;
            txtFilterByEditText.Text = null;
            txtFilterByTextId.Text = null;

            UpdateListView();
            if (string.IsNullOrEmpty(m_CompareFile))
            {
                groupBoxCompare.Text = "Edit language file '" + Path.GetFileName(m_EditFile) + "'";
            }
            else
            {
                groupBoxCompare.Text = "Edit language file '" + Path.GetFileName(m_EditFile) + "' based on '" + Path.GetFileName(m_CompareFile) + "'";
            }
            UpdateIsChanged(false);
        }

        /// <summary>
        /// Acts only when the flag really changes, and keeps the save button enabled only while
        /// changes are pending.
        /// </summary>
        private void UpdateIsChanged(bool isChanged)
        {
            if (isChanged != this.m_IsChanged)
            {
                m_IsChanged = isChanged;
                this.buttonSaveChanges.Enabled = isChanged;
            }
        }

        private void UpdateListView()
        {
            // The open edit is committed before Items.Clear. The stored ListViewItem would
            // otherwise no longer belong to the list, and its text would be lost.
            CloseInlineEdit(true);

            bool hasCompare = !string.IsNullOrEmpty(m_CompareFile);

            try
            {
                listViewCompare.BeginUpdate();
                CompareItem selectedCompareItem = null;
                if (listViewCompare.SelectedItems.Count > 0)
                {
                    selectedCompareItem = (CompareItem)listViewCompare.SelectedItems[0].Tag;
                }
                listViewCompare.Items.Clear();

                // Four columns with a compare file and three without. The columns are rebuilt, and
                // then resized by AdjustColumns, only when this count changes. The headers are
                // retitled on every call.
                int numberOfColumns = (hasCompare ? 4 : 3);

                bool refreshColumns = false;
                if (listViewCompare.Columns.Count != numberOfColumns)
                {
                    refreshColumns = true;
                    listViewCompare.Columns.Clear();
                    listViewCompare.Columns.Add("Index", "Index");
                    listViewCompare.Columns.Add("ID", "ID");
                    if (hasCompare)
                    {
                        listViewCompare.Columns.Add("Compare", "Compare file");
                    }
                    listViewCompare.Columns.Add("Edit", "Edit file");
                }

                if (hasCompare)
                {
                    listViewCompare.Columns[2].Text = "Compare file (" + Path.GetFileName(m_CompareFile) + ")";
                    listViewCompare.Columns[3].Text = "Edit file (" + Path.GetFileName(m_EditFile) + ")";
                }
                else
                {
                    listViewCompare.Columns[2].Text = "Edit file (" + Path.GetFileName(m_EditFile) + ")";
                }
                if (m_CompareItems != null)
                {
                    foreach (CompareItem item in m_CompareItems)
                    {
                        if (IsMatching(item))
                        {
                            List<string> subItems = new List<string>(3);
                            subItems.Add(item.Index.ToString());
                            subItems.Add(item.FullTextId);
                            if (hasCompare)
                            {
                                subItems.Add(item.CompareText);
                            }
                            subItems.Add(item.EditText);
                            
                            ListViewItem listViewItem = new ListViewItem(subItems.ToArray());
                            // Without this, subitems would use the row's style, and the red
                            // background on an empty edit cell would not show.
                            listViewItem.UseItemStyleForSubItems = false;
                            listViewItem.Tag = item;
                            listViewCompare.Items.Add(listViewItem);

                            // Entries with empty edit text are marked red, matching what
                            // CloseInlineEdit does after an edit.
                            if (string.IsNullOrEmpty(item.EditText))
                            {
                                ListViewItem.ListViewSubItem subItem = listViewItem.SubItems[GetEditColumn()];
                                subItem.BackColor = Color.Red;
                            }
                        }
                    }
                }
                if (refreshColumns)
                {
                    AdjustColumns();
                }
            }
            finally
            {
                // EndUpdate sits in finally so the list repaints again even if building it throws.
                listViewCompare.EndUpdate();
            }
        }

        /// <summary>
        /// Every non-empty filter must match; filters are combined with AND, and empty filters are
        /// ignored. Matching is a substring test on upper-cased text. For example, the filter "ok"
        /// matches the ID "Dialog.OK". A non-empty compare or edit filter excludes items whose text
        /// is null or empty.
        /// </summary>
        private bool IsMatching(CompareItem compareItem)
        {
            if (!string.IsNullOrEmpty(this.txtFilterByTextId.Text))
            {
                if (compareItem.FullTextId.ToUpper().Contains(this.txtFilterByTextId.Text.ToUpper()) == false)
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(this.txtFilterByCompareText.Text))
            {
                if (string.IsNullOrEmpty(compareItem.CompareText))
                {
                    return false;
                }
                if (compareItem.CompareText.ToUpper().Contains(this.txtFilterByCompareText.Text.ToUpper()) == false)
                {
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(this.txtFilterByEditText.Text))
            {
                if (string.IsNullOrEmpty(compareItem.EditText))
                {
                    return false;
                }
                if (compareItem.EditText.ToUpper().Contains(this.txtFilterByEditText.Text.ToUpper()) == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the element in the parent's own document, since XmlDocument only accepts nodes
        /// created by that document.
        /// </summary>
        public static XmlElement CreateChildElement(XmlElement parent, string name)
        {
            XmlElement child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);
            return child;
        }

        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            Save();            
        }

        /// <summary>
        /// Commits the inline edit first so that text still in the box is saved. Only items with
        /// non-empty EditText are written, as Texts &gt; TextGroup(name) &gt; Text(name) elements.
        /// Groups and texts are sorted with the default string comparison.
        /// </summary>
        private void Save()
        {
            CloseInlineEdit(true);

            if (!string.IsNullOrEmpty(m_EditFile))
            {
                XmlDocument doc = new XmlDocument();
                XmlElement elem = doc.CreateElement("Texts");
                doc.AppendChild(elem);
                elem.SetAttribute("culture", txtCultureId.Text);
                elem.SetAttribute("displayText", txtDisplayText.Text);

                List<string> textGroups = new List<string>();
                // m_EditFile is non-empty only after a successful load, so m_CompareItems holds
                // the loaded list here.
                foreach (CompareItem item in m_CompareItems)
                {
                    if(!string.IsNullOrEmpty(item.EditText) && !textGroups.Contains(item.TextGroupId))
                    {
                        textGroups.Add(item.TextGroupId);
                    }
                }
                textGroups.Sort();
                foreach (string textGroup in textGroups)
                {
                    XmlElement elemTextGroup = CreateChildElement(doc.DocumentElement, "TextGroup");
                    elemTextGroup.SetAttribute("name", textGroup);

                    List<CompareItem> items = new List<CompareItem>();
                    // Collects each group's items by scanning the whole list again for that group.
                    foreach (CompareItem item in m_CompareItems)
                    {
                        if (!string.IsNullOrEmpty(item.EditText) && item.TextGroupId == textGroup)
                        {
                            items.Add(item);
                        }
                    }
                    items.Sort(delegate(CompareItem item1, CompareItem item2)
                    {
                        return item1.TextId.CompareTo(item2.TextId);
                    });
                    foreach (CompareItem item in items)
                    {
                        XmlElement elemText = CreateChildElement(elemTextGroup, "Text");
                        elemText.SetAttribute("name", item.TextId);
                        elemText.InnerText = item.EditText;
                    }
                }
                try
                {
                    // The backup is made before the file is overwritten. If the backup or the save
                    // throws, m_IsChanged stays true, and SaveChanges treats that as a failed
                    // save.
                    CreateBackup(m_EditFile);
                    doc.Save(m_EditFile);
                    UpdateIsChanged(false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            // Runs even when nothing was written, so TextService always reloads after a save
            // attempt.
            TextService.Instance.Refresh();
        }

        /// <summary>
        /// Copies the file to Texts\Backup as its base name plus "_" plus a new GUID plus ".xml".
        /// Each save therefore keeps a separate backup and never overwrites an older one. File.Copy
        /// throws if the source file does not exist, and Save catches that.
        /// </summary>
        private void CreateBackup(string file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                string backupDir = Path.Combine(GetTextsDirectory(), "Backup");
                string backupFile = Path.Combine(backupDir,
                    Path.GetFileNameWithoutExtension(file) +
                    "_" + Guid.NewGuid().ToString() + ".xml");

                // Check that backup directory exists - else create it.
                if (!Directory.Exists(backupDir))
                {
                    Directory.CreateDirectory(backupDir);
                }
                File.Copy(file, backupFile, true);
            }
        }

        private void AdjustColumns()
        {
            // Before the first load there are no columns to size.
            if(listViewCompare.Columns.Count == 0)
            {
                return; 
            }
            int indexColWidth = 40;
            // The index column gets 40 px, and the rest of the width minus 30 px is split evenly.
            // For example, a 774 px list with 4 columns gives (774-30-40)/3 = 234, and with 3
            // columns (704)/2 = 352.
            int colWidth = (listViewCompare.Width - 30 - indexColWidth) / (listViewCompare.Columns.Count - 1);
            listViewCompare.Columns[0].Width = indexColWidth;
            for (int i = 1; i < listViewCompare.Columns.Count; i++)
            {
                listViewCompare.Columns[i].Width = colWidth;
            }
            // The filter boxes share the list's parent, so they are placed from
            // listViewCompare.Left over their columns, 3 px in and 6 px narrower.
            txtFilterByTextId.Left = this.listViewCompare.Left + indexColWidth + 3;
            txtFilterByTextId.Width = colWidth - 6;
            // The compare filter is shown only when a compare column exists. The edit filter then
            // moves one column further right.
            if (!string.IsNullOrEmpty(m_CompareFile))
            {
                txtFilterByCompareText.Left = this.listViewCompare.Left + indexColWidth + colWidth + 3;
                txtFilterByCompareText.Width = colWidth - 6;
                txtFilterByCompareText.Visible = true;
            }
            else
            {
                txtFilterByCompareText.Visible = false;
            }
            if (string.IsNullOrEmpty(m_CompareFile))
            {
                txtFilterByEditText.Left = this.listViewCompare.Left + indexColWidth + colWidth + 3;
            }
            else
            {
                txtFilterByEditText.Left = this.listViewCompare.Left + indexColWidth + colWidth * 2 + 3;
            }

            txtFilterByEditText.Width = colWidth - 6;
        }               

        /// <summary>
        /// Returns false when the user picks Cancel or when saving fails. No discards the changes.
        /// With no edit file or no changes, nothing is asked.
        /// </summary>
        private bool SaveChanges()
        {
            if (!string.IsNullOrEmpty(m_EditFile))
            {
                if (m_IsChanged)
                {
                    DialogResult res = MessageBox.Show("Would you like to save the changes to " + m_EditFile + "?", "Texteditor", MessageBoxButtons.YesNoCancel);
                    if (res == DialogResult.Cancel)
                    {
                        return false; // Cancel closing.
                    }
                    else if (res == DialogResult.Yes)
                    {
                        Save();
                        // Save leaves m_IsChanged true when writing throws, and that is how a
                        // failure is detected here.
                        if (m_IsChanged)
                        {
                            return false; // Saving failed.
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Lists every culture that CultureInfo knows, shown and sorted by the "EnglishName
        /// (NativeName)" text from DefaultCulture.ToString. BeginUpdate avoids a repaint for each
        /// added item.
        /// </summary>
        private void FillCultureComboBox()
        {
            List<DefaultCulture> cultures = new List<DefaultCulture>();
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                cultures.Add(new DefaultCulture(culture));
            }
            cultures.Sort(delegate(DefaultCulture item1, DefaultCulture item2)
            {
                return item1.ToString().CompareTo(item2.ToString());
            }); 
            comboBoxCultures.BeginUpdate();
            foreach (DefaultCulture culture in cultures)
            {
                comboBoxCultures.Items.Add(culture);
            }
            comboBoxCultures.EndUpdate();
        }

        /// <summary>
        /// Needs a loaded edit file. Each clipboard row's first cell is taken as the ID and the
        /// cell in the last column as the new text. The same layout comes out of
        /// buttonCopyToClipboard_Click, whose last column is always the edit text.
        /// </summary>
        private void buttonPasteFromClipboard_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(m_EditFile))
            {
                return; // Edit must be present.
            }
            List<List<string>> valuesTable = ClipbardUtilities.GetRowsFromClipboard();
            if (valuesTable == null)
            {
                return;
            }
            if (valuesTable.Count == 0)
            {
                return; // No data found.
            }
            int columnCount = ClipbardUtilities.GetColumnCount(valuesTable);
            // With a single column there is no text column apart from the ID.
            if (columnCount <= 1)
            {
                return; // Too few columns.
            }
            CloseInlineEdit(true);
            foreach (List<string> row in valuesTable)
            {
                string id = (row.Count > 0) ? row[0] : null;
                // A row shorter than the column count gives null, which clears that item's text.
                string text = (row.Count >= columnCount) ? row[columnCount - 1] : null;

                // Rows whose ID matches no item, such as a header row, are skipped.
                CompareItem item = HoleCompareItem(id);
                if (item != null)
                {
                    item.EditText = text;
                }
            }
            UpdateListView();
            // The data is marked as changed even when no row matched.
            UpdateIsChanged(true);
        }

        /// <summary>
        /// A linear search that returns the first item whose FullTextId equals id exactly, case
        /// included, or null.
        /// </summary>
        private CompareItem HoleCompareItem(string id)
        {
            foreach (CompareItem compareItem in m_CompareItems)
            {
                if (compareItem.FullTextId == id)
                {
                    return compareItem;
                }                
            }
            return null; // Not found.
        }

        /// <summary>
        /// Copies all items, ignoring the filters, with a header row. The columns are ID, compare
        /// text when a compare file is loaded, and edit text.
        /// </summary>
        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(m_EditFile))
            {
                return; // Edit required.
            }
            
            bool hasCompare = !string.IsNullOrEmpty(m_CompareFile);

            List<List<string>> table = new List<List<string>>();
            List<string> headerRow = new List<string>();
            headerRow.Add("ID");
            if (hasCompare)
            {
                headerRow.Add("Compare text");
            }
            headerRow.Add("Text");
            table.Add(headerRow);
            foreach (CompareItem item in m_CompareItems)
            {
                List<string> row = new List<string>();
                row.Add(item.FullTextId);
                if (hasCompare)
                {
                    row.Add(item.CompareText);
                }
                row.Add(item.EditText);
                table.Add(row);
            }
            ClipbardUtilities.SetToClipboard(table); 
        }

        #endregion Private methods

        #region Private fields

        /// <summary>
        /// Non-empty only after a load with a compare path succeeded. It selects the column layout
        /// and the edit column index.
        /// </summary>
        private string m_CompareFile;
        private string m_EditFile;

        /// <summary>
        /// The same CompareItem objects hang on the list rows as Tag, so inline edits, pasting and
        /// Save all work on this one list.
        /// </summary>
        private List<CompareItem> m_CompareItems;

        /// <summary>
        /// The row being edited inline, or null. It is cleared before the list is rebuilt.
        /// </summary>
        private ListViewItem m_InlineEditItem;
        private Timer m_Timer;

        private bool m_IsChanged;
        private bool m_InComboBoxSelection;

        /// <summary>
        /// Shared by all instances and used only to allow one open editor.
        /// </summary>
        private static int m_InstanceCount; 
        #endregion Private fields

        #region Nested types

        /// <summary>
        /// Wraps a CultureInfo for the combo box, which shows each item through ToString. The
        /// display text is built on first use and cached in m_Name.
        /// </summary>
        internal sealed class DefaultCulture
        {
            public System.Globalization.CultureInfo Culture { get; private set; }

            private string m_Name;

            public DefaultCulture(System.Globalization.CultureInfo culture)
            {
                Culture = culture;
            }

            public override string ToString()
            {
                if (string.IsNullOrEmpty(m_Name))
                {
                    m_Name = this.Culture.EnglishName + " (" + this.Culture.NativeName + ")";
                }
                return m_Name;
            }
        }
        #endregion Nested types
    }
}
