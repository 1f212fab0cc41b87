// A stand-in for the Bunifu UI library (Bunifu_UI_v1.5.3.dll), which no registry serves: only the
// members that LorsaFen uses.
namespace Bunifu.Framework.UI {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// Rounds the corners of its target control to ElipseRadius, through the target's Region.
    /// </summary>
    public class BunifuElipse : Component {
        private Control target;

        public BunifuElipse(IContainer container) {
            container.Add(this);
        }

        public int ElipseRadius { get; set; }

        public Control TargetControl {
            get {
                return this.target;
            }

            set {
                this.target = value;
                this.target.SizeChanged += (sender, e) => this.Round();
                this.Round();
            }
        }

        private void Round() {
            var size = this.target.Size;
            var diameter = Math.Max(1, Math.Min(this.ElipseRadius, Math.Min(size.Width, size.Height)));
            var path = new GraphicsPath();
            path.AddArc(0, 0, diameter, diameter, 180, 90);
            path.AddArc(size.Width - diameter, 0, diameter, diameter, 270, 90);
            path.AddArc(size.Width - diameter, size.Height - diameter, diameter, diameter, 0, 90);
            path.AddArc(0, size.Height - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            this.target.Region = new Region(path);
        }
    }

    /// <summary>
    /// Pressing and moving the mouse on the target control moves the form that holds it, on the
    /// allowed axes.
    /// </summary>
    public class BunifuDragControl : Component {
        private Control target;
        private Point start;

        public BunifuDragControl(IContainer container) {
            container.Add(this);
        }

        public bool Fixed { get; set; }

        public bool Horizontal { get; set; }

        public bool Vertical { get; set; }

        public Control TargetControl {
            get {
                return this.target;
            }

            set {
                this.target = value;
                this.target.MouseDown += (sender, e) => this.start = e.Location;
                this.target.MouseMove += (sender, e) => {
                    if (e.Button == MouseButtons.Left) {
                        var form = this.target.FindForm();
                        form.Location = new Point(
                            form.Left + (this.Horizontal ? e.X - this.start.X : 0),
                            form.Top + (this.Vertical ? e.Y - this.start.Y : 0));
                    }
                };
            }
        }
    }

    public class BunifuImageButton : PictureBox {
        public Image ImageActive { get; set; }

        public int Zoom { get; set; }
    }

    public class BunifuCustomLabel : Label {
    }
}
