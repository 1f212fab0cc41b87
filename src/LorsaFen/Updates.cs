using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using MetroFramework;

namespace LorsaFen
{
    class Updates
    {
        private LorsaFenForm MainForm { get; }

        private WebClient WebClient { get; }

        public Updates(LorsaFenForm mainform)
        {
            MainForm = mainform;
            WebClient = new WebClient();
            WebClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChanged);
            WebClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompleted);
        }

        public void LorsaFenUpdate()
        {
            MainForm.EnableAll.Enable(true);
            Task.Run(() =>
            {
                var xml = new XmlDocument();
                xml.Load(ConfigurationManager.AppSettings["UpdateAddress"] + "version");
                var feedVersion = new Version(xml.GetElementsByTagName("version")[0].InnerText);
                var currentVersion = new Version(Application.ProductVersion);
                // Asked and started on the form's thread, which the download then reports to.
                MainForm.Invoke((Action)(() =>
                {
                    if (currentVersion < feedVersion)
                    {
                        MainForm.EnableAll.Enable(false);
                        DialogResult result = MetroMessageBox.Show(MainForm, $"\n\nNew Version!!! LorsaFen {feedVersion}", "New Version", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        if (result == DialogResult.Yes)
                        {
                            File.WriteAllBytes(@".\Updater.exe", Properties.Resources.Updater);
                            MainForm.EnableAll.Enable(true);
                            MainForm.ProgressBarForm.GetAmautLabel.Visible = true;
                            WebClient.DownloadFileAsync(new Uri(ConfigurationManager.AppSettings["UpdateAddress"] + "LorsaFen.exe"), "LorsaFenNew.exe");
                        }
                    }
                    else
                    {
                        MainForm.EnableAll.Enable(true);
                        Task.Delay(1000).ContinueWith(_ => MainForm.EnableAll.Enable(false));
                    }
                }));
            }).ContinueWith(task => MainForm.ShowError(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
        private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            MainForm.ProgressBarForm.GetAmautLabel.Text = string.Format("{0}%", e.ProgressPercentage);
        }
        private void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MainForm.ShowError(e.Error);
                return;
            }
            Process.Start(@".\Updater.exe");
            MainForm.EnableAll.Enable(false);
            MainForm.ProgressBarForm.GetAmautLabel.Visible = false;
        }
    }
}
