/*
 * Edits the notes of one data source, with a list of notes above and the selected note's rich text
 * below. populateGrid loads the list. Selecting a row shows that note's text, and typing sets
 * bModified through TextChanged. SaveCurrentNote runs before the current note or data source is
 * replaced (selection change, New, reload, closing) so pending edits are written first. bOwnAction
 * mutes the event handlers while the code itself changes the controls, and EnableControls derives
 * which controls are usable from the data source and the current note.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.ds;
using belvitor.gui.tools;

namespace belvitor.gui.notes
{
	/// <summary>
	/// Notes of an object (category, process, workflow, contact, appointment, document): list and text.
	/// </summary>
	internal class NotesListPanel : UserControl
	{
		private IContainer components = null;
		private IBaseDS dataSrc;
		private Note curNote;
		/// <summary>
		/// While true, the selection, text and check-box handlers treat the change as coming from
		/// code and do not save or mark the note as modified.
		/// </summary>
		private bool bOwnAction = false;
		/// <summary>
		/// Set only by user edits in rtbNote. It is cleared after a save, a reload or a selection
		/// change.
		/// </summary>
		private bool bModified = false;

		private SplitContainer splitNotes;
		private ListView lvNotes;
		private ColumnHeader colText;
		private ColumnHeader colAdded;
		private ColumnHeader colAddedBy;
		private RichTextBox rtbNote;
		private Panel pnlButtons;
		private Button btnNew;
		private Button btnSave;
		private Button btnDelete;
		private CheckBox cbChecked;

		public NotesListPanel()
		{
			InitializeComponent();
			EnableControls();
		}

		#region populate
		/// <summary>
		/// Shows the notes of the data source (null clears the panel).
		/// </summary>
		internal void populateGrid(IBaseDS ds)
		{
			// Saves before dataSrc is replaced, because SaveCurrentNote writes through the dataSrc
			// field to the old source.
			SaveCurrentNote();
			dataSrc = ds;
			curNote = null;
			// Clearing the list and the text raises SelectedIndexChanged and TextChanged; the flag
			// keeps those handlers from saving or marking the note as modified.
			bOwnAction = true;
			try
			{
				lvNotes.Items.Clear();
				rtbNote.Clear();
				if (dataSrc != null)
				{
					foreach (Note note in dataSrc.GetDataList(false))
						AddNoteItem(note);
				}
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				// Runs even if loading fails, so the flags are reset and the controls match the
				// empty or partial list.
				bOwnAction = false;
				bModified = false;
				EnableControls();
			}
		}

		/// <summary>
		/// Saves a changed note before the screen closes.
		/// </summary>
		internal void formClosing()
		{
			try
			{
				SaveCurrentNote();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private ListViewItem AddNoteItem(Note note)
		{
			ListViewItem item = new ListViewItem(new string[] { note.ToString(), note.NoteAddedOn, note.NoteAddedBy });
			item.Tag = note;
			item.Checked = note.IsChecked;
			lvNotes.Items.Add(item);
			return item;
		}

		private void EnableControls()
		{
			// With no source or a read-only source, everything is disabled. With no current note,
			// only New is enabled.
			bool bEditable = dataSrc != null && dataSrc.IsDataEditable();
			btnNew.Enabled = bEditable;
			btnSave.Enabled = bEditable && curNote != null;
			btnDelete.Enabled = bEditable && curNote != null;
			cbChecked.Enabled = bEditable && curNote != null;
			rtbNote.ReadOnly = !bEditable || curNote == null;
		}
		#endregion

		#region edit
		private void lvNotes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction)
				return;
			try
			{
				// Saves while curNote still refers to the old note; otherwise the edits would be
				// lost when curNote changes.
				SaveCurrentNote();
				// Set after the save so loading the new text does not count as a user edit.
				bOwnAction = true;
				curNote = lvNotes.SelectedItems.Count > 0 ? (Note)lvNotes.SelectedItems[0].Tag : null;
				if (curNote == null)
					rtbNote.Clear();
				else
					SetNoteText(curNote.NoteRtf);
				// Runs while bOwnAction is true, so cbChecked_CheckedChanged returns without
				// saving.
				cbChecked.Checked = curNote != null && curNote.IsChecked;
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
			finally
			{
				bOwnAction = false;
				bModified = false;
				EnableControls();
			}
		}

		private void SetNoteText(string sNote)
		{
			// Content that begins with the RTF header loads as RTF; anything else, such as a plain
			// new-note title, loads as plain text.
			if (sNote.StartsWith(@"{\rtf"))
				rtbNote.Rtf = sNote;
			else
				rtbNote.Text = sNote;
		}

		private void rtbNote_TextChanged(object sender, EventArgs e)
		{
			if (!bOwnAction)
				bModified = true;
		}

		/// <summary>
		/// Stores the text of the note shown, if it was changed.
		/// </summary>
		private void SaveCurrentNote()
		{
			if (!bModified || curNote == null || dataSrc == null)
				return;
			bModified = false;
			SetNoteData(curNote, rtbNote.Text, rtbNote.Rtf);
			TableUtils.SetUserTimestamp(curNote, "ntModified", "ntModifiedBy", Globals.loggedUserID);
			dataSrc.SaveData(curNote);
			// For a process parent, the note's alert is replaced: the old one is deleted by
			// process and note ID, and a new one is built from the saved note.
			if (dataSrc.GetParent() is Process)
			{
				MessageUtils.DeleteProcessNoteAlert(((Process)dataSrc.GetParent()).prID, curNote.ntID);
				MessageUtils.CreateProcessNoteAlert((Process)dataSrc.GetParent(), curNote);
			}
			// Rows are matched by reference, and the row text is updated because the title can
			// change with the first line of the text.
			foreach (ListViewItem item in lvNotes.Items)
				if (item.Tag == curNote)
					item.Text = curNote.ToString();
		}

		/// <summary>
		/// Sets the title (first line of the text) and the content of a note.
		/// </summary>
		internal static void SetNoteData(Note note, string sText, string sRtf)
		{
			// Example: "  Call back\nabout invoice " trims to "Call back\nabout invoice"; the
			// newline is at index 9, so the title is "Call back". Text without a newline becomes
			// the whole title.
			string sTitle = sText.Trim();
			int iPos = sTitle.IndexOf('\n');
			note.ntText = iPos >= 0 ? sTitle.Substring(0, iPos).Trim() : sTitle;
			note.ntNotes = StringUtils.StringToBytes(sRtf);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			try
			{
				SaveCurrentNote();
				Note note = new Note();
				// The resource title serves as both title and content. It does not start with the
				// RTF header, so it later displays as plain text.
				SetNoteData(note, LangUtils.GetResString("newNoteTitle"), LangUtils.GetResString("newNoteTitle"));
				bool bPrivate, bSensData, bQuickArch;
				ParentUtils.GetParentPrivacyFlags(dataSrc.GetParent(), out bPrivate, out bSensData, out bQuickArch);
				note.ntPrivate = bPrivate;
				note.ntSensData = bSensData;
				note.ntQuickArch = bQuickArch;
				note.ntValid = true;
				TableUtils.SetUserTimestamp(note, "ntAdded", "ntAddedBy", Globals.loggedUserID);
				// The note is saved before it is listed. Selecting its row then loads it as
				// curNote, and SelectAll lets the first keystrokes replace the default title.
				dataSrc.SaveData(note);
				if (dataSrc.GetParent() is Process)
					MessageUtils.CreateProcessNoteAlert((Process)dataSrc.GetParent(), note);
				ListViewItem item = AddNoteItem(note);
				item.Selected = true;
				rtbNote.Focus();
				rtbNote.SelectAll();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				// Forces the save even when no edit was detected; SaveCurrentNote still needs a
				// current note and a data source.
				bModified = true;
				SaveCurrentNote();
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (curNote == null || !Globals.ShowQuestion(LangUtils.GetResString("areYouSure")))
				return;
			try
			{
				dataSrc.DeleteData(curNote);
				if (dataSrc.GetParent() is Process)
					MessageUtils.DeleteProcessNoteAlert(((Process)dataSrc.GetParent()).prID, curNote.ntID);
				// Cleared so the save at the start of populateGrid does not write the deleted note
				// back.
				bModified = false;
				populateGrid(dataSrc);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}

		private void cbChecked_CheckedChanged(object sender, EventArgs e)
		{
			// Skips changes made by code and clicks that match the note's stored state, so loading
			// a note never saves it.
			if (bOwnAction || curNote == null || curNote.IsChecked == cbChecked.Checked)
				return;
			try
			{
				if (cbChecked.Checked)
					TableUtils.SetUserTimestamp(curNote, "ntChecked", "ntCheckedBy", Globals.loggedUserID);
				else
				{
					// Unchecking clears the checked stamp and records who unchecked the note and
					// when.
					curNote.ntChecked = null;
					curNote.ntCheckedBy = null;
					TableUtils.SetUserTimestamp(curNote, "ntUnchecked", "ntUncheckedBy", Globals.loggedUserID);
				}
				dataSrc.SaveData(curNote);
			}
			catch (Exception ex)
			{
				Globals.ShowError(ex);
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.splitNotes = new System.Windows.Forms.SplitContainer();
			this.lvNotes = new System.Windows.Forms.ListView();
			this.colText = new System.Windows.Forms.ColumnHeader();
			this.colAdded = new System.Windows.Forms.ColumnHeader();
			this.colAddedBy = new System.Windows.Forms.ColumnHeader();
			this.rtbNote = new System.Windows.Forms.RichTextBox();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.cbChecked = new System.Windows.Forms.CheckBox();
			this.splitNotes.Panel1.SuspendLayout();
			this.splitNotes.Panel2.SuspendLayout();
			this.splitNotes.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitNotes
			// 
			this.splitNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitNotes.Location = new System.Drawing.Point(0, 0);
			this.splitNotes.Name = "splitNotes";
			this.splitNotes.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitNotes.Panel1.Controls.Add(this.lvNotes);
			this.splitNotes.Panel2.Controls.Add(this.rtbNote);
			this.splitNotes.Size = new System.Drawing.Size(400, 216);
			this.splitNotes.SplitterDistance = 100;
			this.splitNotes.TabIndex = 0;
			// 
			// lvNotes
			// 
			this.lvNotes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colText, this.colAdded, this.colAddedBy });
			this.lvNotes.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvNotes.FullRowSelect = true;
			this.lvNotes.HideSelection = false;
			this.lvNotes.MultiSelect = false;
			this.lvNotes.Name = "lvNotes";
			this.lvNotes.TabIndex = 0;
			this.lvNotes.View = System.Windows.Forms.View.Details;
			this.lvNotes.SelectedIndexChanged += new System.EventHandler(this.lvNotes_SelectedIndexChanged);
			this.colText.Text = "Note";
			this.colText.Width = 220;
			this.colAdded.Text = "Added";
			this.colAdded.Width = 80;
			this.colAddedBy.Text = "Added by";
			this.colAddedBy.Width = 80;
			// 
			// rtbNote
			// 
			this.rtbNote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbNote.Name = "rtbNote";
			this.rtbNote.TabIndex = 1;
			this.rtbNote.TextChanged += new System.EventHandler(this.rtbNote_TextChanged);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnNew);
			this.pnlButtons.Controls.Add(this.btnSave);
			this.pnlButtons.Controls.Add(this.btnDelete);
			this.pnlButtons.Controls.Add(this.cbChecked);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 216);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(400, 32);
			this.pnlButtons.TabIndex = 1;
			this.btnNew.Location = new System.Drawing.Point(3, 4);
			this.btnNew.Name = "btnNew";
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.TabIndex = 0;
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnSave.Location = new System.Drawing.Point(84, 4);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnDelete.Location = new System.Drawing.Point(165, 4);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.cbChecked.Location = new System.Drawing.Point(250, 6);
			this.cbChecked.Name = "cbChecked";
			this.cbChecked.Size = new System.Drawing.Size(120, 20);
			this.cbChecked.TabIndex = 3;
			this.cbChecked.Text = "Checked";
			this.cbChecked.CheckedChanged += new System.EventHandler(this.cbChecked_CheckedChanged);
			// 
			// NotesListPanel
			// 
			this.Controls.Add(this.splitNotes);
			this.Controls.Add(this.pnlButtons);
			this.Name = "NotesListPanel";
			this.Size = new System.Drawing.Size(400, 248);
			this.splitNotes.Panel1.ResumeLayout(false);
			this.splitNotes.Panel2.ResumeLayout(false);
			this.splitNotes.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
