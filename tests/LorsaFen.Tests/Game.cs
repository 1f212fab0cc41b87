[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LorsaFen.Tests {
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    using Microsoft.Win32;

    using Xunit;

    /// <summary>
    /// A fresh copy of the Steam and game stand-in (stubs/steam) named by Steam's registry value, an
    /// empty working folder for the program, and the update feed on 127.0.0.1 that App.config names.
    /// Message boxes are answered with Answer, and their texts kept in Asked.
    /// </summary>
    internal class Game {
        static Game() {
            // Mono keeps the registry in this folder; it is read at the first use of Registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "lorsafen-tests", "registry"));
            // A control touched from a thread other than its own throws, as under a debugger on Windows.
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public Game() {
            var root = Path.Combine(Path.GetTempPath(), "lorsafen-tests", Guid.NewGuid().ToString("N"));
            this.Steam = Path.Combine(root, "steam");
            this.Dota = Path.Combine(this.Steam, "steamapps", "common", "dota 2 beta", "game", "dota");
            var stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "steam");
            foreach (var file in Directory.GetFiles(stub, "*", SearchOption.AllDirectories)) {
                var copy = this.Steam + file.Substring(stub.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }

            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Valve\Steam").SetValue("InstallPath", this.Steam);
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(root, "app")).FullName);
            Feed.Version = "1.0.0.0";
            Feed.Exe = null;
        }

        public static Feed Feed { get; } = new Feed(ConfigurationManager.AppSettings["UpdateAddress"]);

        public string Steam { get; }

        public string Dota { get; }

        public DialogResult Answer { get; set; } = DialogResult.OK;

        public List<string> Asked { get; } = new List<string>();

        public static bool Idle(LorsaFenForm form) {
            return !form.ProgressBarEnabled && form.InstalButton.Enabled;
        }

        /// <summary>
        /// Runs the message loop until done holds, for at most 30 seconds.
        /// </summary>
        public static void Pump(Func<bool> done) {
            var end = DateTime.Now.AddSeconds(30);
            while (!done()) {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Calls one of the form's private click handlers, as its controls do.
        /// </summary>
        public static void Click(LorsaFenForm form, string handler) {
            typeof(LorsaFenForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        public static void Choose(LorsaFenForm form, string pack) {
            foreach (ListViewItem item in form.ListView.Items) {
                item.Selected = item.Text == pack;
            }

            Click(form, "ListViewClick");
        }

        public static string[] Texts(ListView list) {
            return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        /// <summary>
        /// Starts the program's form as the program does, and waits for the update check that it
        /// makes a moment after start.
        /// </summary>
        public LorsaFenForm Open() {
            var form = new LorsaFenForm();
            var answers = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
            answers.Tick += (sender, e) => {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(open => open.Modal && open.DialogResult == DialogResult.None).ToList()) {
                    this.Asked.Add(box.Controls[0].Text);
                    box.DialogResult = this.Answer;
                }
            };
            form.Disposed += (sender, e) => answers.Dispose();
            var checks = Feed.Checks;
            form.Show();
            Pump(() => Feed.Checks > checks && Idle(form));
            return form;
        }
    }

    /// <summary>
    /// The update feed: its version file, and Exe as LorsaFen.exe, not found while Exe is null.
    /// </summary>
    internal class Feed {
        private readonly HttpListener listener = new HttpListener();
        private int checks;

        public Feed(string address) {
            this.listener.Prefixes.Add(address);
            this.listener.Start();
            new Thread(this.Serve) { IsBackground = true }.Start();
        }

        public string Version { get; set; }

        public byte[] Exe { get; set; }

        public int Checks => this.checks;

        private void Serve() {
            while (true) {
                var context = this.listener.GetContext();
                var name = context.Request.Url.Segments.Last();
                if (name == "version") {
                    Interlocked.Increment(ref this.checks);
                }

                var body = name == "version" ? Encoding.UTF8.GetBytes("<update><version>" + this.Version + "</version></update>") : this.Exe;
                if (body == null) {
                    context.Response.StatusCode = 404;
                }
                else {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }

                context.Response.Close();
            }
        }
    }
}
