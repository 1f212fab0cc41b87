// A stand-in for the MetroFramework UI library, which no registry serves: only the members that
// LorsaFen uses. The properties that only change looks are kept and do nothing.
namespace MetroFramework {
    using System.Drawing;
    using System.Windows.Forms;

    public enum MetroButtonSize {
        Tall,
    }

    public enum MetroComboBoxSize {
        Tall,
    }

    public enum MetroComboBoxWeight {
        Bold,
    }

    public enum MetroThemeStyle {
        Dark,
    }

    public static class MetroMessageBox {
        /// <summary>
        /// Shows a modal box over the owner and returns the button pressed.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon) {
            using (var box = new Form()) {
                box.Text = title;
                box.ClientSize = new Size(400, 160);
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterParent;
                box.ShowInTaskbar = false;
                box.Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                var row = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
                // Only YesNo gets two buttons here, and every other MessageBoxButtons value gets a
                // single OK; the icon argument is ignored. The MetroFramework box shows the
                // buttons that the value names.
                var answers = buttons == MessageBoxButtons.YesNo ? new[] { DialogResult.No, DialogResult.Yes } : new[] { DialogResult.OK };
                foreach (var answer in answers) {
                    row.Controls.Add(new Button { Text = answer.ToString(), DialogResult = answer });
                }

                box.Controls.Add(row);
                return box.ShowDialog(owner);
            }
        }
    }
}

namespace MetroFramework.Controls {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class MetroButton : Button {
        public MetroButtonSize FontSize { get; set; }

        public bool Highlight { get; set; }

        public bool UseCustomBackColor { get; set; }

        public bool UseCustomForeColor { get; set; }

        public bool UseSelectable { get; set; }
    }

    public class MetroComboBox : ComboBox {
        public MetroComboBoxSize FontSize { get; set; }

        public MetroComboBoxWeight FontWeight { get; set; }

        public string PromptText { get; set; }

        public MetroThemeStyle Theme { get; set; }

        public bool UseCustomBackColor { get; set; }

        public bool UseCustomForeColor { get; set; }

        public bool UseSelectable { get; set; }
    }

    /// <summary>
    /// An arc that turns while the spinner is visible, faster as Speed grows.
    /// </summary>
    public class MetroProgressSpinner : Control {
        private readonly Timer timer = new Timer { Interval = 30 };
        private float angle;

        public MetroProgressSpinner() {
            this.DoubleBuffered = true;
            this.timer.Tick += (sender, e) => {
                this.angle = (this.angle + (this.Speed * 6)) % 360;
                this.Invalidate();
            };
        }

        public int Maximum { get; set; }

        public float Speed { get; set; }

        public bool UseCustomBackColor { get; set; }

        public bool UseSelectable { get; set; }

        public int Value { get; set; }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
            this.timer.Enabled = this.Visible;
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (var pen = new Pen(Color.DodgerBlue, 12)) {
                e.Graphics.DrawArc(pen, 12, 12, this.Width - 24, this.Height - 24, this.angle, 90);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                this.timer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
