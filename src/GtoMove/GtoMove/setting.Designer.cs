using System;
using System.Windows.Forms;

namespace GtoMove
{
    /// <summary>
    /// Setting page which enables the user to set the maximum feed and depth per pass, to request a new program
    /// or feed file, and to set the machine pulse duration and steps per millimeter. If the user checks the inch
    /// checkbox, the metric-imperial flag is set to imperial.
    /// </summary>
    public class setting : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        private CheckBox inchbox;
        private TextBox feedBox;
        private TextBox DepthBox;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Button SETBtn;
        private Button ChangeProgramBtn;
        private Button setFeedBtn;
        private GroupBox groupBox6;
        private Label label26;
        private Label label25;
        private TextBox Steps_box;
        private TextBox Tpulse_box;
        private GroupBox groupBox1;
        private Button SetMaschPar_Btn;
        #endregion Fields

        #region Constructors

        public setting()
        {
            this.InitializeComponent();
            if (MainForm.inch_flag == 1)
                this.inchbox.Checked = true;
            else
                this.inchbox.Checked = false;
            if (MainForm.set_max_feed <= 0.0F)
                this.feedBox.Text = "Not Set";
            else
                this.feedBox.Text = MainForm.set_max_feed.ToString();
            if (MainForm.set_max_depth <= 0.0F)
                this.DepthBox.Text = "Not Set";
            else
                this.DepthBox.Text = MainForm.set_max_depth.ToString();
            this.Tpulse_box.Text = GtoMove.Properties.Settings.Default.tpuls.ToString();
            this.Steps_box.Text = GtoMove.Properties.Settings.Default.stps.ToString();
        }

        #endregion Constructors

        #region Methods

