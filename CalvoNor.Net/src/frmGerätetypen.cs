/*
 * Edits the shared device-type table AllgemeineParameter.Kundentypen in a bound grid, where each
 * row may carry a list of attached designs (TauscherWrapper) whose product types and prices appear
 * in two extra unbound columns. Table events and button handlers set a shared change flag and
 * re-stamp a row's modified date by comparing the row against a snapshot taken when the form was
 * built. The alternative-price column is edited as "number currency" text and written back into
 * the first design's project data. On closing, pending edits are committed, and unsaved changes
 * bring up a Yes/No/Cancel prompt; saving serializes the whole table to its file. Opening a design
 * stores it for the caller and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CalvoNor.Net
{
	internal class frmGerätetypen : Form
	{
		private TauscherWrapper m_GewählerTauscher;
		/// <summary>
		/// Set by every table change event and by the design and price handlers. Only a successful
		/// Speichern clears it, and OnClosing relies on that to detect a failed save.
		/// </summary>
		private bool m_Changed;
		/// <summary>
		/// Becomes true after the first successful save and is not reset in this form, so callers
		/// can tell whether the file was written at least once.
		/// </summary>
		private bool m_WurdeGespeichert;
		/// <summary>
		/// Directory of the last file chosen in LadeAuslegung. It stays null until then and is
		/// passed with the configured save path to UIUtilities.HolePfad to pick the dialog's start
		/// directory.
		/// </summary>
		private string m_LetzterÖffnenpfad;
		private readonly string m_Kunde;
		/// <summary>
		/// Grid position of the alternative-price column. Both edit handlers compare against it so
		/// they react only to that column.
		/// </summary>
		private readonly int m_AlternativPreisColumnIndex;
		private readonly EnvironmentMode m_EnvironmentMode;

		/// <summary>
		///     Getter Gewählter Tauscher.
		/// </summary>
		public TauscherWrapper GewählterTyp => m_GewählerTauscher;

		public bool WurdeGespeichert => m_WurdeGespeichert;

		public bool NichtGespeicherteÄnderungenVorhanden => m_Changed;

		/// <summary>
		/// Opens the editor with no customer name in the title and the standard environment mode.
		/// </summary>
		public frmGerätetypen()
			: this(null, EnvironmentMode.Standard)
		{ }

		public frmGerätetypen(string kunde, EnvironmentMode environmentMode)
		{
			m_Kunde           = kunde;
			m_EnvironmentMode = environmentMode;

			InitializeComponent();
			// Bound after InitializeComponent, which only set the type. The grid therefore shows
			// the live shared table, and edits go straight into it.
			kundentypenDataTableBindingSource.DataSource = AllgemeineParameter.Kundentypen;

			var auslegungColumn = new DataGridViewTextBoxColumn
			{
				Name       = "Auslegung",
				HeaderCell = {Value = TextService.Get("frmKundenTypen.FixeAuslegung") },
				Width      = 200,
				ReadOnly   = true
			};
			// The designer adds seven columns (indices 0–6, the last being GEAENDERTAM). Inserting
			// at Count-1 = 6 puts Auslegung before the date column, and the next insert at 7
			// places AlternativPreis between them. The date column stays last, and
			// m_AlternativPreisColumnIndex becomes 7.
			dataGridViewGeräteTypen.Columns.Insert(dataGridViewGeräteTypen.Columns.Count - 1, auslegungColumn);

			var alternativPreisColumn = new DataGridViewTextBoxColumn
			{
				Name       = "AlternativPreis",
				HeaderCell = {Value = TextService.Get("frmKundenTypen.AlternativPreis") },
				Width      = 200,
				ReadOnly   = false
			};

			dataGridViewGeräteTypen.Columns.Insert(dataGridViewGeräteTypen.Columns.Count - 1, alternativPreisColumn);

			// These handlers fire for any change to the shared table, including the row moves and
			// insertions this form performs itself.
			AllgemeineParameter.Kundentypen.ColumnChanged += Kundentypen_ColumnChanged;
			AllgemeineParameter.Kundentypen.RowChanged    += Kundentypen_RowChanged;
			AllgemeineParameter.Kundentypen.RowDeleted    += Kundentypen_RowDeleted;

			ApplyTexts();

			dataGridViewGeräteTypen.SelectionChanged += dataGridViewGeräteTypen_SelectionChanged;
			dataGridViewGeräteTypen.MultiSelect      =  false;
			dataGridViewGeräteTypen.KeyDown          += dataGridViewGeräteTypen_KeyDown;

			dataGridViewGeräteTypen.CellBeginEdit += DataGridViewGeräteTypen_CellBeginEdit;
			dataGridViewGeräteTypen.CellEndEdit   += DataGridViewGeräteTypen_CellEndEdit;

			UpdateButtons();

			Load += frmKundentypen_Load;

			// Read after both inserts so the index reflects the final column order.
			m_AlternativPreisColumnIndex = alternativPreisColumn.Index;

			// LastModified is the table-wide time of the last save; the label stays hidden when
			// the table has none.
			if (AllgemeineParameter.Kundentypen.LastModified != null)
			{
				lblLetzteSpeicherung.Text = string.Format(TextService.Get("frmKundenTypen.LetzteÄnderung"), AllgemeineParameter.Kundentypen.LastModified.Value);
				lblLetzteSpeicherung.Visible = true;
			}
			else
			{
				lblLetzteSpeicherung.Visible = false;
			}

			// Snapshots each row in its Tag. AktualisiereZeitstempel later compares against this
			// snapshot to decide whether a row really differs from its state when the form opened.
			foreach (KundentypenRow row in AllgemeineParameter.Kundentypen.Rows)
			{
				row.Tag = new KundenTypVergleichsdaten(row);
			}
		}

		/// <summary>
		/// Turns the edited text back into a number and a currency for the first design of the row.
		/// It then redraws the row so the cell shows the formatted summary again instead of the
		/// typed text.
		/// </summary>
		private void DataGridViewGeräteTypen_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == m_AlternativPreisColumnIndex)
			{
				var row = dataGridViewGeräteTypen.Rows[e.RowIndex];
				var kundenTypenRow = ( (row.DataBoundItem as DataRowView)?.Row ) as KundentypenRow;
				if (kundenTypenRow == null)
				{
					return;
				}

				string text = dataGridViewGeräteTypen[e.ColumnIndex, e.RowIndex].Value as string;

				double alternativPreis;
				string währung = null;
				// An empty cell stores -1, which HoleAlternativPreis and CellBeginEdit treat as
				// having no alternative price.
				if (string.IsNullOrEmpty(text))
				{
					alternativPreis = -1;
				}
				else
				{
					var strings = text.Split(' ');

					// Only the first space-separated token is parsed, in the current culture; with
					// a German culture, "12,50 eur" gives 12.5. On failure the row is redrawn,
					// which discards the input without touching any data.
					if (double.TryParse(strings[0], NumberStyles.Any, CultureInfo.CurrentCulture, out alternativPreis) == false)
					{
						AktualisiereGeräteTypenZeile(row);
						return;
					}

					währung = HoleWährungVonText(text);
					// A missing or malformed currency token (e.g. "12,50 euro") falls back to the
					// currency already stored on the first design. The input is rejected only if
					// that is empty too.
					if (string.IsNullOrEmpty(währung))
					{
						währung = kundenTypenRow.TAUSCHERLISTE?.FirstOrDefault()?.Tauscher?.ProjektDaten?.Währung;
					}

					if (string.IsNullOrEmpty(währung))
					{
						MessageBox.Show(this, TextService.Get("Allgemein.KeineWährung"), "Winpoly.Net", MessageBoxButtons.OK);
						AktualisiereGeräteTypenZeile(row);
						return;
					}
				}

				// Only the first design in the list receives the value, although the cell displays
				// the prices of all designs.
				var erster = kundenTypenRow.TAUSCHERLISTE?.FirstOrDefault();
				if (erster != null)
				{
					erster.Tauscher.ProjektDaten.AlternativPreis = alternativPreis;
					erster.Tauscher.ProjektDaten.Währung         = währung;
				}

				// The timestamp check runs here explicitly because writing into the project data
				// changes no table column and so raises no RowChanged.
				m_Changed = true;
				AktualisiereZeitstempel(kundenTypenRow);
				AktualisiereGeräteTypenZeile(row);
			}
		}

		/// <summary>
		/// Returns the second token upper-cased when the text has exactly two space-separated parts
		/// and that part has three characters, e.g. "12,5 chf" gives "CHF". Inputs such as "12,5"
		/// or "12,5 sfr x" give null.
		/// </summary>
		private static string HoleWährungVonText(string text)
		{
			var strings = text.Split(' ');
			if (strings.Length != 2)
			{
				return null;
			}

			if (strings[1].Length != 3)
			{
				return null;
			}

			return strings[1].ToUpper(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Replaces the displayed summary with an editable "price currency" text joined by a normal
		/// space, which is what HoleWährungVonText splits on; the display text uses thin spaces
		/// instead. A negative or missing price starts the edit with an empty cell. Edits on rows
		/// not bound to a KundentypenRow are cancelled.
		/// </summary>
		private void DataGridViewGeräteTypen_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (e.ColumnIndex == m_AlternativPreisColumnIndex)
			{
				var row = dataGridViewGeräteTypen.Rows[e.RowIndex];
				var kundenTypenRow = ( (row.DataBoundItem as DataRowView)?.Row ) as KundentypenRow;
				if (kundenTypenRow == null)
				{
					e.Cancel = true;
					return;
				}

				var alternativPreis = kundenTypenRow.TAUSCHERLISTE?.FirstOrDefault()?.Tauscher?.ProjektDaten?.AlternativPreis;
				string preisMitEinheit = null;
				if (alternativPreis != null &&
				    alternativPreis.Value >= 0)
				{
					string zahl = alternativPreis.Value.ToString(CultureInfo.CurrentCulture);
					string einheit = " " + kundenTypenRow.TAUSCHERLISTE?.FirstOrDefault()?.Tauscher?.ProjektDaten.Währung;

					preisMitEinheit = zahl + einheit;
				}

				dataGridViewGeräteTypen[e.ColumnIndex, e.RowIndex].Value = preisMitEinheit;
			}
		}

		/// <summary>
		/// Ctrl+Up and Ctrl+Down move the selected row like the two move buttons. Setting Handled
		/// stops the grid from also moving the current cell.
		/// </summary>
		private void dataGridViewGeräteTypen_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode.Equals(Keys.Up) && e.Control)
			{
				MoveUp();
				e.Handled = true;
			}

			if (e.KeyCode.Equals(Keys.Down) && e.Control)
			{
				MoveDown();
				e.Handled = true;
			}
		}

		/// <summary>
		/// Moves a row by copying its values into a fresh row, removing the old row and inserting
		/// the copy one position higher. The removal and insertion raise RowDeleted and RowChanged,
		/// so the form counts as changed. It needs exactly one selected row and does nothing on the
		/// first row or the grid's new-entry row.
		/// </summary>
		private void MoveUp()
		{
			if (dataGridViewGeräteTypen.RowCount > 0 &&
			    dataGridViewGeräteTypen.SelectedRows.Count == 1)
			{
				var iIndex = dataGridViewGeräteTypen.SelectedCells[0].OwningRow.Index;

				if (iIndex == 0 || dataGridViewGeräteTypen.SelectedCells[0].OwningRow.IsNewRow)
				{
					return;
				}

				var row = AllgemeineParameter.Kundentypen.NewRow();
				row.ItemArray = AllgemeineParameter.Kundentypen[iIndex].ItemArray;
				AllgemeineParameter.Kundentypen.Rows.RemoveAt(iIndex);
				AllgemeineParameter.Kundentypen.Rows.InsertAt(row, iIndex - 1);
				// Reselects the moved row at its new position, so repeated Ctrl+Up keeps moving
				// the same entry.
				dataGridViewGeräteTypen.Rows[iIndex - 1].Selected = true;
			}
		}

		/// <summary>
		/// Returns false only when the selected row is the first; with no selection or several
		/// selected rows it reports true.
		/// </summary>
		private bool CanMoveUp()
		{
			if (dataGridViewGeräteTypen.RowCount > 0 &&
			    dataGridViewGeräteTypen.SelectedRows.Count == 1)
			{
				var iIndex = dataGridViewGeräteTypen.SelectedCells[0].OwningRow.Index;

				if (iIndex == 0)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The guard treats Count-2 as the last data row, the grid's last row being the new-entry
		/// row. For example, 5 data rows give Count 6, so index 4 cannot move down. Otherwise the
		/// row is rebuilt one position lower, as in MoveUp.
		/// </summary>
		private void MoveDown()
		{
			if (dataGridViewGeräteTypen.RowCount > 0 &&
			    dataGridViewGeräteTypen.SelectedRows.Count > 0)
			{
				var iIndex0 = dataGridViewGeräteTypen.Rows.Count;
				var iIndex = dataGridViewGeräteTypen.SelectedCells[0].OwningRow.Index;

				if (iIndex >= iIndex0 - 2)
				{
					return;
				}

				var row = AllgemeineParameter.Kundentypen.NewRow();
				row.ItemArray = AllgemeineParameter.Kundentypen[iIndex].ItemArray;
				AllgemeineParameter.Kundentypen.Rows.RemoveAt(iIndex);
				AllgemeineParameter.Kundentypen.Rows.InsertAt(row, iIndex + 1);

				dataGridViewGeräteTypen.Rows[iIndex + 1].Selected = true;
			}
		}

		/// <summary>
		/// Returns false only when the selection is exactly at index Count-2, the last data row.
		/// </summary>
		private bool CanMoveDown()
		{
			if (dataGridViewGeräteTypen.RowCount > 0 &&
			    dataGridViewGeräteTypen.SelectedRows.Count > 0)
			{
				var iIndex0 = dataGridViewGeräteTypen.Rows.Count;
				var iIndex = dataGridViewGeräteTypen.SelectedCells[0].OwningRow.Index;

				if (iIndex == iIndex0 - 2)
				{
					return false;
				}
			}

			return true;
		}

		private void Kundentypen_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			m_Changed = true;
		}

		/// <summary>
		/// Any row edit, insertion or move also re-stamps that row through AktualisiereZeitstempel.
		/// </summary>
		private void Kundentypen_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			m_Changed = true;

			AktualisiereZeitstempel((KundentypenRow)e.Row);
		}

		/// <summary>
		/// If the row's current values differ from the snapshot in Tag, or there is no snapshot,
		/// the row gets DateTime.Now; otherwise the snapshot's date is put back. Editing a field
		/// and then restoring it therefore keeps the old date. RowChanged is detached meanwhile
		/// because assigning GEAENDERTAM raises RowChanged again and would re-enter this method.
		/// </summary>
		private void AktualisiereZeitstempel(KundentypenRow kundenRow)
		{
			AllgemeineParameter.Kundentypen.RowChanged -= Kundentypen_RowChanged;
			var oldCopy = (KundenTypVergleichsdaten)kundenRow.Tag;
			if ((oldCopy == null) || !oldCopy.Equals(new KundenTypVergleichsdaten(kundenRow)))
			{
				kundenRow.GEAENDERTAM = DateTime.Now;
			}
			else
			{
				kundenRow.GEAENDERTAM = oldCopy.GeändertAm;
			}

			AllgemeineParameter.Kundentypen.RowChanged += Kundentypen_RowChanged;
		}

		/// <summary>
		/// Pending cell edits are committed first so they reach the table, raise its change events
		/// and set m_Changed before the prompt appears. Cancel keeps the form open and clears the
		/// design chosen for the caller; No closes without saving.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			dataGridViewGeräteTypen.EndEdit();
			dataGridViewGeräteTypen.CommitEdit(DataGridViewDataErrorContexts.Commit);
			var currencyManager = (CurrencyManager)dataGridViewGeräteTypen.BindingContext[dataGridViewGeräteTypen.DataSource, dataGridViewGeräteTypen.DataMember];
			currencyManager.EndCurrentEdit();

			base.OnClosing(e);
			if (!e.Cancel && m_Changed)
			{
				DialogResult result =
					MessageBox.Show(
									this,
									TextService.Get("Allgemein.SpeichernMeldung"),
									"Winpoly.Net",
									MessageBoxButtons.YesNoCancel);
				if (result == DialogResult.Cancel)
				{
					e.Cancel         = true;
					m_GewählerTauscher = null;
					return;
				}

				if (result == DialogResult.Yes)
				{
					Speichern();
					// A failed save keeps the dialog open and drops the chosen design, as Cancel does.
					if (m_Changed)
					{
						e.Cancel         = true;
						m_GewählerTauscher = null;
					}
				}
			}
		}

		/// <summary>
		/// Fills the two unbound columns once the grid has created its rows from the bound table.
		/// </summary>
		private void frmKundentypen_Load(object sender, EventArgs e)
		{
			RefreshZusatzspaltenSpalte();
		}

		/// <summary>
		/// Deleting and opening a design need a selected bound row with at least one design; adding
		/// a design needs only a selected bound row.
		/// </summary>
		private void UpdateButtons()
		{
			var selectedRow = HoleSelektiereKundenTypenRow();

			var tauscherWrapper = selectedRow?.TAUSCHERLISTE?.FirstOrDefault();
			buttonAuslegungLöschen.Enabled = ((selectedRow != null) && (tauscherWrapper != null));
			buttonAuslegungÖffnen.Enabled  = ((selectedRow != null) && (tauscherWrapper != null));
			buttonNeu.Enabled              = selectedRow != null;
			buttonNachUnten.Enabled        = CanMoveDown();
			buttonNachOben.Enabled         = CanMoveUp();
		}

		private void dataGridViewGeräteTypen_SelectionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		private void RefreshZusatzspaltenSpalte()
		{
			foreach (DataGridViewRow dataGridViewRow in dataGridViewGeräteTypen.Rows)
			{
				AktualisiereGeräteTypenZeile(dataGridViewRow);
			}
		}

		/// <summary>
		/// Fills Auslegung with the product types of all designs and AlternativPreis with one entry
		/// per design, each joined by ", ". Rows without a list, or with an empty list, get both
		/// cells cleared.
		/// </summary>
		private void AktualisiereGeräteTypenZeile(DataGridViewRow row)
		{
			var kundenTypenRow = ( (row.DataBoundItem as DataRowView)?.Row ) as KundentypenRow;
			if ((kundenTypenRow == null) || !kundenTypenRow.HatTAUSCHERLISTE() || (kundenTypenRow.TAUSCHERLISTE.Count == 0))
			{
				dataGridViewGeräteTypen["Auslegung", row.Index].Value       = null;
				dataGridViewGeräteTypen["AlternativPreis", row.Index].Value = null;
				return;
			}

			var produktBeschreibung = string.Join(", ", kundenTypenRow.TAUSCHERLISTE.Select(a => a.ProduktTyp));

			object[] alternativPreisListe = kundenTypenRow
			                                .TAUSCHERLISTE
			                                .Select(a => HoleAlternativPreis(a))
			                                .ToArray();
			var alternativPreisDescription = string.Join(", ", alternativPreisListe);

			dataGridViewGeräteTypen["Auslegung", row.Index].Value       = produktBeschreibung;
			dataGridViewGeräteTypen["AlternativPreis", row.Index].Value = alternativPreisDescription;
		}

		/// <summary>
		/// Builds "alternative (calculated)" for one design in the current culture, e.g. "12.5 EUR
		/// (13.2 EUR)" with a thin space (U+2009) before each currency. Each part is "---" when
		/// there is no project data, the alternative price is negative, or BerechnePreis returns
		/// null. Exceptions from BerechnePreis reach the caller.
		/// </summary>
		private object HoleAlternativPreis(TauscherWrapper tauscherWrapper)
		{
			string preisMitEinheit = "---";
			if ((tauscherWrapper.Tauscher.ProjektDaten != null) && (tauscherWrapper.Tauscher.ProjektDaten.AlternativPreis >= 0))
			{
				string zahl = tauscherWrapper.Tauscher.ProjektDaten.AlternativPreis.ToString(CultureInfo.CurrentCulture);
				string einheit = "\u2009" + tauscherWrapper.Tauscher.ProjektDaten.Währung;

				preisMitEinheit = zahl + einheit;
			}

			string berechneterPreis = "---";

			try
			{
				var produktPreis = tauscherWrapper.Tauscher.BerechnePreis();

				if (produktPreis != null)
				{
					berechneterPreis = produktPreis.Preis.ToString(CultureInfo.CurrentCulture) + "\u2009" + produktPreis.Währung;
				}
			}
			catch (Exception)
			{
				Console.WriteLine();
				throw;
			}
			return preisMitEinheit + " (" + berechneterPreis + ")";
		}

		private void Kundentypen_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			m_Changed = true;
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			Speichern();
		}

		/// <summary>
		///     Wird die Tabelle der Kundentypen auf Platte gespeichert, werden alle Ressourcen,
		///     die von der Tabelle referenziert werden entfernt. 
		/// </summary>
		private void Speichern()
		{
			// Only the first design of each row has its embedded document removed before writing.
			foreach (KundentypenRow row in AllgemeineParameter.Kundentypen)
			{
				var tauscherWrapper = row.TAUSCHERLISTE?.FirstOrDefault();
				tauscherWrapper?.Tauscher.LöscheEingebettetesDokument();
			}

			try
			{
				// On failure the message shows the exception's Data["File"] entry. m_Changed then
				// stays true, which OnClosing reads as a failed save.
				KundentypenDataTable.Serialize(AllgemeineParameter.Kundentypen, AllgemeineParameter.KundentypenFilename);
				m_WurdeGespeichert = true;
				m_Changed          = false;
			}
			catch (Exception e)
			{
				MessageBox.Show(TextService.Get("Fehlermeldungen.SchreibenKundentypen") + ":\r\n" + e.Data["File"].ToString(), "Winpoly.Net", MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// The title is the localized format filled with the customer name, which is null when the
		/// parameterless constructor was used.
		/// </summary>
		private void ApplyTexts()
		{
			string kunde = m_Kunde;
			Text = string.Format(TextService.Get("frmKundenTypen.Text"), kunde);
			kUNDTYPDataGridViewTextBoxColumn.HeaderText   = TextService.Get("frmKundenTypen.SpalteGerätetyp");
			bREITEDataGridViewTextBoxColumn.HeaderText    = TextService.Get("frmKundenTypen.SpalteBreite");
			hOEHEDataGridViewTextBoxColumn.HeaderText     = TextService.Get("frmKundenTypen.SpalteHöhe");
			aBZHOEHEDataGridViewTextBoxColumn.HeaderText  = TextService.Get("frmKundenTypen.SpalteAbzugHöhe");
			aBZBREITEDataGridViewTextBoxColumn.HeaderText = TextService.Get("frmKundenTypen.SpalteAbzugBreite");
			bEMERKUNGDataGridViewTextBoxColumn.HeaderText = TextService.Get("frmKundenTypen.SpalteBemerkung");

			bindingNavigatorMoveFirstItem.ToolTipText    = TextService.Get("frmKundenTypen.ToolZumAnfang");
			bindingNavigatorMovePreviousItem.ToolTipText = TextService.Get("frmKundenTypen.ToolRückwärts");
			bindingNavigatorPositionItem.ToolTipText     = TextService.Get("frmKundenTypen.ToolAktuellerKundentyp");
			bindingNavigatorMoveNextItem.ToolTipText     = TextService.Get("frmKundenTypen.ToolVorwärts");
			bindingNavigatorMoveLastItem.ToolTipText     = TextService.Get("frmKundenTypen.ToolZumEnde");
			bindingNavigatorAddNewItem.ToolTipText       = TextService.Get("frmKundenTypen.ToolNeuerKundentyp");
			bindingNavigatorDeleteItem.ToolTipText       = TextService.Get("frmKundenTypen.ToolKundentypEntfernen");
			toolStripButton1.ToolTipText                 = TextService.Get("frmKundenTypen.ToolSpeichern");

			bindingNavigator1.CountItemFormat = TextService.Get("frmKundenTypen.ToolVonAnzahl");

			buttonNeu.Text              = TextService.Get("frmKundenTypen.AuslegungAnhängen");
			buttonAuslegungLöschen.Text = TextService.Get("frmKundenTypen.AuslegungLöschen");
			buttonAuslegungÖffnen.Text  = TextService.Get("frmKundenTypen.AuslegungÖffnen");
			buttonNachOben.Text         = TextService.Get("frmKundenTypen.NachOben");
			buttonNachUnten.Text        = TextService.Get("frmKundenTypen.NachUnten");
		}

		/// <summary>
		/// Lets the user pick a design file for the selected row. Errors while loading are reported
		/// and end the handler, and a cancelled file dialog yields null and changes nothing.
		/// </summary>
		private void buttonNeu_Click(object sender, EventArgs e)
		{
			TauscherWrapper tauscherWrapper = null;
			var currentRow = HoleSelektierteKundenTypenDataGridViewRow();
			if (currentRow == null)
			{
				return;
			}

			try
			{
				tauscherWrapper = LadeAuslegung();
			}
			catch (Exception)
			{
				MessageBox.Show(TextService.Get("Allgemein.FehlerBeimLaden"), "Winpoly.Net", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (tauscherWrapper != null)
			{
				m_Changed = true;
				UpdateButtons();
				// The timestamp is checked explicitly because filling the existing design list
				// raises no table column event.
				AktualisiereZeitstempel(HoleSelektiereKundenTypenRow());
				AktualisiereGeräteTypenZeile(currentRow);
			}
		}

		/// <summary>
		/// Returns the data row behind the first selected grid row. It returns null when nothing is
		/// selected or that grid row has no bound item.
		/// </summary>
		private KundentypenRow HoleSelektiereKundenTypenRow()
		{
			KundentypenRow kundenTypenRow = null;
			if (dataGridViewGeräteTypen.SelectedRows.Count > 0)
			{
				var dataRowView = dataGridViewGeräteTypen.SelectedRows[0];
				if (dataRowView.DataBoundItem != null)
				{
					kundenTypenRow = ( (DataRowView)dataRowView.DataBoundItem ).Row as KundentypenRow;
				}
			}

			return kundenTypenRow;
		}

		private DataGridViewRow HoleSelektierteKundenTypenDataGridViewRow()
		{
			var dataGridViewRow = dataGridViewGeräteTypen.SelectedRows[0];
			if (dataGridViewRow.DataBoundItem != null)
			{
				return dataGridViewRow;
			}

			return null;
		}

		/// <summary>
		/// Removes the first design of the selected row. When the list becomes empty, the column is
		/// set to null so HatTAUSCHERLISTE reports no list. m_Changed is set even when there was no
		/// design to remove.
		/// </summary>
		private void buttonAuslegungLöschen_Click(object sender, EventArgs e)
		{
			var currentRow = HoleSelektierteKundenTypenDataGridViewRow();
			if (currentRow == null)
			{
				return;
			}

			var row = HoleSelektiereKundenTypenRow();
			var tauscherWrapper = row.TAUSCHERLISTE?.FirstOrDefault();
			if (tauscherWrapper != null)
			{
				row.TAUSCHERLISTE.Remove(tauscherWrapper);
				if (row.TAUSCHERLISTE.Count == 0)
				{
					row.SetTAUSCHERLISTENull();
				}
			}

			m_Changed = true;
			UpdateButtons();
			AktualisiereZeitstempel(HoleSelektiereKundenTypenRow());
			AktualisiereGeräteTypenZeile(currentRow);
		}

		/// <summary>
		/// Sets the OK result and hands the first design of the selected row to the caller through
		/// GewählterTyp. Close still runs OnClosing, where a cancelled save prompt clears that
		/// choice again.
		/// </summary>
		private void buttonAuslegungÖffnen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			var row = HoleSelektiereKundenTypenRow();
			var tauscherWrapper = row.TAUSCHERLISTE?.FirstOrDefault();

			m_GewählerTauscher = tauscherWrapper;
			Close();
		}

		/// <summary>
		/// Loads a design file into a product, computes its values, and makes the result the only
		/// design of the selected row, replacing any earlier ones. Returns null when no row is
		/// selected or the dialog is cancelled. If the file yields no product description, a
		/// wrapper with a null data object and product type is still stored.
		/// </summary>
		private TauscherWrapper LadeAuslegung()
		{
			var row = HoleSelektiereKundenTypenRow();
			if (row == null)
			{
				return null;
			}

			string datei = null;
			var openDlg = new OpenFileDialog
			{
				InitialDirectory = UIUtilities.HolePfad(m_LetzterÖffnenpfad, AllgemeineParameter.Einstellungen.Speicherpfad),
				Filter = UIUtilities.HoleAlleWinpolyDateienFilter()
			};
			if (openDlg.ShowDialog(this) == DialogResult.OK)
			{
				datei               = openDlg.FileName;
				m_LetzterÖffnenpfad = Path.GetDirectoryName(datei);
			}

			if (string.IsNullOrEmpty(datei) == false)
			{
				IProduktDatenObjekt produktDatenObjekt = null;
				string produktTyp = null;

				var produktBeschreibung = Utilities.HoleProduktBeschreibungVonDatei(datei);
				if (produktBeschreibung != null)
				{
					IProdukt produkt = produktBeschreibung.ErzeugeProdukt();
					produkt.Initialize(m_EnvironmentMode, null, new ProjektDaten() );

					produkt.Laden(datei, vorbelegenFürDebugging: false);

					try
					{
						// Calculation errors are ignored, so a design whose values cannot be
						// computed is still attached.
						produkt.HoleProduktControl().BerechneWerte(Fall.undef, true);
					}
					catch (Exception)
					{
					}					
					produktDatenObjekt = produkt.HoleDatenObjekt(true);
					produktTyp = produkt.HoleDatenObjekt(false).ProduktTyp;
				}

				var tauscherWrapper = new TauscherWrapper(produktDatenObjekt, produktTyp);

				if (!row.HatTAUSCHERLISTE())
				{
					row.TAUSCHERLISTE = new List<TauscherWrapper>();
				}

				row.TAUSCHERLISTE.Clear();
				row.TAUSCHERLISTE.Add(tauscherWrapper);
				return tauscherWrapper;
			}

			return null;
		}

		/// <summary>
		/// Close triggers OnClosing, so unsaved changes still bring up the save prompt.
		/// </summary>
		private void buttonSchliessen_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Inserts an empty row above the selection, or appends one when nothing usable is selected
		/// or the last data row is selected. An empty table gets no row from this button. For
		/// example, a selection at index 2 of 5 data rows inserts the new row at 2 and selects it,
		/// shifting the old row to 3.
		/// </summary>
		private void bindingNavigatorAddNewItem_Click(object sender, EventArgs e)
		{
			var kundentypenDataTable = AllgemeineParameter.Kundentypen;

			if (kundentypenDataTable.Count == 0)
			{
				return;
			}

			var iSelected = GetSelectedRowIndex();
			if (iSelected >= 0)
			{
				kundentypenDataTable.Rows.InsertAt(kundentypenDataTable.NewKundentypenRow(), iSelected);
				dataGridViewGeräteTypen.Rows[iSelected].Selected = true;
			}
			else
			{
				kundentypenDataTable.Rows.Add(kundentypenDataTable.NewKundentypenRow());
				dataGridViewGeräteTypen.Rows[kundentypenDataTable.Count - 1].Selected = true;
			}
		}

		/// <summary>
		/// Returns the selected row index, or -1 when there is no selection or the selection is the
		/// last data row (Count-2, counting the new-entry row).
		/// </summary>
		private int GetSelectedRowIndex()
		{
			var iSelected = -1;
			if (dataGridViewGeräteTypen.RowCount > 0 && dataGridViewGeräteTypen.SelectedRows.Count > 0)
			{
				var iIndex0 = dataGridViewGeräteTypen.Rows.Count;
				var iIndex  = dataGridViewGeräteTypen.SelectedCells[0].OwningRow.Index;
				if (iIndex == iIndex0 - 2)
				{
					return -1;
				}

				iSelected = iIndex;
			}

			return iSelected;
		}

		private void buttonNachOben_Click(object sender, EventArgs e)
		{
			MoveUp();
		}

		private void buttonNachUnten_Click(object sender, EventArgs e)
		{
			MoveDown();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets up the seven bound columns and the navigator. AddNewItem is null, so the
		/// navigator's add button has no built-in add behaviour and runs only
		/// bindingNavigatorAddNewItem_Click.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var dataGridViewCellStyle1 = new DataGridViewCellStyle();
			var dataGridViewCellStyle2 = new DataGridViewCellStyle();
			var dataGridViewCellStyle3 = new DataGridViewCellStyle();
			var resources = new ComponentResourceManager(typeof(frmGerätetypen));
			dataGridViewGeräteTypen            = new DataGridView();
			kUNDTYPDataGridViewTextBoxColumn   = new DataGridViewTextBoxColumn();
			bREITEDataGridViewTextBoxColumn    = new DataGridViewTextBoxColumn();
			hOEHEDataGridViewTextBoxColumn     = new DataGridViewTextBoxColumn();
			aBZHOEHEDataGridViewTextBoxColumn  = new DataGridViewTextBoxColumn();
			aBZBREITEDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			bEMERKUNGDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
			GEAENDERTAM                        = new DataGridViewTextBoxColumn();
			kundentypenDataTableBindingSource  = new BindingSource(components);
			bindingNavigator1                  = new BindingNavigator(components);
			bindingNavigatorCountItem          = new ToolStripLabel();
			bindingNavigatorDeleteItem         = new ToolStripButton();
			bindingNavigatorMoveFirstItem      = new ToolStripButton();
			bindingNavigatorMovePreviousItem   = new ToolStripButton();
			bindingNavigatorSeparator          = new ToolStripSeparator();
			bindingNavigatorPositionItem       = new ToolStripTextBox();
			bindingNavigatorSeparator1         = new ToolStripSeparator();
			bindingNavigatorMoveNextItem       = new ToolStripButton();
			bindingNavigatorMoveLastItem       = new ToolStripButton();
			bindingNavigatorSeparator2         = new ToolStripSeparator();
			bindingNavigatorAddNewItem         = new ToolStripButton();
			toolStripSeparator1                = new ToolStripSeparator();
			toolStripButton1                   = new ToolStripButton();
			toolStripSeparator                 = new ToolStripSeparator();
			openFileDialog1                    = new OpenFileDialog();
			bindingSource1                     = new BindingSource(components);
			buttonNeu                          = new Button();
			buttonAuslegungLöschen             = new Button();
			buttonAuslegungÖffnen              = new Button();
			buttonSchliessen                   = new Button();
			buttonNachOben                     = new Button();
			buttonNachUnten                    = new Button();
			lblLetzteSpeicherung               = new Label();
			((ISupportInitialize)dataGridViewGeräteTypen).BeginInit();
			((ISupportInitialize)kundentypenDataTableBindingSource).BeginInit();
			((ISupportInitialize)bindingNavigator1).BeginInit();
			bindingNavigator1.SuspendLayout();
			((ISupportInitialize)bindingSource1).BeginInit();
			SuspendLayout();
			// 
			// dataGridViewGeräteTypen
			// 
			dataGridViewGeräteTypen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dataGridViewGeräteTypen.AutoGenerateColumns = false;
			dataGridViewCellStyle1.Alignment          = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor          = SystemColors.Control;
			dataGridViewCellStyle1.Font               = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
			dataGridViewCellStyle1.ForeColor          = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode           = DataGridViewTriState.True;
			dataGridViewGeräteTypen.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewGeräteTypen.ColumnHeadersHeightSizeMode   = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewGeräteTypen.Columns.AddRange(new DataGridViewColumn[]
			{
				kUNDTYPDataGridViewTextBoxColumn,
				bREITEDataGridViewTextBoxColumn,
				hOEHEDataGridViewTextBoxColumn,
				aBZHOEHEDataGridViewTextBoxColumn,
				aBZBREITEDataGridViewTextBoxColumn,
				bEMERKUNGDataGridViewTextBoxColumn,
				GEAENDERTAM
			});
			dataGridViewGeräteTypen.DataSource = kundentypenDataTableBindingSource;
			dataGridViewCellStyle2.Alignment          = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor          = SystemColors.Window;
			dataGridViewCellStyle2.Font               = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor          = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode           = DataGridViewTriState.False;
			dataGridViewGeräteTypen.DefaultCellStyle = dataGridViewCellStyle2;
			dataGridViewGeräteTypen.Location         = new Point(12, 29);
			dataGridViewGeräteTypen.MultiSelect      = false;
			dataGridViewGeräteTypen.Name             = "dataGridViewGeräteTypen";
			dataGridViewCellStyle3.Alignment          = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor          = SystemColors.Control;
			dataGridViewCellStyle3.Font               = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle3.ForeColor          = SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode           = DataGridViewTriState.True;
			dataGridViewGeräteTypen.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			dataGridViewGeräteTypen.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dataGridViewGeräteTypen.Size          = new Size(1331, 509);
			dataGridViewGeräteTypen.TabIndex      = 0;
			// 
			// kUNDTYPDataGridViewTextBoxColumn
			// 
			kUNDTYPDataGridViewTextBoxColumn.DataPropertyName = "KUNDTYP";
			kUNDTYPDataGridViewTextBoxColumn.HeaderText       = "Gerätetyp";
			kUNDTYPDataGridViewTextBoxColumn.Name             = "kUNDTYPDataGridViewTextBoxColumn";
			kUNDTYPDataGridViewTextBoxColumn.Width            = 180;
			// 
			// bREITEDataGridViewTextBoxColumn
			// 
			bREITEDataGridViewTextBoxColumn.DataPropertyName = "BREITE";
			bREITEDataGridViewTextBoxColumn.HeaderText       = "Breite";
			bREITEDataGridViewTextBoxColumn.Name             = "bREITEDataGridViewTextBoxColumn";
			bREITEDataGridViewTextBoxColumn.Width            = 80;
			// 
			// hOEHEDataGridViewTextBoxColumn
			// 
			hOEHEDataGridViewTextBoxColumn.DataPropertyName = "HOEHE";
			hOEHEDataGridViewTextBoxColumn.HeaderText       = "Höhe";
			hOEHEDataGridViewTextBoxColumn.Name             = "hOEHEDataGridViewTextBoxColumn";
			hOEHEDataGridViewTextBoxColumn.Width            = 80;
			// 
			// aBZHOEHEDataGridViewTextBoxColumn
			// 
			aBZHOEHEDataGridViewTextBoxColumn.DataPropertyName = "ABZ_HOEHE";
			aBZHOEHEDataGridViewTextBoxColumn.HeaderText       = "Abzug Höhe";
			aBZHOEHEDataGridViewTextBoxColumn.Name             = "aBZHOEHEDataGridViewTextBoxColumn";
			aBZHOEHEDataGridViewTextBoxColumn.Width            = 80;
			// 
			// aBZBREITEDataGridViewTextBoxColumn
			// 
			aBZBREITEDataGridViewTextBoxColumn.DataPropertyName = "ABZ_BREITE";
			aBZBREITEDataGridViewTextBoxColumn.HeaderText       = "Abzug Breite";
			aBZBREITEDataGridViewTextBoxColumn.Name             = "aBZBREITEDataGridViewTextBoxColumn";
			aBZBREITEDataGridViewTextBoxColumn.Width            = 80;
			// 
			// bEMERKUNGDataGridViewTextBoxColumn
			// 
			bEMERKUNGDataGridViewTextBoxColumn.DataPropertyName = "BEMERKUNG";
			bEMERKUNGDataGridViewTextBoxColumn.HeaderText       = "Bemerkung";
			bEMERKUNGDataGridViewTextBoxColumn.Name             = "bEMERKUNGDataGridViewTextBoxColumn";
			bEMERKUNGDataGridViewTextBoxColumn.Width            = 200;
			// 
			// GEAENDERTAM
			// 
			GEAENDERTAM.DataPropertyName = "GEAENDERTAM";
			GEAENDERTAM.HeaderText       = "Geändert am";
			GEAENDERTAM.Name             = "GEAENDERTAM";
			GEAENDERTAM.ReadOnly         = true;
			GEAENDERTAM.Width            = 150;
			// 
			// kundentypenDataTableBindingSource
			// 
			kundentypenDataTableBindingSource.DataSource = typeof(KundentypenDataTable);
			// 
			// bindingNavigator1
			// 
			bindingNavigator1.AddNewItem    = null;
			bindingNavigator1.BindingSource = kundentypenDataTableBindingSource;
			bindingNavigator1.CountItem     = bindingNavigatorCountItem;
			bindingNavigator1.DeleteItem    = bindingNavigatorDeleteItem;
			bindingNavigator1.Items.AddRange(new ToolStripItem[]
			{
				bindingNavigatorMoveFirstItem,
				bindingNavigatorMovePreviousItem,
				bindingNavigatorSeparator,
				bindingNavigatorPositionItem,
				bindingNavigatorCountItem,
				bindingNavigatorSeparator1,
				bindingNavigatorMoveNextItem,
				bindingNavigatorMoveLastItem,
				bindingNavigatorSeparator2,
				bindingNavigatorAddNewItem,
				bindingNavigatorDeleteItem,
				toolStripSeparator1,
				toolStripButton1,
				toolStripSeparator
			});
			bindingNavigator1.Location         = new Point(0, 0);
			bindingNavigator1.MoveFirstItem    = bindingNavigatorMoveFirstItem;
			bindingNavigator1.MoveLastItem     = bindingNavigatorMoveLastItem;
			bindingNavigator1.MoveNextItem     = bindingNavigatorMoveNextItem;
			bindingNavigator1.MovePreviousItem = bindingNavigatorMovePreviousItem;
			bindingNavigator1.Name             = "bindingNavigator1";
			bindingNavigator1.PositionItem     = bindingNavigatorPositionItem;
			bindingNavigator1.Size             = new Size(1355, 26);
			bindingNavigator1.TabIndex         = 1;
			bindingNavigator1.Text             = "bindingNavigator1";
			// 
			// bindingNavigatorCountItem
			// 
			bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
			bindingNavigatorCountItem.Size = new Size(35, 23);
			bindingNavigatorCountItem.Text = "of {0}";
			// 
			// bindingNavigatorDeleteItem
			// 
			bindingNavigatorDeleteItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorDeleteItem.Image                      = (Image)resources.GetObject("bindingNavigatorDeleteItem.Image");
			bindingNavigatorDeleteItem.Name                       = "bindingNavigatorDeleteItem";
			bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorDeleteItem.Size                       = new Size(23, 23);
			bindingNavigatorDeleteItem.Text                       = "Kundentyp entfernen";
			// 
			// bindingNavigatorMoveFirstItem
			// 
			bindingNavigatorMoveFirstItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorMoveFirstItem.Image                      = (Image)resources.GetObject("bindingNavigatorMoveFirstItem.Image");
			bindingNavigatorMoveFirstItem.Name                       = "bindingNavigatorMoveFirstItem";
			bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorMoveFirstItem.Size                       = new Size(23, 23);
			bindingNavigatorMoveFirstItem.Text                       = "zum Anfang";
			// 
			// bindingNavigatorMovePreviousItem
			// 
			bindingNavigatorMovePreviousItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorMovePreviousItem.Image                      = (Image)resources.GetObject("bindingNavigatorMovePreviousItem.Image");
			bindingNavigatorMovePreviousItem.Name                       = "bindingNavigatorMovePreviousItem";
			bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorMovePreviousItem.Size                       = new Size(23, 23);
			bindingNavigatorMovePreviousItem.Text                       = "rückwärts";
			// 
			// bindingNavigatorSeparator
			// 
			bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
			bindingNavigatorSeparator.Size = new Size(6, 26);
			// 
			// bindingNavigatorPositionItem
			// 
			bindingNavigatorPositionItem.AccessibleName = "Position";
			bindingNavigatorPositionItem.AutoSize       = false;
			bindingNavigatorPositionItem.Font           = new Font("Segoe UI", 9F);
			bindingNavigatorPositionItem.Name           = "bindingNavigatorPositionItem";
			bindingNavigatorPositionItem.Size           = new Size(50, 26);
			bindingNavigatorPositionItem.Text           = "0";
			bindingNavigatorPositionItem.ToolTipText    = "aktueller Kundentyp";
			// 
			// bindingNavigatorSeparator1
			// 
			bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
			bindingNavigatorSeparator1.Size = new Size(6, 26);
			// 
			// bindingNavigatorMoveNextItem
			// 
			bindingNavigatorMoveNextItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorMoveNextItem.Image                      = (Image)resources.GetObject("bindingNavigatorMoveNextItem.Image");
			bindingNavigatorMoveNextItem.Name                       = "bindingNavigatorMoveNextItem";
			bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorMoveNextItem.Size                       = new Size(23, 23);
			bindingNavigatorMoveNextItem.Text                       = "vorwärts";
			// 
			// bindingNavigatorMoveLastItem
			// 
			bindingNavigatorMoveLastItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorMoveLastItem.Image                      = (Image)resources.GetObject("bindingNavigatorMoveLastItem.Image");
			bindingNavigatorMoveLastItem.Name                       = "bindingNavigatorMoveLastItem";
			bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorMoveLastItem.Size                       = new Size(23, 23);
			bindingNavigatorMoveLastItem.Text                       = "zum Ende";
			// 
			// bindingNavigatorSeparator2
			// 
			bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
			bindingNavigatorSeparator2.Size = new Size(6, 26);
			// 
			// bindingNavigatorAddNewItem
			// 
			bindingNavigatorAddNewItem.DisplayStyle               = ToolStripItemDisplayStyle.Image;
			bindingNavigatorAddNewItem.Image                      = (Image)resources.GetObject("bindingNavigatorAddNewItem.Image");
			bindingNavigatorAddNewItem.Name                       = "bindingNavigatorAddNewItem";
			bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
			bindingNavigatorAddNewItem.Size                       = new Size(23, 23);
			bindingNavigatorAddNewItem.Text                       = "neuer Kundentyp";
			bindingNavigatorAddNewItem.Click                      += bindingNavigatorAddNewItem_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 26);
			// 
			// toolStripButton1
			// 
			toolStripButton1.DisplayStyle          = ToolStripItemDisplayStyle.Image;
			toolStripButton1.Image                 = (Image)resources.GetObject("toolStripButton1.Image");
			toolStripButton1.ImageTransparentColor = Color.Magenta;
			toolStripButton1.Name                  = "toolStripButton1";
			toolStripButton1.Size                  = new Size(23, 23);
			toolStripButton1.Text                  = "toolStripButton1";
			toolStripButton1.Click                 += toolStripButton1_Click;
			// 
			// toolStripSeparator
			// 
			toolStripSeparator.Name = "toolStripSeparator";
			toolStripSeparator.Size = new Size(6, 26);
			// 
			// openFileDialog1
			// 
			openFileDialog1.FileName = "openFileDialog1";
			// 
			// buttonNeu
			// 
			buttonNeu.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonNeu.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonNeu.Location                = new Point(12, 544);
			buttonNeu.Name                    = "buttonNeu";
			buttonNeu.Size                    = new Size(157, 25);
			buttonNeu.TabIndex                = 2;
			buttonNeu.Text                    = "Auslegung hinzufügen";
			buttonNeu.UseVisualStyleBackColor = true;
			buttonNeu.Click                   += buttonNeu_Click;
			// 
			// buttonAuslegungLöschen
			// 
			buttonAuslegungLöschen.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonAuslegungLöschen.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonAuslegungLöschen.Location                = new Point(175, 544);
			buttonAuslegungLöschen.Name                    = "buttonAuslegungLöschen";
			buttonAuslegungLöschen.Size                    = new Size(157, 25);
			buttonAuslegungLöschen.TabIndex                = 2;
			buttonAuslegungLöschen.Text                    = "Auslegung löschen";
			buttonAuslegungLöschen.UseVisualStyleBackColor = true;
			buttonAuslegungLöschen.Click                   += buttonAuslegungLöschen_Click;
			// 
			// buttonAuslegungÖffnen
			// 
			buttonAuslegungÖffnen.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonAuslegungÖffnen.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonAuslegungÖffnen.Location                = new Point(338, 544);
			buttonAuslegungÖffnen.Name                    = "buttonAuslegungÖffnen";
			buttonAuslegungÖffnen.Size                    = new Size(157, 25);
			buttonAuslegungÖffnen.TabIndex                = 3;
			buttonAuslegungÖffnen.Text                    = "Auslegung öffnen";
			buttonAuslegungÖffnen.UseVisualStyleBackColor = true;
			buttonAuslegungÖffnen.Click                   += buttonAuslegungÖffnen_Click;
			// 
			// buttonSchliessen
			// 
			buttonSchliessen.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonSchliessen.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonSchliessen.Location                = new Point(1186, 544);
			buttonSchliessen.Name                    = "buttonSchliessen";
			buttonSchliessen.Size                    = new Size(157, 25);
			buttonSchliessen.TabIndex                = 3;
			buttonSchliessen.Text                    = "Schließen";
			buttonSchliessen.UseVisualStyleBackColor = true;
			buttonSchliessen.Click                   += buttonSchliessen_Click;
			// 
			// buttonNachOben
			// 
			buttonNachOben.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonNachOben.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonNachOben.Location                = new Point(528, 544);
			buttonNachOben.Name                    = "buttonNachOben";
			buttonNachOben.Size                    = new Size(157, 25);
			buttonNachOben.TabIndex                = 3;
			buttonNachOben.Text                    = "Nach oben";
			buttonNachOben.UseVisualStyleBackColor = true;
			buttonNachOben.Click                   += buttonNachOben_Click;
			// 
			// buttonNachUnten
			// 
			buttonNachUnten.Anchor                  = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonNachUnten.Font                    = new Font("Microsoft Sans Serif", 9.75F);
			buttonNachUnten.Location                = new Point(691, 544);
			buttonNachUnten.Name                    = "buttonNachUnten";
			buttonNachUnten.Size                    = new Size(157, 25);
			buttonNachUnten.TabIndex                = 3;
			buttonNachUnten.Text                    = "Nach unten";
			buttonNachUnten.UseVisualStyleBackColor = true;
			buttonNachUnten.Click                   += buttonNachUnten_Click;
			// 
			// lblLetzteSpeicherung
			// 
			lblLetzteSpeicherung.Anchor   = AnchorStyles.Bottom | AnchorStyles.Left;
			lblLetzteSpeicherung.AutoSize = true;
			lblLetzteSpeicherung.Font     = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblLetzteSpeicherung.Location = new Point(854, 547);
			lblLetzteSpeicherung.Name     = "lblLetzteSpeicherung";
			lblLetzteSpeicherung.Size     = new Size(140, 16);
			lblLetzteSpeicherung.TabIndex = 4;
			lblLetzteSpeicherung.Text     = "Letzte Speicherung: ---";
			// 
			// frmGerätetypen
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode       = AutoScaleMode.Dpi;
			ClientSize          = new Size(1355, 572);
			Controls.Add(lblLetzteSpeicherung);
			Controls.Add(buttonAuslegungLöschen);
			Controls.Add(buttonNeu);
			Controls.Add(buttonNachUnten);
			Controls.Add(buttonNachOben);
			Controls.Add(buttonAuslegungÖffnen);
			Controls.Add(buttonSchliessen);
			Controls.Add(bindingNavigator1);
			Controls.Add(dataGridViewGeräteTypen);
			Icon          = (Icon)resources.GetObject("$this.Icon");
			MinimumSize   = new Size(1371, 610);
			Name          = "frmGerätetypen";
			ShowInTaskbar = false;
			Text          = "Gerätetypen verwalten";
			((ISupportInitialize)dataGridViewGeräteTypen).EndInit();
			((ISupportInitialize)kundentypenDataTableBindingSource).EndInit();
			((ISupportInitialize)bindingNavigator1).EndInit();
			bindingNavigator1.ResumeLayout(false);
			bindingNavigator1.PerformLayout();
			((ISupportInitialize)bindingSource1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		private IContainer components;
		private DataGridView dataGridViewGeräteTypen;
		private BindingSource kundentypenDataTableBindingSource;
		private BindingNavigator bindingNavigator1;
		private ToolStripButton bindingNavigatorAddNewItem;
		private ToolStripLabel bindingNavigatorCountItem;
		private ToolStripButton bindingNavigatorDeleteItem;
		private ToolStripButton bindingNavigatorMoveFirstItem;
		private ToolStripButton bindingNavigatorMovePreviousItem;
		private ToolStripSeparator bindingNavigatorSeparator;
		private ToolStripTextBox bindingNavigatorPositionItem;
		private ToolStripSeparator bindingNavigatorSeparator1;
		private ToolStripButton bindingNavigatorMoveNextItem;
		private ToolStripButton bindingNavigatorMoveLastItem;
		private ToolStripSeparator bindingNavigatorSeparator2;
		private OpenFileDialog openFileDialog1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButton1;
		private BindingSource bindingSource1;
		private Button buttonNeu;
		private Button buttonAuslegungLöschen;
		private Button buttonAuslegungÖffnen;
		private ToolStripSeparator toolStripSeparator;
		private Button buttonSchliessen;
		private Button buttonNachOben;
		private Button buttonNachUnten;
		private Label lblLetzteSpeicherung;
		private DataGridViewTextBoxColumn kUNDTYPDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn bREITEDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn hOEHEDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn aBZHOEHEDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn aBZBREITEDataGridViewTextBoxColumn;
		private DataGridViewTextBoxColumn bEMERKUNGDataGridViewTextBoxColumn;
		/// <summary>
		/// Read-only in the grid; the dates it shows are written by AktualisiereZeitstempel.
		/// </summary>
		private DataGridViewTextBoxColumn GEAENDERTAM;
	}
}
