/*
 * Shows a small fixed-size window with the program name and the version number of the assembly
 * that contains this form.
 */
using System;
using System.Windows.Forms;

namespace GtoMove
{
    /// <summary>
    /// About page which names the program and its version.
    /// </summary>
    public class About : Form
    {
        #region Fields

        private Label nameLabel;
        private Label versionLabel;
        #endregion Fields

        #region Constructors

        public About()
        {
            this.InitializeComponent();
            // This runs after InitializeComponent because the label exists only after that call;
            // the text is read once, when the form is built.
            this.versionLabel.Text = "Version " + typeof(About).Assembly.GetName().Version.ToString();
        }

        #endregion Constructors

        #region Methods

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(20, 20);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "G code Editor";
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Location = new System.Drawing.Point(20, 45);
            this.versionLabel.Name = "versionLabel";
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 80);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.versionLabel);
            this.ForeColor = System.Drawing.Color.Blue;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods
    }
}