        private void inchbox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.inchbox.Checked) // inch checked
                MainForm.inch_flag = 1;
            else
                MainForm.inch_flag = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.inchbox = new System.Windows.Forms.CheckBox();
            this.feedBox = new System.Windows.Forms.TextBox();
            this.DepthBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.SETBtn = new System.Windows.Forms.Button();
            this.ChangeProgramBtn = new System.Windows.Forms.Button();
            this.setFeedBtn = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.Steps_box = new System.Windows.Forms.TextBox();
            this.Tpulse_box = new System.Windows.Forms.TextBox();
            this.SetMaschPar_Btn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox6.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // inchbox
            // 
            this.inchbox.AutoSize = true;
            this.inchbox.Location = new System.Drawing.Point(31, 142);
            this.inchbox.Name = "inchbox";
            this.inchbox.Size = new System.Drawing.Size(122, 17);
            this.inchbox.TabIndex = 0;
            this.inchbox.Text = "Dimensions: Imperial";
            this.inchbox.UseVisualStyleBackColor = true;
            this.inchbox.CheckedChanged += new System.EventHandler(this.inchbox_CheckedChanged);
            // 
            // feedBox
            // 
            this.feedBox.Location = new System.Drawing.Point(29, 101);
            this.feedBox.Name = "feedBox";
            this.feedBox.Size = new System.Drawing.Size(79, 20);
            this.feedBox.TabIndex = 1;
            // 
            // DepthBox
            // 
            this.DepthBox.Location = new System.Drawing.Point(29, 46);
            this.DepthBox.Name = "DepthBox";
            this.DepthBox.Size = new System.Drawing.Size(79, 20);
            this.DepthBox.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Feed";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(114, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "[mm/s]";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Max. Depth Pass";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(114, 51);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "[mm]";
            // 
            // SETBtn
            // 
            this.SETBtn.Location = new System.Drawing.Point(159, 15);
            this.SETBtn.Name = "SETBtn";
            this.SETBtn.Size = new System.Drawing.Size(80, 23);
            this.SETBtn.TabIndex = 7;
            this.SETBtn.Text = "SET";
            this.SETBtn.UseVisualStyleBackColor = true;
            this.SETBtn.Click += new System.EventHandler(this.SETBtn_Click);
            // 
            // ChangeProgramBtn
            // 
            this.ChangeProgramBtn.Location = new System.Drawing.Point(159, 44);
            this.ChangeProgramBtn.Name = "ChangeProgramBtn";
            this.ChangeProgramBtn.Size = new System.Drawing.Size(80, 23);
            this.ChangeProgramBtn.TabIndex = 8;
            this.ChangeProgramBtn.Text = "Change File";
            this.ChangeProgramBtn.UseVisualStyleBackColor = true;
            this.ChangeProgramBtn.Click += new System.EventHandler(this.ChangeProgramBtn_Click);
            // 
            // setFeedBtn
            // 
            this.setFeedBtn.Location = new System.Drawing.Point(159, 98);
            this.setFeedBtn.Name = "setFeedBtn";
            this.setFeedBtn.Size = new System.Drawing.Size(80, 23);
            this.setFeedBtn.TabIndex = 9;
            this.setFeedBtn.Text = "Set Feed File";
            this.setFeedBtn.UseVisualStyleBackColor = true;
            this.setFeedBtn.Click += new System.EventHandler(this.setFeedBtn_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.label26);
            this.groupBox6.Controls.Add(this.label25);
            this.groupBox6.Controls.Add(this.Steps_box);
            this.groupBox6.Controls.Add(this.Tpulse_box);
            this.groupBox6.Controls.Add(this.SetMaschPar_Btn);
            this.groupBox6.ForeColor = System.Drawing.Color.Blue;
            this.groupBox6.Location = new System.Drawing.Point(258, 2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(125, 165);
            this.groupBox6.TabIndex = 13;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Maschine Parameters";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(17, 79);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(97, 13);
            this.label26.TabIndex = 15;
            this.label26.Text = "Steps per millimeter";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(17, 22);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(98, 13);
            this.label25.TabIndex = 14;
            this.label25.Text = "Pusle Duration [uS]";
            // 
            // Steps_box
            // 
            this.Steps_box.Location = new System.Drawing.Point(20, 101);
            this.Steps_box.Name = "Steps_box";
            this.Steps_box.Size = new System.Drawing.Size(78, 20);
            this.Steps_box.TabIndex = 13;
            // 
            // Tpulse_box
            // 
            this.Tpulse_box.Location = new System.Drawing.Point(20, 46);
            this.Tpulse_box.Name = "Tpulse_box";
            this.Tpulse_box.Size = new System.Drawing.Size(78, 20);
            this.Tpulse_box.TabIndex = 12;
            // 
            // SetMaschPar_Btn
            // 
            this.SetMaschPar_Btn.Location = new System.Drawing.Point(20, 127);
            this.SetMaschPar_Btn.Name = "SetMaschPar_Btn";
            this.SetMaschPar_Btn.Size = new System.Drawing.Size(94, 23);
            this.SetMaschPar_Btn.TabIndex = 8;
            this.SetMaschPar_Btn.Text = "Set";
            this.SetMaschPar_Btn.UseMnemonic = false;
            this.SetMaschPar_Btn.UseVisualStyleBackColor = true;
            this.SetMaschPar_Btn.Click += new System.EventHandler(this.SetMaschPar_Btn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.DepthBox);
            this.groupBox1.Controls.Add(this.inchbox);
            this.groupBox1.Controls.Add(this.SETBtn);
            this.groupBox1.Controls.Add(this.setFeedBtn);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.ChangeProgramBtn);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.feedBox);
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(249, 165);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "G code parameters";
            // 
            // setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 177);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox6);
            this.ForeColor = System.Drawing.Color.Blue;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "setting";
            this.Text = "G code Setting";
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private void SETBtn_Click(object sender, EventArgs e)
        {
            bool result;
            float num;
            result = float.TryParse(this.feedBox.Text, out num);     // feed
            if (result && num > 0.0F) // if feed is valid
            {
                MainForm.set_max_feed = num;
                this.feedBox.Text = MainForm.set_max_feed.ToString();
            }
            else
                this.feedBox.Text = "Not Set";
            result = float.TryParse(this.DepthBox.Text, out num);     // depth
            if (result && num > 0.0F) // if depth is valid
            {
                MainForm.set_max_depth = num;
                this.DepthBox.Text = MainForm.set_max_depth.ToString();
            }
            else
                this.DepthBox.Text = "Not Set";
        }

        private void ChangeProgramBtn_Click(object sender, EventArgs e)
        {
            MainForm.formresult = 1;
            this.Close();
        }

        private void setFeedBtn_Click(object sender, EventArgs e)
        {
            MainForm.formresult = 2;
            this.Close();
        }

        private void SetMaschPar_Btn_Click(object sender, EventArgs e)
        {
            bool result;
            int num;
            result = int.TryParse(this.Tpulse_box.Text, out num);     // pulse duration
            if (!result)
            {
                this.Tpulse_box.Text = GtoMove.Properties.Settings.Default.tpuls.ToString();
                MainForm.Tpulse = GtoMove.Properties.Settings.Default.tpuls;
            }
            else
            {
                MainForm.Tpulse = num;
                this.Tpulse_box.Text = MainForm.Tpulse.ToString();
                GtoMove.Properties.Settings.Default.tpuls = num;
            }
            result = int.TryParse(this.Steps_box.Text, out num);     // steps per millimeter
            if (!result)
            {
                this.Steps_box.Text = GtoMove.Properties.Settings.Default.stps.ToString();
                MainForm.Steps = GtoMove.Properties.Settings.Default.stps;
            }
            else
            {
                MainForm.Steps = num;
                this.Steps_box.Text = MainForm.Steps.ToString();
                GtoMove.Properties.Settings.Default.stps = num;
            }
            GtoMove.Properties.Settings.Default.Save();
        }

        #endregion Methods
    }
}
