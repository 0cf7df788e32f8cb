using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Alerts.Lights;
using BridgeClient = Alerts.AppStartup.Services.BridgeClient;

namespace Alerts
{
	/// <summary>
	/// Edits a white light (brightness, colour temperature, on): the default white and the
	/// ambience. テスト sets the bridge's lights to the values at once.
	/// </summary>
	public partial class WhiteLightDialog : Form
	{
		public class WhiteLightValues
		{
			public int Brightness;
			public bool UseTemperature;
			public int Temperature;
			public bool On;
		}

		private readonly IPAddress bridgeAddress;
		private readonly string bridgeId, bridgeNumber;
		private readonly TrackBar brightnessBar;
		private readonly CheckBox temperatureCheckBox, onCheckBox;
		private readonly NumericUpDown temperatureUpDown;

		public WhiteLightDialog(IPAddress bridgeAddress, string bridgeId, string bridgeNumber)
		{
			this.bridgeAddress = bridgeAddress;
			this.bridgeId = bridgeId;
			this.bridgeNumber = bridgeNumber;
			LightDialogs.Layout(this, "白色の設定", OnTestClick);
			LightDialogs.Add(this, new Label { Text = "明るさ", Location = new Point(12, 16), AutoSize = true });
			brightnessBar = LightDialogs.Add(this, new TrackBar { Location = new Point(80, 8), Width = 160, Minimum = 1, Maximum = 100, TickFrequency = 10 });
			Label percent = LightDialogs.Add(this, new Label { Location = new Point(245, 16), AutoSize = true });
			brightnessBar.ValueChanged += (sender, e) => percent.Text = brightnessBar.Value + " %";
			LightDialogs.AddTemperature(this, 56, out temperatureCheckBox, out temperatureUpDown);
			onCheckBox = LightDialogs.Add(this, new CheckBox { Text = "オン", Location = new Point(12, 88), AutoSize = true });
		}

		public void SetValues(WhiteLightValues values)
		{
			brightnessBar.Value = AppEnvironment.Clamp(values.Brightness, 1, 100);
			temperatureCheckBox.Checked = values.UseTemperature;
			temperatureUpDown.Value = AppEnvironment.Clamp(values.Temperature, 2000, 6500);
			onCheckBox.Checked = values.On;
		}

		public WhiteLightValues GetValues()
		{
			return new WhiteLightValues { Brightness = brightnessBar.Value, UseTemperature = temperatureCheckBox.Checked, Temperature = (int)temperatureUpDown.Value, On = onCheckBox.Checked };
		}

		private void OnTestClick(object sender, EventArgs e)
		{
			WhiteLightValues values = GetValues();
			BridgeClient.Send(new LightCommand(BridgeClient.NewUpdate(Color.White, values.Brightness, values.UseTemperature, values.Temperature, values.On), bridgeAddress, bridgeId, bridgeNumber));
		}
	}

	/// <summary>
	/// Edits a coloured light (colour, colour temperature, on): a slot's light and the default
	/// colour. テスト sets the bridge's lights to the values at once.
	/// </summary>
	public partial class LightColorDialog : Form
	{
		public class LightColorValues
		{
			public Color Color;
			public bool UseTemperature;
			public int Temperature;
			public bool On;
		}

		private readonly IPAddress bridgeAddress;
		private readonly string bridgeId, bridgeNumber;
		private readonly Panel colorPanel;
		private readonly Label hexLabel;
		private readonly CheckBox temperatureCheckBox, onCheckBox;
		private readonly NumericUpDown temperatureUpDown;

		public LightColorDialog(IPAddress bridgeAddress, string bridgeId, string bridgeNumber)
		{
			this.bridgeAddress = bridgeAddress;
			this.bridgeId = bridgeId;
			this.bridgeNumber = bridgeNumber;
			LightDialogs.Layout(this, "色の設定", OnTestClick);
			LightDialogs.Add(this, new Label { Text = "色", Location = new Point(12, 16), AutoSize = true });
			colorPanel = LightDialogs.Add(this, new Panel { Location = new Point(80, 12), Size = new Size(60, 22), BorderStyle = BorderStyle.FixedSingle });
			colorPanel.Click += OnChooseColorClick;
			LightDialogs.Add(this, new Button { Text = "選択...", Location = new Point(150, 9), Size = new Size(75, 28) }).Click += OnChooseColorClick;
			hexLabel = LightDialogs.Add(this, new Label { Location = new Point(235, 16), AutoSize = true });
			LightDialogs.AddTemperature(this, 56, out temperatureCheckBox, out temperatureUpDown);
			onCheckBox = LightDialogs.Add(this, new CheckBox { Text = "オン", Location = new Point(12, 88), AutoSize = true });
		}

