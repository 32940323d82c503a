/*
 * Shows a fixed-size window listing the maximum feed, minimum feed and maximum depth, read from
 * static values on MainForm. They are read once, when the form is built, so an open window does
 * not update when those values change later.
 */
using System;
using System.Windows.Forms;

namespace GtoMove
{
    /// <summary>
    /// Status page which shows the maximum feed, the minimum feed and the maximum depth
    /// gathered while the G code program was played.
    /// </summary>
    public class status : Form
    {
        #region Fields

        private Label label1;
        private Label label2;
        private Label label3;
        private Label maxFeedLabel;
        private Label minFeedLabel;
        private Label maxDepthLabel;
        #endregion Fields

        #region Constructors

        public status()
        {
            this.InitializeComponent();
            // Formats with two decimals in the current culture, so 12.345 shows as 12.35, or 12,35
            // where the culture uses a decimal comma.
            this.maxFeedLabel.Text = MainForm.stat_max_feed.ToString("0.00") + " [mm/s]";
            this.minFeedLabel.Text = MainForm.stat_min_feed.ToString("0.00") + " [mm/s]";
            this.maxDepthLabel.Text = MainForm.stat_max_depth.ToString("0.00") + " [mm]";
        }

        #endregion Constructors

        #region Methods

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.maxFeedLabel = new System.Windows.Forms.Label();
            this.minFeedLabel = new System.Windows.Forms.Label();
            this.maxDepthLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Max. Feed";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 45);
            this.label2.Name = "label2";
            this.label2.Text = "Min. Feed";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 70);
            this.label3.Name = "label3";
            this.label3.Text = "Max. Depth";
            // 
            // maxFeedLabel
            // 
            this.maxFeedLabel.AutoSize = true;
            this.maxFeedLabel.Location = new System.Drawing.Point(120, 20);
            this.maxFeedLabel.Name = "maxFeedLabel";
            // 
            // minFeedLabel
            // 
            this.minFeedLabel.AutoSize = true;
            this.minFeedLabel.Location = new System.Drawing.Point(120, 45);
            this.minFeedLabel.Name = "minFeedLabel";
            // 
            // maxDepthLabel
            // 
            this.maxDepthLabel.AutoSize = true;
            this.maxDepthLabel.Location = new System.Drawing.Point(120, 70);
            this.maxDepthLabel.Name = "maxDepthLabel";
            // 
            // status
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(240, 105);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.maxFeedLabel);
            this.Controls.Add(this.minFeedLabel);
            this.Controls.Add(this.maxDepthLabel);
            this.ForeColor = System.Drawing.Color.Blue;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "status";
            this.Text = "G code Status";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods
    }
}
