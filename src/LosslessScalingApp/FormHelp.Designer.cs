namespace LosslessScalingApp
{
    partial class FormHelp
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
            this.TextHelp = new System.Windows.Forms.TextBox();
            this.ButtonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // TextHelp
            // 
            this.TextHelp.BackColor = System.Drawing.SystemColors.Window;
            this.TextHelp.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TextHelp.Location = new System.Drawing.Point(38, 35);
            this.TextHelp.Multiline = true;
            this.TextHelp.Name = "TextHelp";
            this.TextHelp.ReadOnly = true;
            this.TextHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextHelp.Size = new System.Drawing.Size(640, 600);
            this.TextHelp.TabIndex = 0;
            this.TextHelp.TabStop = false;
            this.TextHelp.Text = "Scale Hotkey: click the box and press Ctrl, Alt and/or Shift together with a letter or F1-F24. " +
    "Pressing the hotkey anywhere scales the window in front, or unscales it.\r\n\r\n" +
    "Scale In 5 sec.: counts down and then scales the window in front, so switch to your game meanwhile. " +
    "While scaling the button reads Unscale.\r\n\r\n" +
    "Auto: picks the scale factor that fits the screen, as a whole number (Integer) or the nearest one (Nearest). " +
    "Scale Factor, Alignment and Force Resize are then unused.\r\n" +
    "Scale Factor: a preset, or Custom with your own factor such as 1.5.\r\n" +
    "Alignment: where the scaled image sits on the screen.\r\n" +
    "Force Resize: resizes the window to the size the factor needs.\r\n" +
    "Anti-Aliasing: smooths the scaled image instead of keeping sharp pixels.\r\n" +
    "Clip Cursor: keeps the cursor inside the scaled window.\r\n" +
    "Cursor Speed: matches the cursor speed to the scale factor.\r\n" +
    "Hide Cursor: hides the cursor while scaling.\r\n" +
    "Multi-Display: scales on the display the window is on.\r\n\r\n" +
    "Command line (two or more arguments start minimized and leave the saved settings alone):\r\n" +
    "-scaleFactor 1.5, -alignment top|center|bottom, -auto true|false, -autoType integer|nearest_neighbor, " +
    "-forceResize, -antiAliasing, -clipCursor, -cursorSpeed, -hideCursor, -multiDisplay true|false, " +
    "-path <program> with -args <its arguments> to start it, scale it and close with it, " +
    "-admin to restart as administrator.";
            // 
            // ButtonClose
            // 
            this.ButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonClose.Font = new System.Drawing.Font("Segoe UI", 10.125F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonClose.Location = new System.Drawing.Point(527, 650);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(151, 52);
            this.ButtonClose.TabIndex = 1;
            this.ButtonClose.Text = "Close";
            this.ButtonClose.UseVisualStyleBackColor = true;
            // 
            // FormHelp
            // 
            this.AcceptButton = this.ButtonClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(716, 730);
            this.Controls.Add(this.ButtonClose);
            this.Controls.Add(this.TextHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHelp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Read me";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TextHelp;
        private System.Windows.Forms.Button ButtonClose;
    }
}