		private void OnChooseColorClick(object sender, EventArgs e)
		{
			using (ColorDialog dialog = new ColorDialog { Color = colorPanel.BackColor, FullOpen = true })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK) ShowColor(dialog.Color);
			}
		}

		private void ShowColor(Color color)
		{
			colorPanel.BackColor = Color.FromArgb(color.R, color.G, color.B);
			hexLabel.Text = "#" + (colorPanel.BackColor.ToArgb() & 0xFFFFFF).ToString("X6");
		}

		public void SetValues(LightColorValues values)
		{
			ShowColor(values.Color);
			temperatureCheckBox.Checked = values.UseTemperature;
			temperatureUpDown.Value = AppEnvironment.Clamp(values.Temperature, 2000, 6500);
			onCheckBox.Checked = values.On;
		}

		public LightColorValues GetValues()
		{
			return new LightColorValues { Color = colorPanel.BackColor, UseTemperature = temperatureCheckBox.Checked, Temperature = (int)temperatureUpDown.Value, On = onCheckBox.Checked };
		}

		private void OnTestClick(object sender, EventArgs e)
		{
			LightColorValues values = GetValues();
			BridgeClient.Send(new LightCommand(BridgeClient.NewUpdate(values.Color, -1, values.UseTemperature, values.Temperature, values.On), bridgeAddress, bridgeId, bridgeNumber));
		}
	}

	/// <summary>
	/// The parts the two light dialogs share.
	/// </summary>
	internal static class LightDialogs
	{
		internal static T Add<T>(Form dialog, T control) where T : Control
		{
			dialog.Controls.Add(control);
			return control;
		}

		/// <summary>
		/// The dialog's frame and its テスト, OK and キャンセル buttons (28 high: a CJK line does not
		/// fit Mono's default button).
		/// </summary>
		internal static void Layout(Form dialog, string title, EventHandler test)
		{
			dialog.Text = title;
			dialog.ClientSize = new Size(330, 160);
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.MaximizeBox = dialog.MinimizeBox = dialog.ShowInTaskbar = dialog.ShowIcon = false;
			dialog.StartPosition = FormStartPosition.CenterScreen;
			Add(dialog, new Button { Text = "テスト", Location = new Point(12, 122), Size = new Size(80, 28) }).Click += test;
			dialog.AcceptButton = Add(dialog, new Button { Text = "OK", Location = new Point(156, 122), Size = new Size(75, 28), DialogResult = DialogResult.OK });
			dialog.CancelButton = Add(dialog, new Button { Text = "キャンセル", Location = new Point(240, 122), Size = new Size(80, 28), DialogResult = DialogResult.Cancel });
		}

		/// <summary>
		/// The colour temperature: its check box, the kelvin and a swatch of that white.
		/// </summary>
		internal static void AddTemperature(Form dialog, int y, out CheckBox check, out NumericUpDown kelvin)
		{
			CheckBox box = check = Add(dialog, new CheckBox { Text = "色温度", Location = new Point(12, y), AutoSize = true });
			NumericUpDown value = kelvin = Add(dialog, new NumericUpDown { Location = new Point(100, y - 2), Width = 70, Minimum = 2000, Maximum = 6500, Increment = 100 });
			Add(dialog, new Label { Text = "K", Location = new Point(174, y), AutoSize = true });
			Panel swatch = Add(dialog, new Panel { Location = new Point(200, y - 2), Size = new Size(40, 22), BorderStyle = BorderStyle.FixedSingle });
			swatch.Paint += (sender, e) =>
			{
				if (!box.Checked) return;
				using (SolidBrush brush = new SolidBrush(AppEnvironment.KelvinToColor((int)value.Value))) e.Graphics.FillRectangle(brush, swatch.ClientRectangle);
			};
			box.CheckedChanged += (sender, e) => swatch.Invalidate();
			value.ValueChanged += (sender, e) => swatch.Invalidate();
		}
	}
}
