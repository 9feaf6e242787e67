/*
 * Edits the settings of one field in a shared Hashtable, using keys ending in the field index.
 * LoadSettings fills the controls from stored values or defaults while bOwnAction keeps the change
 * handlers quiet. After loading, every user edit writes its key at once and raises DataChanged
 * with the field index.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using belvitor.db.dao;
using belvitor.db.model;
using belvitor.gui.events;
using belvitor.gui.settings;
using belvitor.gui.tools;

namespace belvitor.gui.custom.importexport.providers
{
	/// <summary>
	/// One row of the import/export dialogs editing the settings of field i: name, type, quote, trim, optional (and length
	/// for fixed-length files), kept in the provider's settings under sFieldName{i}, iFieldType{i}, sFieldQuote{i},
	/// sFieldTrim{i}, sFieldOpt{i}, iFieldLen{i}.
	/// </summary>
	internal class FieldSettingsPanel : UserControl
	{
		internal event DataChangedHandler DataChanged;

		private Hashtable hmSettings;
		/// <summary>
		/// Zero-based: keys use it as is ("sFieldName0"), while the label shows it plus one ("1.").
		/// </summary>
		private int iFieldIndex;
		private bool bFixedLength;
		/// <summary>
		/// True only inside LoadSettings, so setting control values there stores nothing and raises
		/// no DataChanged.
		/// </summary>
		private bool bOwnAction;

		private Label lblField;
		internal TextBox txtFieldName;
		internal ComboBox cmbFieldType;
		internal TextBox txtFieldQuote;
		internal ComboBox cmbFieldTrim;
		internal CheckBox cbFieldOpt;
		internal NumericUpDown txtFieldLen;

		internal FieldSettingsPanel(Hashtable hmSettings, int iFieldIndex, bool bFixedLength)
		{
			this.hmSettings = hmSettings;
			this.iFieldIndex = iFieldIndex;
			this.bFixedLength = bFixedLength;

			InitializeComponent();
			LoadSettings();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lblField = new Label();
			this.txtFieldName = new TextBox();
			this.cmbFieldType = new ComboBox();
			this.txtFieldQuote = new TextBox();
			this.cmbFieldTrim = new ComboBox();
			this.cbFieldOpt = new CheckBox();
			this.txtFieldLen = new NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldLen)).BeginInit();
			this.SuspendLayout();
			this.lblField.Location = new Point(2, 5);
			this.lblField.Size = new Size(28, 18);
			this.lblField.Text = (iFieldIndex + 1).ToString() + ".";
			this.txtFieldName.Location = new Point(32, 2);
			this.txtFieldName.Size = new Size(140, 20);
			this.txtFieldName.Name = "txtFieldName";
			this.txtFieldName.TextChanged += new EventHandler(this.txtFieldName_TextChanged);
			this.cmbFieldType.Location = new Point(176, 2);
			this.cmbFieldType.Size = new Size(120, 21);
			this.cmbFieldType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbFieldType.Name = "cmbFieldType";
			for (BaseDataType bdt = BaseDataType.TYPE_TEXT; bdt <= BaseDataType.TYPE_YES_NO; bdt++)
			{
				CustomDataType cdt = CacheDAO.GetCustomDataType(bdt);
				this.cmbFieldType.Items.Add(cdt != null ? cdt.ToString() : bdt.ToString());
			}
			this.cmbFieldType.SelectedIndexChanged += new EventHandler(this.cmbFieldType_SelectedIndexChanged);
			this.txtFieldQuote.Location = new Point(300, 2);
			this.txtFieldQuote.Size = new Size(24, 20);
			this.txtFieldQuote.MaxLength = 1;
			this.txtFieldQuote.Name = "txtFieldQuote";
			this.txtFieldQuote.TextChanged += new EventHandler(this.txtFieldQuote_TextChanged);
			this.cmbFieldTrim.Location = new Point(328, 2);
			this.cmbFieldTrim.Size = new Size(70, 21);
			this.cmbFieldTrim.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbFieldTrim.Items.AddRange(new object[] { "None", "Both", "Left", "Right" });
			this.cmbFieldTrim.Name = "cmbFieldTrim";
			this.cmbFieldTrim.SelectedIndexChanged += new EventHandler(this.cmbFieldTrim_SelectedIndexChanged);
			this.cbFieldOpt.Location = new Point(404, 3);
			this.cbFieldOpt.Size = new Size(80, 20);
			this.cbFieldOpt.Text = "Optional";
			this.cbFieldOpt.Name = "cbFieldOpt";
			this.cbFieldOpt.CheckedChanged += new EventHandler(this.cbFieldOpt_CheckedChanged);
			this.txtFieldLen.Location = new Point(488, 2);
			this.txtFieldLen.Size = new Size(55, 20);
			this.txtFieldLen.Minimum = 1;
			this.txtFieldLen.Maximum = 10000;
			this.txtFieldLen.Visible = bFixedLength;
			this.txtFieldLen.Name = "txtFieldLen";
			this.txtFieldLen.ValueChanged += new EventHandler(this.txtFieldLen_ValueChanged);
			this.Controls.AddRange(new Control[] { this.lblField, this.txtFieldName, this.cmbFieldType, this.txtFieldQuote,
				this.cmbFieldTrim, this.cbFieldOpt, this.txtFieldLen });
			this.Name = "FieldSettingsPanel";
			this.Size = new Size(550, 26);
			((System.ComponentModel.ISupportInitialize)(this.txtFieldLen)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Settings
		private void LoadSettings()
		{
			bOwnAction = true;
			string sIdx = iFieldIndex.ToString();
			// The default name counts from one: index 2 gives "Field3".
			txtFieldName.Text = ClientSettings.GetHashSetting(hmSettings, "sFieldName" + sIdx, "Field" + (iFieldIndex + 1).ToString());
			int iType = ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + sIdx, (int)BaseDataType.TYPE_TEXT);
			// The stored type is the combo position, one entry per BaseDataType from TYPE_TEXT to
			// TYPE_YES_NO; out-of-range values fall back to the first.
			cmbFieldType.SelectedIndex = (iType >= 0 && iType < cmbFieldType.Items.Count) ? iType : 0;
			txtFieldQuote.Text = ClientSettings.GetHashSetting(hmSettings, "sFieldQuote" + sIdx, "");
			int iTrim = ClientSettings.GetHashSettingInt(hmSettings, "sFieldTrim" + sIdx, 0);
			// Positions 0 to 3 are None, Both, Left and Right; any other stored value falls back
			// to None.
			cmbFieldTrim.SelectedIndex = (iTrim >= 0 && iTrim < 4) ? iTrim : 0;
			cbFieldOpt.Checked = ClientSettings.GetHashSettingBool(hmSettings, "sFieldOpt" + sIdx, false);
			if (bFixedLength)
			{
				// Lengths below 1 are raised to 1, the control's minimum.
				txtFieldLen.Value = Math.Max(1, ClientSettings.GetHashSettingInt(hmSettings, "iFieldLen" + sIdx, 10));
			}
			// store the shown defaults so the provider reads what the user sees
			ClientSettings.SetHashSetting(hmSettings, "sFieldName" + sIdx, txtFieldName.Text);
			// Quote, trim and optional are not written back here; they enter the table only once
			// the user changes them.
			ClientSettings.SetHashSettingInt(hmSettings, "iFieldType" + sIdx, cmbFieldType.SelectedIndex);
			if (bFixedLength)
			{
				ClientSettings.SetHashSettingInt(hmSettings, "iFieldLen" + sIdx, (int)txtFieldLen.Value);
			}
			bOwnAction = false;
		}

		/// <summary>
		/// Nothing happens when no handler is attached.
		/// </summary>
		private void OnDataChanged()
		{
			if (DataChanged != null)
			{
				DataChanged(this, new DataChangeEventArgs(iFieldIndex));
			}
		}
		#endregion

		#region Events
		private void txtFieldName_TextChanged(object sender, EventArgs e)
		{
			// Each handler below stores its one key and then raises DataChanged.
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sFieldName" + iFieldIndex, txtFieldName.Text);
			OnDataChanged();
		}

		private void cmbFieldType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingInt(hmSettings, "iFieldType" + iFieldIndex, cmbFieldType.SelectedIndex);
			OnDataChanged();
		}

		private void txtFieldQuote_TextChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSetting(hmSettings, "sFieldQuote" + iFieldIndex, txtFieldQuote.Text);
			OnDataChanged();
		}

		private void cmbFieldTrim_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingInt(hmSettings, "sFieldTrim" + iFieldIndex, cmbFieldTrim.SelectedIndex);
			OnDataChanged();
		}

		private void cbFieldOpt_CheckedChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingBool(hmSettings, "sFieldOpt" + iFieldIndex, cbFieldOpt.Checked);
			OnDataChanged();
		}

		private void txtFieldLen_ValueChanged(object sender, EventArgs e)
		{
			if (bOwnAction) return;
			ClientSettings.SetHashSettingInt(hmSettings, "iFieldLen" + iFieldIndex, (int)txtFieldLen.Value);
			OnDataChanged();
		}
		#endregion
	}
}
