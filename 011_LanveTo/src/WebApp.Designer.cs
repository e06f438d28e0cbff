namespace LanveTo
{
    partial class WebApp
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
            this.webUser1 = new WebView.WebUser();
            this.SuspendLayout();
            // 
            // webUser1
            // 
            this.webUser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webUser1.Location = new System.Drawing.Point(2, 2);
            this.webUser1.Name = "webUser1";
            this.webUser1.NameApp = null;
            this.webUser1.Size = new System.Drawing.Size(780, 557);
            this.webUser1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.webUser1, "");
            // 
            // WebApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.webUser1);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "WebApp";
            this.ShowInTaskbar = true;
            this.Text = "Form1";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private WebView.WebUser webUser1;
    }
}
