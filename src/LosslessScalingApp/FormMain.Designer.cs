namespace LosslessScalingApp
{
    partial class FormMain
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.LabelScaleHotkey = new System.Windows.Forms.Label();
            this.LabelStatus = new System.Windows.Forms.Label();
            this.ButtonHelp = new System.Windows.Forms.Button();
            this.ButtonScaleDelayed = new System.Windows.Forms.Button();
            this.Hotkey = new System.Windows.Forms.TextBox();
            this.ComboScale = new System.Windows.Forms.ComboBox();
            this.CheckMultiDisplay = new System.Windows.Forms.CheckBox();
            this.TextScale = new System.Windows.Forms.TextBox();
            this.CheckForceResolution = new System.Windows.Forms.CheckBox();
            this.CheckClipCursor = new System.Windows.Forms.CheckBox();
            this.LabelScaleFactor = new System.Windows.Forms.Label();
            this.CheckUseSmoothing = new System.Windows.Forms.CheckBox();
            this.CheckHideCursor = new System.Windows.Forms.CheckBox();
            this.CheckCursorSpeed = new System.Windows.Forms.CheckBox();
            this.CheckAuto = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ComboAutoType = new System.Windows.Forms.ComboBox();
            this.ComboAlignment = new System.Windows.Forms.ComboBox();
            this.LabelAlignment = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelScaleHotkey
            // 
            this.LabelScaleHotkey.AutoSize = true;
            this.LabelScaleHotkey.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScaleHotkey.Location = new System.Drawing.Point(38, 43);
            this.LabelScaleHotkey.Name = "LabelScaleHotkey";
            this.LabelScaleHotkey.Size = new System.Drawing.Size(169, 37);
            this.LabelScaleHotkey.TabIndex = 4;
            this.LabelScaleHotkey.Text = "Scale Hotkey";
            // 
            // LabelStatus
            // 
            this.LabelStatus.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelStatus.Location = new System.Drawing.Point(38, 551);
            this.LabelStatus.Name = "LabelStatus";
            this.LabelStatus.Size = new System.Drawing.Size(640, 182);
            this.LabelStatus.TabIndex = 9;
            this.LabelStatus.Text = "Status: Idle";
            // 
            // ButtonHelp
            // 
            this.ButtonHelp.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonHelp.Location = new System.Drawing.Point(527, 738);
            this.ButtonHelp.Name = "ButtonHelp";
            this.ButtonHelp.Size = new System.Drawing.Size(151, 52);
            this.ButtonHelp.TabIndex = 12;
            this.ButtonHelp.Text = "Read me";
            this.ButtonHelp.UseVisualStyleBackColor = true;
            this.ButtonHelp.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // ButtonScaleDelayed
            // 
            this.ButtonScaleDelayed.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonScaleDelayed.Location = new System.Drawing.Point(491, 35);
            this.ButtonScaleDelayed.Name = "ButtonScaleDelayed";
            this.ButtonScaleDelayed.Size = new System.Drawing.Size(187, 52);
            this.ButtonScaleDelayed.TabIndex = 1;
            this.ButtonScaleDelayed.Text = "Scale In 5 sec.";
            this.ButtonScaleDelayed.UseVisualStyleBackColor = true;
            this.ButtonScaleDelayed.Click += new System.EventHandler(this.ButtonScaleDelayed_Click);
            // 
            // Hotkey
            // 
            this.Hotkey.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Hotkey.Location = new System.Drawing.Point(219, 40);
            this.Hotkey.Name = "Hotkey";
            this.Hotkey.ReadOnly = true;
            this.Hotkey.Size = new System.Drawing.Size(244, 43);
            this.Hotkey.TabIndex = 0;
            this.Hotkey.Text = "None";
            this.Hotkey.Enter += new System.EventHandler(this.Hotkey_Enter);
            this.Hotkey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Hotkey_KeyDown);
            this.Hotkey.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Hotkey_KeyUp);
            this.Hotkey.Leave += new System.EventHandler(this.Hotkey_Leave);
            // 
            // ComboScale
            // 
            this.ComboScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboScale.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboScale.Location = new System.Drawing.Point(174, 89);
            this.ComboScale.MaxLength = 4;
            this.ComboScale.Name = "ComboScale";
            this.ComboScale.Size = new System.Drawing.Size(134, 45);
            this.ComboScale.TabIndex = 3;
            this.ComboScale.SelectedIndexChanged += new System.EventHandler(this.ComboScale_SelectedIndexChanged);
            // 
            // CheckMultiDisplay
            // 
            this.CheckMultiDisplay.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CheckMultiDisplay.Location = new System.Drawing.Point(13, 89);
            this.CheckMultiDisplay.Name = "CheckMultiDisplay";
            this.CheckMultiDisplay.Size = new System.Drawing.Size(210, 41);
            this.CheckMultiDisplay.TabIndex = 8;
            this.CheckMultiDisplay.Text = "Multi-Display";
            this.CheckMultiDisplay.UseVisualStyleBackColor = true;
            this.CheckMultiDisplay.CheckedChanged += new System.EventHandler(this.CheckMultiDisplay_CheckedChanged);
            // 
            // TextScale
            // 
            this.TextScale.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextScale.Location = new System.Drawing.Point(326, 89);
            this.TextScale.MaxLength = 4;
            this.TextScale.Name = "TextScale";
            this.TextScale.Size = new System.Drawing.Size(92, 43);
            this.TextScale.TabIndex = 4;
            this.TextScale.Visible = false;
            this.TextScale.TextChanged += new System.EventHandler(this.TextScale_TextChanged);
            this.TextScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextScale_KeyPress);
            // 
            // CheckForceResolution
            // 
            this.CheckForceResolution.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckForceResolution.Location = new System.Drawing.Point(13, 150);
            this.CheckForceResolution.Name = "CheckForceResolution";
            this.CheckForceResolution.Size = new System.Drawing.Size(210, 41);
            this.CheckForceResolution.TabIndex = 6;
            this.CheckForceResolution.Text = "Force Resize";
            this.CheckForceResolution.UseVisualStyleBackColor = true;
            this.CheckForceResolution.CheckedChanged += new System.EventHandler(this.CheckForceResolution_CheckedChanged);
            // 
            // CheckClipCursor
            // 
            this.CheckClipCursor.Checked = true;
            this.CheckClipCursor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckClipCursor.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckClipCursor.Location = new System.Drawing.Point(339, 30);
            this.CheckClipCursor.Name = "CheckClipCursor";
            this.CheckClipCursor.Size = new System.Drawing.Size(210, 41);
            this.CheckClipCursor.TabIndex = 9;
            this.CheckClipCursor.Text = "Clip Cursor";
            this.CheckClipCursor.UseVisualStyleBackColor = true;
            this.CheckClipCursor.CheckedChanged += new System.EventHandler(this.CheckClipCursor_CheckedChanged);
            // 
            // LabelScaleFactor
            // 
            this.LabelScaleFactor.AutoSize = true;
            this.LabelScaleFactor.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelScaleFactor.Location = new System.Drawing.Point(6, 92);
            this.LabelScaleFactor.Name = "LabelScaleFactor";
            this.LabelScaleFactor.Size = new System.Drawing.Size(157, 37);
            this.LabelScaleFactor.TabIndex = 5;
            this.LabelScaleFactor.Text = "Scale Factor";
            // 
            // CheckUseSmoothing
            // 
            this.CheckUseSmoothing.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckUseSmoothing.Location = new System.Drawing.Point(13, 30);
            this.CheckUseSmoothing.Name = "CheckUseSmoothing";
            this.CheckUseSmoothing.Size = new System.Drawing.Size(210, 41);
            this.CheckUseSmoothing.TabIndex = 7;
            this.CheckUseSmoothing.Text = "Anti-Aliasing";
            this.CheckUseSmoothing.UseVisualStyleBackColor = true;
            this.CheckUseSmoothing.CheckedChanged += new System.EventHandler(this.CheckUseSmoothing_CheckedChanged);
            //
            // CheckHideCursor
            // 
            this.CheckHideCursor.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckHideCursor.Location = new System.Drawing.Point(339, 150);
            this.CheckHideCursor.Name = "CheckHideCursor";
            this.CheckHideCursor.Size = new System.Drawing.Size(210, 41);
            this.CheckHideCursor.TabIndex = 11;
            this.CheckHideCursor.Text = "Hide Cursor";
            this.CheckHideCursor.UseVisualStyleBackColor = true;
            this.CheckHideCursor.CheckedChanged += new System.EventHandler(this.CheckHideCursor_CheckedChanged);
            // 
            // CheckCursorSpeed
            // 
            this.CheckCursorSpeed.Checked = true;
            this.CheckCursorSpeed.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckCursorSpeed.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckCursorSpeed.Location = new System.Drawing.Point(339, 91);
            this.CheckCursorSpeed.Name = "CheckCursorSpeed";
            this.CheckCursorSpeed.Size = new System.Drawing.Size(210, 41);
            this.CheckCursorSpeed.TabIndex = 10;
            this.CheckCursorSpeed.Text = "Cursor Speed";
            this.CheckCursorSpeed.UseVisualStyleBackColor = true;
            this.CheckCursorSpeed.CheckedChanged += new System.EventHandler(this.CheckCursorSpeed_CheckedChanged);
            // 
            // CheckAuto
            // 
            this.CheckAuto.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CheckAuto.Location = new System.Drawing.Point(13, 30);
            this.CheckAuto.Name = "CheckAuto";
            this.CheckAuto.Size = new System.Drawing.Size(133, 41);
            this.CheckAuto.TabIndex = 2;
            this.CheckAuto.Text = "Auto";
            this.CheckAuto.UseVisualStyleBackColor = true;
            this.CheckAuto.CheckedChanged += new System.EventHandler(this.CheckAuto_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ComboAutoType);
            this.groupBox1.Controls.Add(this.ComboAlignment);
            this.groupBox1.Controls.Add(this.LabelAlignment);
            this.groupBox1.Controls.Add(this.LabelScaleFactor);
            this.groupBox1.Controls.Add(this.ComboScale);
            this.groupBox1.Controls.Add(this.CheckAuto);
            this.groupBox1.Controls.Add(this.TextScale);
            this.groupBox1.Location = new System.Drawing.Point(45, 107);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(633, 215);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ComboAutoType
            // 
            this.ComboAutoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAutoType.Enabled = false;
            this.ComboAutoType.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboAutoType.FormattingEnabled = true;
            this.ComboAutoType.Location = new System.Drawing.Point(174, 30);
            this.ComboAutoType.Name = "ComboAutoType";
            this.ComboAutoType.Size = new System.Drawing.Size(134, 45);
            this.ComboAutoType.TabIndex = 15;
            this.ComboAutoType.SelectedIndexChanged += new System.EventHandler(this.ComboAutoType_SelectedIndexChanged);
            // 
            // ComboAlignment
            // 
            this.ComboAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboAlignment.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboAlignment.FormattingEnabled = true;
            this.ComboAlignment.Location = new System.Drawing.Point(174, 146);
            this.ComboAlignment.Name = "ComboAlignment";
            this.ComboAlignment.Size = new System.Drawing.Size(134, 45);
            this.ComboAlignment.TabIndex = 5;
            this.ComboAlignment.SelectedIndexChanged += new System.EventHandler(this.ComboAlignment_SelectedIndexChanged);
            // 
            // LabelAlignment
            // 
            this.LabelAlignment.AutoSize = true;
            this.LabelAlignment.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAlignment.Location = new System.Drawing.Point(6, 149);
            this.LabelAlignment.Name = "LabelAlignment";
            this.LabelAlignment.Size = new System.Drawing.Size(140, 37);
            this.LabelAlignment.TabIndex = 14;
            this.LabelAlignment.Text = "Alignment";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.CheckUseSmoothing);
            this.groupBox2.Controls.Add(this.CheckMultiDisplay);
            this.groupBox2.Controls.Add(this.CheckClipCursor);
            this.groupBox2.Controls.Add(this.CheckCursorSpeed);
            this.groupBox2.Controls.Add(this.CheckHideCursor);
            this.groupBox2.Controls.Add(this.CheckForceResolution);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(45, 328);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(633, 209);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            // 
            // NotifyIcon
            // 
            this.NotifyIcon.BalloonTipText = "Just to let you know";
            this.NotifyIcon.BalloonTipTitle = "Lossless Scaling minimized to tray";
            this.NotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("NotifyIcon.Icon")));
            this.NotifyIcon.Text = "Lossless Scaling";
            this.NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(726, 818);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Hotkey);
            this.Controls.Add(this.ButtonScaleDelayed);
            this.Controls.Add(this.ButtonHelp);
            this.Controls.Add(this.LabelStatus);
            this.Controls.Add(this.LabelScaleHotkey);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Lossless Scaling";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelScaleHotkey;
        private System.Windows.Forms.Label LabelStatus;
        private System.Windows.Forms.Button ButtonHelp;
        private System.Windows.Forms.Button ButtonScaleDelayed;
        private System.Windows.Forms.TextBox Hotkey;
        private System.Windows.Forms.ComboBox ComboScale;
        private System.Windows.Forms.CheckBox CheckMultiDisplay;
        private System.Windows.Forms.TextBox TextScale;
        private System.Windows.Forms.CheckBox CheckForceResolution;
        private System.Windows.Forms.CheckBox CheckClipCursor;
        private System.Windows.Forms.Label LabelScaleFactor;
        private System.Windows.Forms.CheckBox CheckHideCursor;
        private System.Windows.Forms.CheckBox CheckCursorSpeed;
        private System.Windows.Forms.CheckBox CheckAuto;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox ComboAlignment;
        private System.Windows.Forms.Label LabelAlignment;
        private System.Windows.Forms.NotifyIcon NotifyIcon;
        private System.Windows.Forms.ComboBox ComboAutoType;
        private System.Windows.Forms.CheckBox CheckUseSmoothing;
    }
}
