namespace Reminder {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary> A round clock face with hour, minute and second hands, showing Time. Its
	/// colours are the skin that the skin manager sets by property name. </summary>
	public class ClockFace : Control {
		private DateTime time = DateTime.Now;

		public ClockFace() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			FaceColor = Color.White;
			HandColor = Color.Black;
			SecondColor = Color.Red;
		}

		public DateTime Time {
			get { return time; }
			set { time = value; Invalidate(); }
		}

		public Color FaceColor { get; set; }
		public Color HandColor { get; set; }
		public Color SecondColor { get; set; }

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int size = Math.Min(ClientSize.Width, ClientSize.Height) - 2;
			if (size <= 0) {
				return;
			}
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			PointF centre = new PointF(size / 2f + 1, size / 2f + 1);
			using (Brush face = new SolidBrush(FaceColor)) {
				g.FillEllipse(face, 1, 1, size, size);
			}
			using (Pen rim = new Pen(HandColor)) {
				g.DrawEllipse(rim, 1, 1, size, size);
				for (int hour = 0; hour < 12; hour++) {
					g.DrawLine(rim, At(centre, hour * 30, size * 0.42f), At(centre, hour * 30, size * 0.48f));
				}
			}
			Hand(g, HandColor, 3, (time.Hour % 12 + time.Minute / 60f) * 30, size * 0.27f, centre);
			Hand(g, HandColor, 2, (time.Minute + time.Second / 60f) * 6, size * 0.40f, centre);
			Hand(g, SecondColor, 1, time.Second * 6, size * 0.44f, centre);
		}

		private static void Hand(Graphics g, Color color, float width, float degrees, float length, PointF centre) {
			using (Pen pen = new Pen(color, width)) {
				g.DrawLine(pen, centre, At(centre, degrees, length));
			}
		}

		private static PointF At(PointF centre, float degrees, float length) {
			double radians = degrees * Math.PI / 180;
			return new PointF(centre.X + (float)(Math.Sin(radians) * length), centre.Y - (float)(Math.Cos(radians) * length));
		}
	}
}

namespace Reminder {
	using System;
	using System.Windows.Forms;

	/// <summary> A menu item of the tray menu. </summary>
	public class TrayMenuItem : MenuItem {
		public TrayMenuItem() {
		}
	}

	/// <summary> A link that looks like a web link and reacts to a click. </summary>
	public class WebLink : LinkLabel {
		public WebLink() {
			LinkBehavior = LinkBehavior.HoverUnderline;
		}
	}
}
