/*
 * Switches the main form between a busy state and an idle state. When work starts, the progress
 * bar form is shown and every action control, including Close, is disabled at once. When work
 * ends, the progress bar is hidden immediately, but the controls are re-enabled later through the
 * form's Invoke.
 */
namespace LorsaFen {
    using System;
    using System.Threading.Tasks;

    internal class EnableAll {
        public EnableAll(LorsaFenForm mainForm) {
            this.MainForm = mainForm;
        }

        private LorsaFenForm MainForm { get; }

        public void Enable(bool working) {
            // All six controls are disabled before the caller's work begins, so a second operation
            // cannot start while one is running.
            if (working) {
                this.MainForm.ShowProgressBarForm(true);
                this.MainForm.ProgressBarEnabled = true;
                this.MainForm.InstalButton.Enabled = false;
                this.MainForm.ClearButton.Enabled = false;
                this.MainForm.RemoveButton.Enabled = false;
                this.MainForm.ComboBox.Enabled = false;
                this.MainForm.UpdateButton.Enabled = false;
                this.MainForm.CloseButton.Enabled = false;
            }
            else {
                // The progress bar is hidden here on the caller's thread.
                this.MainForm.ShowProgressBarForm(false);
                this.MainForm.ProgressBarEnabled = false;
                // Controls come back 200 ms later on the form's thread, after this call has already returned.
                Task.Delay(200).ContinueWith(_ => this.MainForm.Invoke((Action)(() => {
                    this.MainForm.InstalButton.Enabled = true;
                    this.MainForm.ClearButton.Enabled = true;
                    this.MainForm.RemoveButton.Enabled = true;
                    this.MainForm.ComboBox.Enabled = true;
                    this.MainForm.UpdateButton.Enabled = true;
                    this.MainForm.CloseButton.Enabled = true;
                })));
            }
        }
    }
}
