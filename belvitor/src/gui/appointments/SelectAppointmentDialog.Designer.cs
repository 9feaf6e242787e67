namespace belvitor.gui.appointments
{
    partial class SelectAppointmentDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAppointmentDialog));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.gboxAppointments = new System.Windows.Forms.GroupBox();
            this.lstAppoints = new System.Windows.Forms.ListView();
            this.colStart = new System.Windows.Forms.ColumnHeader();
            this.colEnd = new System.Windows.Forms.ColumnHeader();
            this.colSubject = new System.Windows.Forms.ColumnHeader();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.pnlAppoints = new System.Windows.Forms.Panel();
            this.gboxFilter = new System.Windows.Forms.GroupBox();
            this.lstFilter = new System.Windows.Forms.CheckedListBox();
            this.calAppoints = new Pabo.Calendar.MonthCalendar();
            this.pnlButtons.SuspendLayout();
            this.gboxAppointments.SuspendLayout();
            this.pnlAppoints.SuspendLayout();
            this.gboxFilter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOk);
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gboxAppointments
            // 
            resources.ApplyResources(this.gboxAppointments, "gboxAppointments");
            this.gboxAppointments.Controls.Add(this.lstAppoints);
            this.gboxAppointments.Controls.Add(this.splitter1);
            this.gboxAppointments.Controls.Add(this.pnlAppoints);
            this.gboxAppointments.Name = "gboxAppointments";
            this.gboxAppointments.TabStop = false;
            // 
            // lstAppoints
            // 
            this.lstAppoints.AllowDrop = true;
            this.lstAppoints.BackColor = System.Drawing.Color.AntiqueWhite;
            resources.ApplyResources(this.lstAppoints, "lstAppoints");
            this.lstAppoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colStart,
            this.colEnd,
            this.colSubject});
            this.lstAppoints.FullRowSelect = true;
            this.lstAppoints.MultiSelect = false;
            this.lstAppoints.Name = "lstAppoints";
            this.lstAppoints.UseCompatibleStateImageBehavior = false;
            this.lstAppoints.View = System.Windows.Forms.View.Details;
            // 
            // colStart
            // 
            resources.ApplyResources(this.colStart, "colStart");
            // 
            // colEnd
            // 
            resources.ApplyResources(this.colEnd, "colEnd");
            // 
            // colSubject
            // 
            resources.ApplyResources(this.colSubject, "colSubject");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // pnlAppoints
            // 
            resources.ApplyResources(this.pnlAppoints, "pnlAppoints");
            this.pnlAppoints.Controls.Add(this.gboxFilter);
            this.pnlAppoints.Controls.Add(this.calAppoints);
            this.pnlAppoints.Name = "pnlAppoints";
            // 
            // gboxFilter
            // 
            resources.ApplyResources(this.gboxFilter, "gboxFilter");
            this.gboxFilter.Controls.Add(this.lstFilter);
            this.gboxFilter.Name = "gboxFilter";
            this.gboxFilter.TabStop = false;
            // 
            // lstFilter
            // 
            resources.ApplyResources(this.lstFilter, "lstFilter");
            this.lstFilter.CheckOnClick = true;
            this.lstFilter.FormattingEnabled = true;
            this.lstFilter.Name = "lstFilter";
            // 
            // calAppoints
            // 
            this.calAppoints.ActiveMonth.Month = 5;
            this.calAppoints.ActiveMonth.Year = 2008;
            this.calAppoints.AllowDrop = true;
            resources.ApplyResources(this.calAppoints, "calAppoints");
            this.calAppoints.BorderStyle = System.Windows.Forms.ButtonBorderStyle.Outset;
            this.calAppoints.Culture = new System.Globalization.CultureInfo("en-US");
            this.calAppoints.Footer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.calAppoints.Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.calAppoints.Header.TextColor = System.Drawing.Color.White;
            this.calAppoints.ImageList = null;
            this.calAppoints.MaxDate = System.DateTime.Today.AddYears(10);
            this.calAppoints.MinDate = new System.DateTime(1998, 5, 25, 12, 12, 5, 31);
            this.calAppoints.Month.BackgroundImage = null;
            this.calAppoints.Month.DateFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.calAppoints.Month.TextFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.calAppoints.Name = "calAppoints";
            this.calAppoints.SelectionMode = Pabo.Calendar.mcSelectionMode.MultiExtended;
            this.calAppoints.ShowWeeknumbers = true;
            this.calAppoints.Weekdays.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.calAppoints.Weeknumbers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            // 
            // SelectAppointmentDialog
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.gboxAppointments);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = null;
            this.MaximizeBox = false;
            this.Name = "SelectAppointmentDialog";
            this.ShowInTaskbar = false;
            this.pnlButtons.ResumeLayout(false);
            this.gboxAppointments.ResumeLayout(false);
            this.pnlAppoints.ResumeLayout(false);
            this.gboxFilter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.GroupBox gboxAppointments;
        private System.Windows.Forms.ListView lstAppoints;
        private System.Windows.Forms.ColumnHeader colStart;
        private System.Windows.Forms.ColumnHeader colEnd;
        private System.Windows.Forms.ColumnHeader colSubject;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel pnlAppoints;
        private System.Windows.Forms.GroupBox gboxFilter;
        private System.Windows.Forms.CheckedListBox lstFilter;
        private Pabo.Calendar.MonthCalendar calAppoints;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;


    }
}
