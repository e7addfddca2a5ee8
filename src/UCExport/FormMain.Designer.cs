namespace UCExport
{
  partial class FormMain
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.labelHost = new System.Windows.Forms.Label();
      this.textBoxHost = new System.Windows.Forms.TextBox();
      this.labelUser = new System.Windows.Forms.Label();
      this.textBoxUser = new System.Windows.Forms.TextBox();
      this.labelPassword = new System.Windows.Forms.Label();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.labelPartner = new System.Windows.Forms.Label();
      this.textBoxPartner = new System.Windows.Forms.TextBox();
      this.labelMode = new System.Windows.Forms.Label();
      this.comboBoxMode = new System.Windows.Forms.ComboBox();
      this.buttonSignIn = new System.Windows.Forms.Button();
      this.buttonExport = new System.Windows.Forms.Button();
      this.labelId = new System.Windows.Forms.Label();
      this.numericUpDownId = new System.Windows.Forms.NumericUpDown();
      this.buttonShow = new System.Windows.Forms.Button();
      this.buttonDelete = new System.Windows.Forms.Button();
      this.buttonPurge = new System.Windows.Forms.Button();
      this.textBoxLog = new System.Windows.Forms.TextBox();
      this.openFileDialogCsv = new System.Windows.Forms.OpenFileDialog();
      this.SuspendLayout();
      this.labelHost.AutoSize = true;
      this.labelHost.Location = new System.Drawing.Point(12, 15);
      this.labelHost.Text = "Host address";
      this.textBoxHost.Location = new System.Drawing.Point(100, 12);
      this.textBoxHost.Name = "textBoxHost";
      this.textBoxHost.Size = new System.Drawing.Size(260, 20);
      this.labelUser.AutoSize = true;
      this.labelUser.Location = new System.Drawing.Point(12, 41);
      this.labelUser.Text = "User name";
      this.textBoxUser.Location = new System.Drawing.Point(100, 38);
      this.textBoxUser.Name = "textBoxUser";
      this.textBoxUser.Size = new System.Drawing.Size(260, 20);
      this.labelPassword.AutoSize = true;
      this.labelPassword.Location = new System.Drawing.Point(12, 67);
      this.labelPassword.Text = "Password";
      this.textBoxPassword.Location = new System.Drawing.Point(100, 64);
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.Size = new System.Drawing.Size(260, 20);
      this.textBoxPassword.UseSystemPasswordChar = true;
      this.labelPartner.AutoSize = true;
      this.labelPartner.Location = new System.Drawing.Point(12, 93);
      this.labelPartner.Text = "Partner";
      this.textBoxPartner.Location = new System.Drawing.Point(100, 90);
      this.textBoxPartner.Name = "textBoxPartner";
      this.textBoxPartner.Size = new System.Drawing.Size(260, 20);
      this.labelMode.AutoSize = true;
      this.labelMode.Location = new System.Drawing.Point(12, 119);
      this.labelMode.Text = "List mode";
      this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxMode.Location = new System.Drawing.Point(100, 116);
      this.comboBoxMode.Name = "comboBoxMode";
      this.buttonSignIn.Location = new System.Drawing.Point(285, 114);
      this.buttonSignIn.Name = "buttonSignIn";
      this.buttonSignIn.Text = "Sign in";
      this.buttonSignIn.Click += new System.EventHandler(this.buttonSignIn_Click);
      this.buttonExport.Enabled = false;
      this.buttonExport.Location = new System.Drawing.Point(12, 148);
      this.buttonExport.Name = "buttonExport";
      this.buttonExport.Text = "Export...";
      this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
      this.labelId.AutoSize = true;
      this.labelId.Location = new System.Drawing.Point(100, 153);
      this.labelId.Text = "Id";
      this.numericUpDownId.Location = new System.Drawing.Point(120, 150);
      this.numericUpDownId.Maximum = new decimal(new int[] { 2147483647, 0, 0, 0 });
      this.numericUpDownId.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.numericUpDownId.Name = "numericUpDownId";
      this.numericUpDownId.Size = new System.Drawing.Size(90, 20);
      this.buttonShow.Enabled = false;
      this.buttonShow.Location = new System.Drawing.Point(216, 148);
      this.buttonShow.Name = "buttonShow";
      this.buttonShow.Text = "Show";
      this.buttonShow.Click += new System.EventHandler(this.buttonShow_Click);
      this.buttonDelete.Enabled = false;
      this.buttonDelete.Location = new System.Drawing.Point(297, 148);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Text = "Delete";
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      this.buttonPurge.Enabled = false;
      this.buttonPurge.Location = new System.Drawing.Point(385, 148);
      this.buttonPurge.Name = "buttonPurge";
      this.buttonPurge.Text = "Purge";
      this.buttonPurge.Click += new System.EventHandler(this.buttonPurge_Click);
      this.textBoxLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
        | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.textBoxLog.Location = new System.Drawing.Point(12, 180);
      this.textBoxLog.Multiline = true;
      this.textBoxLog.Name = "textBoxLog";
      this.textBoxLog.ReadOnly = true;
      this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxLog.Size = new System.Drawing.Size(448, 208);
      this.openFileDialogCsv.Filter = "CSV files (*.csv)|*.csv";
      this.ClientSize = new System.Drawing.Size(472, 400);
      this.Controls.Add(this.labelHost);
      this.Controls.Add(this.textBoxHost);
      this.Controls.Add(this.labelUser);
      this.Controls.Add(this.textBoxUser);
      this.Controls.Add(this.labelPassword);
      this.Controls.Add(this.textBoxPassword);
      this.Controls.Add(this.labelPartner);
      this.Controls.Add(this.textBoxPartner);
      this.Controls.Add(this.labelMode);
      this.Controls.Add(this.comboBoxMode);
      this.Controls.Add(this.buttonSignIn);
      this.Controls.Add(this.buttonExport);
      this.Controls.Add(this.labelId);
      this.Controls.Add(this.numericUpDownId);
      this.Controls.Add(this.buttonShow);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonPurge);
      this.Controls.Add(this.textBoxLog);
      this.Name = "FormMain";
      this.Text = "UCExport";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.Label labelHost;
    private System.Windows.Forms.TextBox textBoxHost;
    private System.Windows.Forms.Label labelUser;
    private System.Windows.Forms.TextBox textBoxUser;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label labelPartner;
    private System.Windows.Forms.TextBox textBoxPartner;
    private System.Windows.Forms.Label labelMode;
    private System.Windows.Forms.ComboBox comboBoxMode;
    private System.Windows.Forms.Button buttonSignIn;
    private System.Windows.Forms.Button buttonExport;
    private System.Windows.Forms.Label labelId;
    private System.Windows.Forms.NumericUpDown numericUpDownId;
    private System.Windows.Forms.Button buttonShow;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.Button buttonPurge;
    private System.Windows.Forms.TextBox textBoxLog;
    private System.Windows.Forms.OpenFileDialog openFileDialogCsv;
  }
}
