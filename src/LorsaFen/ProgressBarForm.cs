using Bunifu.Framework.UI;
using MetroFramework.Controls;
using System.ComponentModel;
using System.Windows.Forms;

namespace LorsaFen
{
    class ProgressBarForm : Form
    {
        private BunifuElipse FormElipse;
        private BunifuCustomLabel AmautLabel;
        private MetroProgressSpinner ProgressSpinner;
        public BunifuCustomLabel GetAmautLabel { get; }
        private Panel panel1;
        private BunifuElipse ProgressBarElipse;

        public ProgressBarForm()
        {
            InitializeComponent();
            GetAmautLabel = AmautLabel;
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FormElipse = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.AmautLabel = new Bunifu.Framework.UI.BunifuCustomLabel();
            this.ProgressSpinner = new MetroFramework.Controls.MetroProgressSpinner();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ProgressBarElipse = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.SuspendLayout();
            this.FormElipse.ElipseRadius = 300;
            this.FormElipse.TargetControl = this;
            this.AmautLabel.AutoSize = true;
            this.AmautLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 35F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.AmautLabel.Location = new System.Drawing.Point(92, 110);
            this.AmautLabel.Name = "AmautLabel";
            this.AmautLabel.Size = new System.Drawing.Size(0, 54);
            this.AmautLabel.TabIndex = 1;
            this.AmautLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ProgressSpinner.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ProgressSpinner.Location = new System.Drawing.Point(5, 5);
            this.ProgressSpinner.Maximum = 100;
            this.ProgressSpinner.Name = "ProgressSpinner";
            this.ProgressSpinner.Size = new System.Drawing.Size(280, 280);
            this.ProgressSpinner.Speed = 2F;
            this.ProgressSpinner.TabIndex = 0;
            this.ProgressSpinner.UseCustomBackColor = true;
            this.ProgressSpinner.UseSelectable = true;
            this.ProgressSpinner.Value = 2;
            this.panel1.BackColor = System.Drawing.Color.DodgerBlue;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(290, 290);
            this.panel1.TabIndex = 2;
            this.ProgressBarElipse.ElipseRadius = 300;
            this.ProgressBarElipse.TargetControl = this.ProgressSpinner;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.WindowFrame;
            this.ClientSize = new System.Drawing.Size(290, 290);
            this.Controls.Add(this.AmautLabel);
            this.Controls.Add(this.ProgressSpinner);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProgressBarForm";
            this.Opacity = 0D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ProgressBarForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
