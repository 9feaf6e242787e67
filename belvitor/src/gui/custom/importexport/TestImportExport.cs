/*
 * Previews a list of data objects in a read-only grid laid out by a settings table. The
 * constructor keeps the settings and data, builds the grid and hooks the Load handler. That
 * handler adds one text column per configured field and one row per data object, formatting each
 * cell through the custom data type set for its field.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace belvitor.gui.custom.importexport
{
	internal class TestImportExport : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView dataGridImpex;
		private System.ComponentModel.IContainer components;
		private System.Collections.Hashtable hmSettings;
		private System.Collections.ArrayList alData;
		internal TestImportExport(System.Collections.Hashtable hmSettings, System.Collections.ArrayList alData)
		{
			this.hmSettings = hmSettings;
			this.alData = alData;
			InitializeComponent();
			this.Icon = belvitor.gui.tools.ResUtils.GetApplicationIcon();
			// The grid is filled on Load, after InitializeComponent has created it.
			this.Load += new System.EventHandler(this.TestImportExport_Load);
		}

		private void TestImportExport_Load(object sender, EventArgs e)
		{
			try
			{

				// If no field count is set, it defaults to 0 and no columns are created.
				int iFieldsNumber = belvitor.gui.settings.ClientSettings.GetHashSettingInt(hmSettings, "iFieldsNumber", 0);
				for (int i=0 ; i<iFieldsNumber ; i++)
				{
					string sFieldName = belvitor.gui.settings.ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1));
					DataGridViewColumn dgvColumn = new DataGridViewTextBoxColumn();
					// Settings keys are zero-based but column names are one-based: field 0 becomes
					// column "Field1", headed by sFieldName0 or, if that is unset, "Field1".
					dgvColumn.Name = "Field" + (i+1);
					dgvColumn.HeaderText = sFieldName;
					dataGridImpex.Columns.Add(dgvColumn);
				}
				foreach (object o in alData)
				{
					int dgrIndex = dataGridImpex.Rows.Add();
					for (int i=0 ; i<iFieldsNumber ; i++)
					{
						belvitor.gui.settings.ClientSettings.GetHashSetting(hmSettings, "sFieldName" + i, "Field" + (i+1));
						// A missing type setting defaults to 0 before the cast; if no custom data
						// type is found, the cell stays empty.
						int dgElementPropertiesTypeId = belvitor.gui.settings.ClientSettings.GetHashSettingInt(hmSettings, "iFieldType" + i, 0);
						belvitor.db.model.CustomDataType cdt = belvitor.db.dao.CacheDAO.GetCustomDataType((belvitor.gui.tools.BaseDataType)dgElementPropertiesTypeId);
						if (cdt!= null)
						{
							// The value is read by its zero-based name, so i = 0 reads "Field0"
							// into column "Field1".
							object objFieldValue = belvitor.gui.tools.TableUtils.GetFieldValue(o, "Field" + i);
							dataGridImpex["Field" + (i+1), dgrIndex].Value = belvitor.gui.tools.CustomDataUtils.FormatObject(cdt.cdtGenType, cdt.cdtFormat, objFieldValue);
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Any exception stops the filling and keeps the rows added so far.
				belvitor.gui.tools.Globals.ShowError(exc);
			}
		}

		/// <summary>
		/// Libère les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestImportExport));
			this.dataGridImpex = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(this.dataGridImpex)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridImpex
			// 
			this.dataGridImpex.AllowUserToAddRows = false;
			this.dataGridImpex.AllowUserToDeleteRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.Linen;
			this.dataGridImpex.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridImpex.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			resources.ApplyResources(this.dataGridImpex, "dataGridImpex");
			this.dataGridImpex.Name = "dataGridImpex";
			this.dataGridImpex.ReadOnly = true;
			// 
			// TestImportExport
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridImpex);
			this.Name = "TestImportExport";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.dataGridImpex)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
