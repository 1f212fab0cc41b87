using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using MetroFramework;
using MetroFramework.Controls;
using Bunifu.Framework.UI;

namespace LorsaFen
{
    static class LorsaFen
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LorsaFenForm());
        }
    }

    class LorsaFenForm : Form
    {
        private BunifuElipse Elipse;
        private Panel Panel;
        private BunifuDragControl DragControl;
        private BunifuImageButton MinimizeButton;
        private Label LorsaFenVer;
        private BunifuDragControl DragControl2;

        public BunifuImageButton CloseButton;

        public BunifuImageButton UpdateButton;

        public MetroButton RemoveButton;

        private System.Windows.Forms.Timer Timer;

        public MetroComboBox ComboBox;

        public MetroButton ClearButton;

        public MetroButton InstalButton;

        private Label label1;

        public ListView ListView;

        public ListView ListView2;
        public string LocationDota { get; }
        public ProgressBarForm ProgressBarForm { get; }
        public bool ProgressBarEnabled { get; set; }
        private int OpacityValue { get; set; }
        private int Delay { get; set; }
        public List<string> List { get; } = new List<string>();
        public EnableAll EnableAll { get; set; }
        private Updates Updates { get; set; }

        public LorsaFenForm()
        {
            new Library();
            new ClearApplication();
            Thread.Sleep(500);
            InitializeComponent();
            LorsaFenVer.Text = "LorsaFen " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ProgressBarForm = new ProgressBarForm();
            var locator = new Locator();
            if (!locator.Search())
            {
                var locatorVDF = new LocatorVDF();
                locatorVDF.Search();
                LocationDota = locatorVDF.Location;
            }
            else LocationDota = locator.Location;
        }
        private void LorsaFenFormLoad(object sender, EventArgs e)
        {
            new GameInfo(this);
            new Images(this);
            new SelectedItems(this);
            EnableAll = new EnableAll(this);
            Updates = new Updates(this);
        }
        private void ListViewClick(object sender, MouseEventArgs e)
        {
            if (ProgressBarEnabled) return;
            var selected = ListView.SelectedItems[0].Text;
            if (!List.Any(x => x == selected))
            {
                ListView2.Items.Add(selected);
                List.Add(selected);
            }
            else
            {
                ListView2.Items.Clear();
                List.Remove(selected);
                foreach (var item in List)
                {
                    ListView2.Items.Add(item);
                }
            }
            var selectedItemsFile = "./SelectedItems.txt";
            File.WriteAllText(selectedItemsFile, string.Empty);
            foreach (var item in List)
            {
                File.AppendAllText(selectedItemsFile, item + Environment.NewLine);
            }
        }
        private void ListView2Click(object sender, MouseEventArgs e)
        {
            if (ProgressBarEnabled) return;
            var selected = ListView2.SelectedItems[0].Text;
            if (!List.Any(x => x == selected))
            {
                ListView2.Items.Add(selected);
                List.Add(selected);
            }
            else
            {
                ListView2.Items.Clear();
                List.Remove(selected);
                foreach (var item in List)
                {
                    ListView2.Items.Add(item);
                }
            }
            var selectedItemsFile = "./SelectedItems.txt";
            File.WriteAllText(selectedItemsFile, string.Empty);
            foreach (var item in List)
            {
                File.AppendAllText(selectedItemsFile, item + Environment.NewLine);
            }
        }
        private void RemoveButtonClick(object sender, EventArgs e)
        {
            DialogResult result = MetroMessageBox.Show(this, "\n\nAre you sure?", "Remove All Mod", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (result == DialogResult.Yes)
            {
                EnableAll.Enable(true);
                ProgressBarForm.GetAmautLabel.Visible = false;
                Task.Delay(50).ContinueWith(_ => Directory.Delete(LocationDota + "\\materials\\lorsafen", true)).ContinueWith(task => ShowError(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
                Task.Delay(2000).ContinueWith(_ => EnableAll.Enable(false));
            }
        }
        private void ClearButtonClick(object sender, EventArgs e)
        {
            List.Clear();
            ListView2.Items.Clear();
            File.WriteAllText("./SelectedItems.txt", string.Empty);
        }
        private void InstalButtonClick(object sender, EventArgs e)
        {
            EnableAll.Enable(true);
            var location = LocationDota + "\\materials\\lorsafen\\";
            Task.Delay(50).ContinueWith(_ =>
            {
                if (Directory.Exists(location))
                {
                    Directory.Delete(location, true);
                }
                if (!Directory.Exists(location))
                {
                    Directory.CreateDirectory(location);
                }
                if (List.Count() <= 0)
                {
                    ShowProgressBarForm(false);
                    ProgressBarEnabled = false;
                    Invoke((Action)(() =>
                    {
                        DialogResult result1 = MetroMessageBox.Show(this, "\n\nNothing Selected.", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        if (result1 == DialogResult.OK)
                        {
                            EnableAll.Enable(false);
                            ProgressBarForm.GetAmautLabel.Visible = false;
                        }
                    }));
                    return;
                }
                File.WriteAllBytes(location + "vpk.exe", Properties.Resources.vpk);
                File.WriteAllBytes(location + "filesystem_stdio.dll", Properties.Resources.filesystem_stdio);
                File.WriteAllBytes(location + "tier0.dll", Properties.Resources.tier0);
                File.WriteAllBytes(location + "tier0_s.dll", Properties.Resources.tier0_s);
                File.WriteAllBytes(location + "vstdlib.dll", Properties.Resources.vstdlib);
                File.WriteAllBytes(location + "vstdlib_s.dll", Properties.Resources.vstdlib_s);
                for (int i = 0; i < List.Count(); i++)
                {
                    using (var zipFile = ZipFile.Read(LocationDota + "\\materials\\ensage_ui\\lorsafen_zip\\" + List[i] + ".zip"))
                    {
                        zipFile.ExtractAll(location + "pak01_dir");
                        Invoke((Action)(() =>
                        {
                            ProgressBarForm.GetAmautLabel.Visible = true;
                            ProgressBarForm.GetAmautLabel.Text = $"{i + 1}/{List.Count()}";
                        }));
                        if (i == List.Count() - 1)
                        {
                            VPK(location);
                        }
                    }
                }
            }).ContinueWith(task => ShowError(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
        private void VPK(string location)
        {
            Task.Delay(2000).ContinueWith(_ =>
            {
                var p = new ProcessStartInfo();
                p.WorkingDirectory = location.Replace('\\', Path.DirectorySeparatorChar);
                p.FileName = location + "vpk.exe";
                p.Arguments = "pak01_dir";
                Process.Start(p).Dispose();
                EnableAll.Enable(false);
                Invoke((Action)(() => ProgressBarForm.GetAmautLabel.Visible = false));
            });
        }

        public void ShowProgressBarForm(bool show)
        {
            OpacityValue = 0;
            if (show)
            {
                Invoke((Action)ProgressBarForm.Show);
            }
            else
            {
                Task.Delay(200).ContinueWith(_ => Invoke((Action)ProgressBarForm.Hide));
            }
        }

        /// <summary>
        /// Ends work that failed: brings the controls back and shows what went wrong.
        /// </summary>
        public void ShowError(Exception exception)
        {
            EnableAll.Enable(false);
            Invoke((Action)(() =>
            {
                ProgressBarForm.GetAmautLabel.Visible = false;
                MetroMessageBox.Show(this, "\n\n" + exception.GetBaseException().Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }
        private void MinimizeButtonClick(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
        private void UpdateButtonClick(object sender, EventArgs e)
        {
            Updates.LorsaFenUpdate();
        }
        private void TimerTick(object sender, EventArgs e)
        {
            if(ProgressBarEnabled)
            {
                ProgressBarForm.Location = new Point(this.Location.X + 317, this.Location.Y + 151);
                ProgressBarForm.TopMost = true;
            }
            if (OpacityValue < 10 && ProgressBarEnabled)
            {
                OpacityValue += 1;
                ProgressBarForm.Opacity += 0.09;
            }
            else if (OpacityValue < 10)
            {
                OpacityValue += 1;
                ProgressBarForm.Opacity -= 0.1;
            }
            if (Delay < 50)
            {
                Delay += 1;
                if(Delay >= 50)
                {
                    Updates.LorsaFenUpdate();
                }
            }
        }

        private void CloseMouseEnter(object sender, EventArgs e)
        {
            CloseButton.Image = (Image)new ComponentResourceManager(typeof(LorsaFenForm)).GetObject("exitred_icon");
        }
        private void CloseMouseLeave(object sender, EventArgs e)
        {
            CloseButton.Image = (Image)new ComponentResourceManager(typeof(LorsaFenForm)).GetObject("CloseButton.Image");
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorsaFenForm));
            this.ListView2 = new System.Windows.Forms.ListView();
            this.InstalButton = new MetroFramework.Controls.MetroButton();
            this.ListView = new System.Windows.Forms.ListView();
            this.ComboBox = new MetroFramework.Controls.MetroComboBox();
            this.ClearButton = new MetroFramework.Controls.MetroButton();
            this.Elipse = new Bunifu.Framework.UI.BunifuElipse(this.components);
            this.Panel = new System.Windows.Forms.Panel();
            this.UpdateButton = new Bunifu.Framework.UI.BunifuImageButton();
            this.CloseButton = new Bunifu.Framework.UI.BunifuImageButton();
            this.MinimizeButton = new Bunifu.Framework.UI.BunifuImageButton();
            this.label1 = new System.Windows.Forms.Label();
            this.LorsaFenVer = new System.Windows.Forms.Label();
            this.DragControl = new Bunifu.Framework.UI.BunifuDragControl(this.components);
            this.RemoveButton = new MetroFramework.Controls.MetroButton();
            this.DragControl2 = new Bunifu.Framework.UI.BunifuDragControl(this.components);
            this.Timer = new System.Windows.Forms.Timer(this.components);

            this.Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeButton)).BeginInit();
            this.SuspendLayout();
            this.ListView2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ListView2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ListView2.ForeColor = System.Drawing.SystemColors.Window;
            this.ListView2.Location = new System.Drawing.Point(638, 162);
            this.ListView2.Name = "ListView2";
            this.ListView2.Size = new System.Drawing.Size(274, 282);
            this.ListView2.TabIndex = 3;
            this.ListView2.UseCompatibleStateImageBehavior = false;
            this.ListView2.View = System.Windows.Forms.View.List;
            this.ListView2.MouseClick += new System.Windows.Forms.MouseEventHandler(ListView2Click);
            this.InstalButton.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.InstalButton.ForeColor = System.Drawing.SystemColors.Window;
            this.InstalButton.Highlight = true;
            this.InstalButton.Location = new System.Drawing.Point(638, 502);
            this.InstalButton.Name = "InstalButton";
            this.InstalButton.Size = new System.Drawing.Size(274, 78);
            this.InstalButton.TabIndex = 5;
            this.InstalButton.Text = "INSTAL";
            this.InstalButton.UseCustomBackColor = true;
            this.InstalButton.UseCustomForeColor = true;
            this.InstalButton.UseSelectable = true;
            this.InstalButton.Click += new System.EventHandler(this.InstalButtonClick);
            this.ListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ListView.ForeColor = System.Drawing.SystemColors.Window;
            this.ListView.Location = new System.Drawing.Point(12, 38);
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(621, 544);
            this.ListView.TabIndex = 7;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.MouseClick += new System.Windows.Forms.MouseEventHandler(ListViewClick);
            this.ComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ComboBox.FontSize = MetroFramework.MetroComboBoxSize.Tall;
            this.ComboBox.FontWeight = MetroFramework.MetroComboBoxWeight.Bold;
            this.ComboBox.ForeColor = System.Drawing.SystemColors.Window;
            this.ComboBox.FormattingEnabled = true;
            this.ComboBox.ItemHeight = 29;
            this.ComboBox.Items.AddRange(new object[] {
            "Maps",
            "Hero"});
            this.ComboBox.Location = new System.Drawing.Point(638, 38);
            this.ComboBox.Name = "ComboBox";
            this.ComboBox.PromptText = "Maps";
            this.ComboBox.Size = new System.Drawing.Size(273, 35);
            this.ComboBox.TabIndex = 8;
            this.ComboBox.Theme = MetroFramework.MetroThemeStyle.Dark;
            this.ComboBox.UseCustomBackColor = true;
            this.ComboBox.UseCustomForeColor = true;
            this.ComboBox.UseSelectable = true;
            this.ClearButton.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.ClearButton.ForeColor = System.Drawing.SystemColors.Window;
            this.ClearButton.Highlight = true;
            this.ClearButton.Location = new System.Drawing.Point(638, 450);
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Size = new System.Drawing.Size(274, 46);
            this.ClearButton.TabIndex = 4;
            this.ClearButton.Text = "CLEAR LIST";
            this.ClearButton.UseCustomBackColor = true;
            this.ClearButton.UseCustomForeColor = true;
            this.ClearButton.UseSelectable = true;
            this.ClearButton.Click += new System.EventHandler(ClearButtonClick);
            this.Elipse.ElipseRadius = 7;
            this.Elipse.TargetControl = this;
            this.Panel.BackColor = System.Drawing.Color.DodgerBlue;
            this.Panel.Controls.Add(this.UpdateButton);
            this.Panel.Controls.Add(this.CloseButton);
            this.Panel.Controls.Add(this.MinimizeButton);
            this.Panel.Controls.Add(this.label1);
            this.Panel.Controls.Add(this.LorsaFenVer);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(924, 32);
            this.Panel.TabIndex = 9;
            this.UpdateButton.BackColor = System.Drawing.Color.Transparent;
            this.UpdateButton.Image = ((System.Drawing.Image)(resources.GetObject("UpdateButton.Image")));
            this.UpdateButton.ImageActive = null;
            this.UpdateButton.Location = new System.Drawing.Point(829, 8);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(18, 18);
            this.UpdateButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.UpdateButton.TabIndex = 2;
            this.UpdateButton.TabStop = false;
            this.UpdateButton.Zoom = 15;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButtonClick);
            this.CloseButton.BackColor = System.Drawing.Color.Transparent;
            this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseButton.Image")));
            this.CloseButton.ImageActive = null;
            this.CloseButton.Location = new System.Drawing.Point(898, 6);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(20, 20);
            this.CloseButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.CloseButton.TabIndex = 0;
            this.CloseButton.TabStop = false;
            this.CloseButton.Zoom = 15;
            this.CloseButton.Click += new System.EventHandler(this.CloseButtonClick);
            this.CloseButton.MouseEnter += new System.EventHandler(CloseMouseEnter);
            this.CloseButton.MouseLeave += new System.EventHandler(CloseMouseLeave);
            this.MinimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.MinimizeButton.Image = ((System.Drawing.Image)(resources.GetObject("MinimizeButton.Image")));
            this.MinimizeButton.ImageActive = null;
            this.MinimizeButton.Location = new System.Drawing.Point(866, 7);
            this.MinimizeButton.Name = "MinimizeButton";
            this.MinimizeButton.Size = new System.Drawing.Size(25, 20);
            this.MinimizeButton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.MinimizeButton.TabIndex = 0;
            this.MinimizeButton.TabStop = false;
            this.MinimizeButton.Zoom = 15;
            this.MinimizeButton.Click += new System.EventHandler(this.MinimizeButtonClick);
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(849, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 25);
            this.label1.TabIndex = 3;
            this.label1.Text = "|";
            this.LorsaFenVer.AutoSize = true;
            this.LorsaFenVer.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.LorsaFenVer.Location = new System.Drawing.Point(6, 6);
            this.LorsaFenVer.Name = "LorsaFenVer";
            this.LorsaFenVer.Size = new System.Drawing.Size(83, 17);
            this.LorsaFenVer.TabIndex = 1;
            this.LorsaFenVer.Text = "LorsaFen";
            this.DragControl.Fixed = true;
            this.DragControl.Horizontal = true;
            this.DragControl.TargetControl = this.Panel;
            this.DragControl.Vertical = true;
            this.RemoveButton.FontSize = MetroFramework.MetroButtonSize.Tall;
            this.RemoveButton.ForeColor = System.Drawing.SystemColors.Window;
            this.RemoveButton.Highlight = true;
            this.RemoveButton.Location = new System.Drawing.Point(638, 79);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(274, 77);
            this.RemoveButton.TabIndex = 4;
            this.RemoveButton.Text = "REMOVE ALL MOD";
            this.RemoveButton.UseCustomBackColor = true;
            this.RemoveButton.UseCustomForeColor = true;
            this.RemoveButton.UseSelectable = true;
            this.RemoveButton.Click += new System.EventHandler(RemoveButtonClick);
            this.DragControl2.Fixed = true;
            this.DragControl2.Horizontal = true;
            this.DragControl2.TargetControl = this.LorsaFenVer;
            this.DragControl2.Vertical = true;
            this.Timer.Enabled = true;
            this.Timer.Interval = 1;
            this.Timer.Tick += new System.EventHandler(TimerTick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ClientSize = new System.Drawing.Size(924, 593);
            this.Controls.Add(this.Panel);
            this.Controls.Add(this.ComboBox);
            this.Controls.Add(this.ListView);
            this.Controls.Add(this.InstalButton);
            this.Controls.Add(this.ClearButton);
            this.Controls.Add(this.RemoveButton);
            this.Controls.Add(this.ListView2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LorsaFenForm";
            this.Text = "Ensage";
            this.Load += new System.EventHandler(LorsaFenFormLoad);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeButton)).EndInit();
            this.ResumeLayout(false);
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
