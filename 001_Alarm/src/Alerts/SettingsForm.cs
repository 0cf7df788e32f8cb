/*
 * Edits an AppModel of alert settings: sound files and volumes, speech voices, light colours,
 * timings, mail and remote options. The constructor builds the designer controls, fills the voice
 * combos with Japanese voices, and gathers numbered controls into object arrays through an
 * ArrayBinder. ApplySettingsAsync and PostSettings move work onto the UI thread with BeginInvoke.
 * LoadSettingsIntoControls then copies the model into the controls, partly through per-group
 * arrays and partly through one table that lines up values, ControlKinds and optionControls by
 * index. The change handlers write edits straight back into CurrentSettings, so it has to be set
 * for as long as those handlers can run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.VisualBasic;

namespace Alerts
{
	public partial class SettingsForm : Form
	{
		/// <summary>
		/// Every form instance shares one delegate cached on CacheHost. It is bound to
		/// CacheHost.Instance.HandleSettings the first time and reused after that. Field
		/// initializers run before the constructor body, so the delegate exists before any control
		/// is built.
		/// </summary>
		private SettingsApplier ActiveCallback = CacheHost.CachedSettingsCallback ?? (CacheHost.CachedSettingsCallback = new SettingsApplier(CacheHost.Instance.HandleSettings));
		/// <summary>
		/// Uses the same caching as ActiveCallback, but for the test-mail delegate bound to
		/// CacheHost.Instance.HandleTestMail.
		/// </summary>
		private TestMailSender testMailSender = CacheHost.CachedTestMailCallback ?? (CacheHost.CachedTestMailCallback = new TestMailSender(CacheHost.Instance.HandleTestMail));

		/// <summary>
		/// Holds the DirectSound devices in the same order as deviceComboBox items, so a combo
		/// index maps straight to a device. LoadSettingsIntoControls rebuilds it on each load.
		/// </summary>
		private ArrayList outputDevices = null;
		/// <summary>
		/// Holds the display names of the ja-JP voices in the order they were added. Each voice
		/// combo got the same names in the same order, so a name's index here equals its combo
		/// index.
		/// </summary>
		private ArrayList voiceNames = new ArrayList();
		private List<BridgeInfo> bridges = new List<BridgeInfo>();
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The order matters: the designer controls must exist before CollectControlGroups reads
		/// them, and the window handle must exist before any BeginInvoke call.
		/// </summary>
		internal SettingsForm()
		{
			BackgroundImageLayout = ImageLayout.None;
			InitializeComponent();
			// Reading Handle forces the window handle to be created. BeginInvoke in
			// ApplySettingsAsync and PostSettings needs a handle, even when the form has never
			// been shown.
			nint handle = this.Handle;
			// Runs after InitializeComponent because it reads the designer-created control fields.
			CollectControlGroups();
			// The help text lists the placeholder tokens that are replaced in the mail subject and
			// body, and the tag pairs that extract part of a report.
			mailHelpLabel.Text = "* メールアドレスを複数入力する際にはカンマ(,)で区切ってください。\r\n* SMTP認証を利用する場合は、SMTP設定のユーザー名とパスワードを入力してください。POP3設定はPOP before SMTP認証を利用する場合にのみ必要です。\r\n* 件名, 本文中で置換される文字列は以下の通りです。\r\n<名称><猶予時間><推定震度><震央><深さ><マグニチュード><最大震度><報><最終報><キャンセル報><震央緯度><震央経度><訓練><訓練改行><各地の震度><各地の震度改行><津波発生の可能性><津波発生の可能性改行><発生年月日><発生時刻><発表年月日><発表時刻><到達年月日><到達時刻>\r\n※The Last 10-Secondの速報は<L10S></L10S>で、SignalNow Professionalの速報は<SNP></SNP>で文字列を囲うと囲った部分の文字列が抽出されます。";
			// The two fixed items give DsAlternativeDevice its range: OnModeSelected stores 0 for
			// the first item and 1 for the second.
			modeComboBox.Items.Add("既定のデバイス");
			modeComboBox.Items.Add("通知しない");
			// Voices are listed through the Windows speech API. Any exception is swallowed and
			// leaves the voice lists empty, which LoadSettingsIntoControls handles by leaving the
			// combos unselected.
			try
			{
				foreach (var voice in Windows.Media.SpeechSynthesis.SpeechSynthesizer.AllVoices)
				{
					// Only Japanese voices are kept, and each is added to voiceNames and all three
					// combos together, so their indices stay in step.
					if (voice.Language == "ja-JP")
					{
						string name = voice.DisplayName;
						voiceNames.Add(name);
						voiceComboBox1.Items.Add(name);
						voiceComboBox2.Items.Add(name);
						voiceComboBox3.Items.Add(name);
					}
				}
            }
            catch (Exception) { }
			// Setting Parent moves each label into its panel's Controls, so the label's position
			// becomes relative to that panel.
			PercentValueLabel.Parent = PercentPanel;
			BarValueLabel.Parent = BarPanel;
			lightOptionPanel.Visible = false;
			hueHelpLabel.Text = "* グループを設定するには、Hue bridgeのIPアドレスを入力して更新ボタンを押してください。\r\n* 色温度の設定は、色の設定より優先します。(明るさは色の設定によります)\r\n* ライトのテストにチェックを入れて色のパネルをクリックすると、テストができます。\r\n* オンのチェックを■にすると、ライトを制御しません。\r\n* Hueの仕様により、明るい明滅の継続時間は15秒までとなっております。\r\n* ライトの制御は1秒程度の遅延を含む場合があります。\r\n* カウントダウンの到達と連動を有効にすると、音声の切り替わりと連動(10秒以降)の設定で音声通知の終了の後、到達の音声通知中に光ります。";
		}

		/// <summary>
		/// For each control group, the designer controls go into one of the binder's arrays and the
		/// form's matching array is allocated with the same length. Parallel.For then calls the
		/// binder's Copy method once per index, in no fixed order. The handlers and
		/// LoadSettingsIntoControls later cast these arrays' elements to CheckBox, TextBox,
		/// TrackBar, RadioButton or Label, so each group must keep one control type. The sound,
		/// file, extra, light and label groups have 33 entries, the volume and mail groups 11, the
		/// level group 3 and the radio group 8.
		/// </summary>
		private void CollectControlGroups()
		{
			ArrayBinder binder = new ArrayBinder();
			// Owner is set before any Copy call runs.
			binder.Owner = this;
			binder.CuyValues = new object[] { soundCheckBox1, soundCheckBox2, soundCheckBox3, soundCheckBox4, soundCheckBox5, soundCheckBox6, soundCheckBox7, soundCheckBox8, soundCheckBox9, soundCheckBox10, soundCheckBox11, soundCheckBox12, soundCheckBox13, soundCheckBox14, soundCheckBox15, soundCheckBox16, soundCheckBox17, soundCheckBox18, soundCheckBox19, soundCheckBox20, soundCheckBox21, soundCheckBox22, soundCheckBox23, soundCheckBox24, soundCheckBox25, soundCheckBox26, soundCheckBox27, soundCheckBox28, soundCheckBox29, soundCheckBox30, soundCheckBox31, soundCheckBox32, soundCheckBox33 };
			soundCheckBoxes = new object[binder.CuyValues.Length];
			Parallel.For(0, binder.CuyValues.Length, new Action<int>(binder.CopyCuyEntry));
			binder.CuzValues = new object[] { soundFileTextBox1, soundFileTextBox2, soundFileTextBox3, soundFileTextBox4, soundFileTextBox5, soundFileTextBox6, soundFileTextBox7, soundFileTextBox8, soundFileTextBox9, soundFileTextBox10, soundFileTextBox11, soundFileTextBox12, soundFileTextBox13, soundFileTextBox14, soundFileTextBox15, soundFileTextBox16, soundFileTextBox17, soundFileTextBox18, soundFileTextBox19, soundFileTextBox20, soundFileTextBox21, soundFileTextBox22, soundFileTextBox23, soundFileTextBox24, soundFileTextBox25, soundFileTextBox26, soundFileTextBox27, soundFileTextBox28, soundFileTextBox29, soundFileTextBox30, soundFileTextBox31, soundFileTextBox32, soundFileTextBox33 };
			soundFileTextBoxes = new object[binder.CuzValues.Length];
			Parallel.For(0, binder.CuzValues.Length, new Action<int>(binder.CopyCuzEntry));
			binder.CvaValues = new object[] { volumeTrackBar1, volumeTrackBar2, volumeTrackBar3, volumeTrackBar4, volumeTrackBar5, volumeTrackBar6, volumeTrackBar7, volumeTrackBar8, volumeTrackBar9, volumeTrackBar10, volumeTrackBar11 };
			volumeTrackBars = new object[binder.CvaValues.Length];
			Parallel.For(0, binder.CvaValues.Length, new Action<int>(binder.CopyCvaEntry));
			binder.CvbValues = new object[] { levelTrackBar1, levelTrackBar2, levelTrackBar3 };
			levelTrackBars = new object[binder.CvbValues.Length];
			Parallel.For(0, binder.CvbValues.Length, new Action<int>(binder.CopyCvbEntry));
			binder.CvcValues = new object[] { extraCheckBox1, extraCheckBox2, extraCheckBox3, extraCheckBox4, extraCheckBox5, extraCheckBox6, extraCheckBox7, extraCheckBox8, extraCheckBox9, extraCheckBox10, extraCheckBox11, extraCheckBox12, extraCheckBox13, extraCheckBox14, extraCheckBox15, extraCheckBox16, extraCheckBox17, extraCheckBox18, extraCheckBox19, extraCheckBox20, extraCheckBox21, extraCheckBox22, extraCheckBox23, extraCheckBox24, extraCheckBox25, extraCheckBox26, extraCheckBox27, extraCheckBox28, extraCheckBox29, extraCheckBox30, extraCheckBox31, extraCheckBox32, extraCheckBox33 };
			extraCheckBoxes = new object[binder.CvcValues.Length];
			Parallel.For(0, binder.CvcValues.Length, new Action<int>(binder.CopyCvcEntry));
			binder.CvdValues = new object[] { extraTrackBar1, extraTrackBar2, extraTrackBar3, extraTrackBar4, extraTrackBar5, extraTrackBar6, extraTrackBar7, extraTrackBar8, extraTrackBar9, extraTrackBar10, extraTrackBar11, extraTrackBar12, extraTrackBar13, extraTrackBar14, extraTrackBar15, extraTrackBar16, extraTrackBar17, extraTrackBar18, extraTrackBar19, extraTrackBar20, extraTrackBar21, extraTrackBar22, extraTrackBar23, extraTrackBar24, extraTrackBar25, extraTrackBar26, extraTrackBar27, extraTrackBar28, extraTrackBar29, extraTrackBar30, extraTrackBar31, extraTrackBar32, extraTrackBar33 };
			extraTrackBars = new object[binder.CvdValues.Length];
			Parallel.For(0, binder.CvdValues.Length, new Action<int>(binder.CopyCvdEntry));
			binder.CveValues = new object[] { choiceRadioButton1, choiceRadioButton2, choiceRadioButton3, choiceRadioButton4, choiceRadioButton5, choiceRadioButton6, choiceRadioButton7, choiceRadioButton8 };
			choiceRadioButtons = new object[binder.CveValues.Length];
			Parallel.For(0, binder.CveValues.Length, new Action<int>(binder.CopyCveEntry));
			binder.CvfValues = new object[] { lightCheckBox1, lightCheckBox2, lightCheckBox3, lightCheckBox4, lightCheckBox5, lightCheckBox6, lightCheckBox7, lightCheckBox8, lightCheckBox9, lightCheckBox10, lightCheckBox11, lightCheckBox12, lightCheckBox13, lightCheckBox14, lightCheckBox15, lightCheckBox16, lightCheckBox17, lightCheckBox18, lightCheckBox19, lightCheckBox20, lightCheckBox21, lightCheckBox22, lightCheckBox23, lightCheckBox24, lightCheckBox25, lightCheckBox26, lightCheckBox27, lightCheckBox28, lightCheckBox29, lightCheckBox30, lightCheckBox31, lightCheckBox32, lightCheckBox33 };
			lightCheckBoxes = new object[binder.CvfValues.Length];
			Parallel.For(0, binder.CvfValues.Length, new Action<int>(binder.CopyCvfEntry));
			binder.CvgValues = new object[] { lightColorLabel1, lightColorLabel2, lightColorLabel3, lightColorLabel4, lightColorLabel5, lightColorLabel6, lightColorLabel7, lightColorLabel8, lightColorLabel9, lightColorLabel10, lightColorLabel11, lightColorLabel12, lightColorLabel13, lightColorLabel14, lightColorLabel15, lightColorLabel16, lightColorLabel17, lightColorLabel18, lightColorLabel19, lightColorLabel20, lightColorLabel21, lightColorLabel22, lightColorLabel23, lightColorLabel24, lightColorLabel25, lightColorLabel26, lightColorLabel27, lightColorLabel28, lightColorLabel29, lightColorLabel30, lightColorLabel31, lightColorLabel32, lightColorLabel33 };
			lightColorLabels = new object[binder.CvgValues.Length];
			Parallel.For(0, binder.CvgValues.Length, new Action<int>(binder.CopyCvgEntry));
			binder.CvhValues = new object[] { lightHexLabel1, lightHexLabel2, lightHexLabel3, lightHexLabel4, lightHexLabel5, lightHexLabel6, lightHexLabel7, lightHexLabel8, lightHexLabel9, lightHexLabel10, lightHexLabel11, lightHexLabel12, lightHexLabel13, lightHexLabel14, lightHexLabel15, lightHexLabel16, lightHexLabel17, lightHexLabel18, lightHexLabel19, lightHexLabel20, lightHexLabel21, lightHexLabel22, lightHexLabel23, lightHexLabel24, lightHexLabel25, lightHexLabel26, lightHexLabel27, lightHexLabel28, lightHexLabel29, lightHexLabel30, lightHexLabel31, lightHexLabel32, lightHexLabel33 };
			lightHexLabels = new object[binder.CvhValues.Length];
			Parallel.For(0, binder.CvhValues.Length, new Action<int>(binder.CopyCvhEntry));
			binder.CviValues = new object[] { lightTemperatureLabel1, lightTemperatureLabel2, lightTemperatureLabel3, lightTemperatureLabel4, lightTemperatureLabel5, lightTemperatureLabel6, lightTemperatureLabel7, lightTemperatureLabel8, lightTemperatureLabel9, lightTemperatureLabel10, lightTemperatureLabel11, lightTemperatureLabel12, lightTemperatureLabel13, lightTemperatureLabel14, lightTemperatureLabel15, lightTemperatureLabel16, lightTemperatureLabel17, lightTemperatureLabel18, lightTemperatureLabel19, lightTemperatureLabel20, lightTemperatureLabel21, lightTemperatureLabel22, lightTemperatureLabel23, lightTemperatureLabel24, lightTemperatureLabel25, lightTemperatureLabel26, lightTemperatureLabel27, lightTemperatureLabel28, lightTemperatureLabel29, lightTemperatureLabel30, lightTemperatureLabel31, lightTemperatureLabel32, lightTemperatureLabel33 };
			lightTemperatureLabels = new object[binder.CviValues.Length];
			Parallel.For(0, binder.CviValues.Length, new Action<int>(binder.CopyCviEntry));
			binder.CvjValues = new object[] { mailCheckBox1, mailCheckBox2, mailCheckBox3, mailCheckBox4, mailCheckBox5, mailCheckBox6, mailCheckBox7, mailCheckBox8, mailCheckBox9, mailCheckBox10, mailCheckBox11 };
			mailCheckBoxes = new object[binder.CvjValues.Length];
			Parallel.For(0, binder.CvjValues.Length, new Action<int>(binder.CopyCvjEntry));
			binder.CvkValues = new object[] { mailTextBox1, mailTextBox2, mailTextBox3, mailTextBox4, mailTextBox5, mailTextBox6, mailTextBox7, mailTextBox8, mailTextBox9, mailTextBox10, mailTextBox11 };
			mailTextBoxes = new object[binder.CvkValues.Length];
			Parallel.For(0, binder.CvkValues.Length, new Action<int>(binder.CopyCvkEntry));
			// Position N in this list must line up with position N of ControlKinds and of the
			// values array in LoadSettingsIntoControls. For example, position 0 is
			// brightnessTrackBar and SoundVolumeToAll, position 133 is mailComboBox1 and Mail.bwp,
			// and position 140 is mailComboBox2 and Mail.bww. The null at position 30 lines up
			// with settings.wl.bao, which is shown through choiceRadioButtons instead.
			binder.CuxValues = new object[] { brightnessTrackBar, voiceCheckBox, modeComboBox, optionControl4, optionControl5, optionControl6, optionControl7, optionControl8, optionControl9, optionControl10, optionControl11, optionControl12, optionControl13, optionControl14, optionControl15, optionControl16, optionControl17, optionControl18, optionControl19, optionControl20, optionControl21, optionControl22, optionControl23, optionControl24, optionControl25, optionControl26, optionControl27, optionControl28, optionControl29, optionControl30, null, optionControl32, optionControl33, optionControl34, optionControl35, optionControl36, optionControl37, optionControl38, optionControl39, optionControl40, optionControl41, optionControl42, optionControl43, optionControl44, optionControl45, optionControl46, optionControl47, optionControl48, optionControl49, optionControl50, optionControl51, optionControl52, optionControl53, optionControl54, optionControl55, optionControl56, optionControl57, optionControl58, optionControl59, optionControl60, optionControl61, optionControl62, optionControl63, optionControl64, optionControl65, optionControl66, optionControl67, optionControl68, optionControl69, optionControl70, optionControl71, optionControl72, optionControl73, optionControl74, optionControl75, optionControl76, optionControl77, optionControl78, optionControl79, optionControl80, optionControl81, optionControl82, optionControl83, optionControl84, optionControl85, optionControl86, optionControl87, optionControl88, optionControl89, optionControl90, optionControl91, optionControl92, optionControl93, optionControl94, optionControl95, optionControl96, optionControl97, optionControl98, optionControl99, optionControl100, optionControl101, optionControl102, optionControl103, optionControl104, optionControl105, optionControl106, optionControl107, optionControl108, optionControl109, optionControl110, optionControl111, optionControl112, optionControl113, optionControl114, optionControl115, optionControl116, optionControl117, optionControl118, optionControl119, optionControl120, optionControl121, optionControl122, optionControl123, optionControl124, optionControl125, optionControl126, optionControl127, optionControl128, optionControl129, optionControl130, optionControl131, optionControl132, optionControl133, mailComboBox1, optionControl135, optionControl136, optionControl137, optionControl138, optionControl139, optionControl140, mailComboBox2, optionControl142, optionControl143, optionControl144, optionControl145, optionControl146, optionControl147, null };
			// This array is sized from ControlKinds, not from CuxValues, because the load loop
			// walks ControlKinds and uses the same index into optionControls and values.
			optionControls = new object[ControlKinds.Length];
			Parallel.For(0, binder.CuxValues.Length, new Action<int>(binder.CopyCuxEntry));
		}

		/// <summary>
		/// Can be called from any thread. The arguments are packed into an InvokeContext and
		/// context.Show is queued on the UI thread, so this returns before Show runs.
		/// </summary>
		public void ApplySettingsAsync(AppModel settings, SettingsApplier settingsCallback, TestMailSender testMailCallback)
		{
			InvokeContext context = new InvokeContext();
			context.Owner = this;
			context.Settings = settings;
			context.SettingsCallbackValue = settingsCallback;
			context.TestMailCallbackValue = testMailCallback;
			this.BeginInvoke(new MethodInvoker(context.Show));
		}

		/// <summary>
		/// After this, handlers that read CurrentSettings see null until new settings are attached.
		/// </summary>
		private void HideAndReset()
		{
			Visible = false;
			CurrentSettings = null;
		}

		/// <summary>
		/// Queues LoadSettingsIntoControls on the UI thread with the settings as its only argument.
		/// The call is asynchronous, so the controls are filled only after this returns.
		/// </summary>
		private void PostSettings(AppModel settings)
		{
			this.BeginInvoke(new PostHandler(LoadSettingsIntoControls), new object[]
			{
				settings
			});
		}

		/// <summary>
		/// Must run on the UI thread. It re-enumerates the sound devices, selects voices and
		/// devices by matching stored values, fills each control group from the settings arrays by
		/// index, and then fills the remaining controls from the aligned values table. Each
		/// settings array must hold at least as many entries as its control group has controls.
		/// </summary>
		private void LoadSettingsIntoControls(AppModel settings)
		{
			// The device list and the combo are rebuilt together so that their indices stay
			// parallel for OnDeviceSelected.
			outputDevices = null;
			outputDevices = new ArrayList();
			deviceComboBox.Items.Clear();
			foreach (SlimDX.DirectSound.DeviceInformation device in SlimDX.DirectSound.DirectSound.GetDevices())
			{
				outputDevices.Add(device);
				deviceComboBox.Items.Add(device.Description);
			}

			// A stored voice that is still installed is selected by its index. Otherwise the first
			// Japanese voice is chosen, and when none exist the combo is left alone. VsVoices must
			// have at least three entries.
			if (voiceNames.Contains(settings.Sound.VsVoices[0]))
			{
				voiceComboBox1.SelectedIndex = voiceNames.IndexOf(settings.Sound.VsVoices[0]);
			}
			else
			{
				if (voiceComboBox1.Items.Count > 0)
				{
					voiceComboBox1.SelectedIndex = 0;
				}
			}
			if (voiceNames.Contains(settings.Sound.VsVoices[1]))
			{
				voiceComboBox2.SelectedIndex = voiceNames.IndexOf(settings.Sound.VsVoices[1]);
			}
			else
			{
				if (voiceComboBox2.Items.Count > 0)
				{
					voiceComboBox2.SelectedIndex = 0;
				}
			}
			if (voiceNames.Contains(settings.Sound.VsVoices[2]))
			{
				voiceComboBox3.SelectedIndex = voiceNames.IndexOf(settings.Sound.VsVoices[2]);
			}
			else
			{
				if (voiceComboBox3.Items.Count > 0)
				{
					voiceComboBox3.SelectedIndex = 0;
				}
			}
			for (int i = 0; i < soundCheckBoxes.Length; i++) ((CheckBox)soundCheckBoxes[i]).Checked = settings.Sound.SoundEnabled[i];
			for (int i = 0; i < soundFileTextBoxes.Length; i++) ((TextBox)soundFileTextBoxes[i]).Text = settings.Sound.SoundPaths[i];
			for (int i = 0; i < volumeTrackBars.Length; i++) ((TrackBar)volumeTrackBars[i]).Value = settings.Sound.SoundVolumesToIs[i];
			// The bound of three is fixed here, matching the three level sliders.
			for (int i = 0; i < 3; i++) ((TrackBar)levelTrackBars[i]).Value = settings.Sound.SoundVolumesToStage[i];
			for (int i = 0; i < extraCheckBoxes.Length; i++) ((CheckBox)extraCheckBoxes[i]).Checked = settings.Sound.VsEnabledToIs[i];
			for (int i = 0; i < extraTrackBars.Length; i++) ((TrackBar)extraTrackBars[i]).Value = settings.Sound.VsVolumeToIs[i];
			for (int i = 0; i < mailCheckBoxes.Length; i++) ((CheckBox)mailCheckBoxes[i]).Checked = settings.Mail.bxa[i];
			for (int i = 0; i < mailTextBoxes.Length; i++) ((TextBox)mailTextBoxes[i]).Text = settings.Mail.bxc[i];
            int index;
            // The interval combos are matched on the item text of the stored number. For example,
            // a stored 5 selects the item "5" if there is one, and any other value falls back to
            // the first item.
            if ((index = valueComboBox2.Items.IndexOf(settings.Sound.VsCdIntervals[1].ToString())) != -1) valueComboBox2.SelectedIndex = index; else valueComboBox2.SelectedIndex = 0;
			if ((index = valueComboBox1.Items.IndexOf(settings.Sound.VsCdIntervals[0].ToString())) != -1) valueComboBox1.SelectedIndex = index; else valueComboBox1.SelectedIndex = 0;
			// The device is matched on the DriverGuid string. With no match, the first device is
			// selected.
			index = 0;
			for (int i = 0; i < outputDevices.Count; i++)
			{
				if (((SlimDX.DirectSound.DeviceInformation)outputDevices[i]).DriverGuid.ToString() == settings.Sound.DsDevice)
				{
					index = i;
					break;
				}
			}
			deviceComboBox.SelectedIndex = index;
			((RadioButton)choiceRadioButtons[settings.wl.bao]).Checked = true;
			// Each half-step from 1 selects the next scale item. For example, 2.7 falls in [2.5,
			// 3) and selects index 3, and anything from 9 up selects 16. A value below 1 keeps
			// index 0 from the line before.
			double scale = settings.wi.cec;
			scaleComboBox.SelectedIndex = 0;
			if (scale >= 1 && scale < 1.5) scaleComboBox.SelectedIndex = 0;
			else if (scale >= 1.5 && scale < 2) scaleComboBox.SelectedIndex = 1;
			else if (scale >= 2 && scale < 2.5) scaleComboBox.SelectedIndex = 2;
			else if (scale >= 2.5 && scale < 3) scaleComboBox.SelectedIndex = 3;
			else if (scale >= 3 && scale < 3.5) scaleComboBox.SelectedIndex = 4;
			else if (scale >= 3.5 && scale < 4) scaleComboBox.SelectedIndex = 5;
			else if (scale >= 4 && scale < 4.5) scaleComboBox.SelectedIndex = 6;
			else if (scale >= 4.5 && scale < 5) scaleComboBox.SelectedIndex = 7;
			else if (scale >= 5 && scale < 5.5) scaleComboBox.SelectedIndex = 8;
			else if (scale >= 5.5 && scale < 6) scaleComboBox.SelectedIndex = 9;
			else if (scale >= 6 && scale < 6.5) scaleComboBox.SelectedIndex = 10;
			else if (scale >= 6.5 && scale < 7) scaleComboBox.SelectedIndex = 11;
			else if (scale >= 7 && scale < 7.5) scaleComboBox.SelectedIndex = 12;
			else if (scale >= 7.5 && scale < 8) scaleComboBox.SelectedIndex = 13;
			else if (scale >= 8 && scale < 8.5) scaleComboBox.SelectedIndex = 14;
			else if (scale >= 8.5 && scale < 9) scaleComboBox.SelectedIndex = 15;
			else if (scale >= 9) scaleComboBox.SelectedIndex = 16;
			// Each stored duration is a total in seconds, split into whole minutes and the
			// remainder. For example, 125 gives 2 minutes and 5 seconds.
			int minutes1 = settings.wp.buv / 60;
			secondsUpDown1.Value = settings.wp.buv - minutes1 * 60;
			minutesUpDown1.Value = minutes1;
			int minutes2 = settings.wp.bux / 60;
			secondsUpDown2.Value = settings.wp.bux - minutes2 * 60;
			minutesUpDown2.Value = minutes2;
			int minutes3 = settings.wq.chv / 60;
			secondsUpDown3.Value = settings.wq.chv - minutes3 * 60;
			minutesUpDown3.Value = minutes3;
			int minutes4 = settings.wq.chx / 60;
			secondsUpDown4.Value = settings.wq.chx - minutes4 * 60;
			minutesUpDown4.Value = minutes4;
			int minutes5 = settings.wr.ciy / 60;
			secondsUpDown5.Value = settings.wr.ciy - minutes5 * 60;
			minutesUpDown5.Value = minutes5;
			int minutes6 = settings.wr.cio / 60;
			secondsUpDown6.Value = settings.wr.cio - minutes6 * 60;
			minutesUpDown6.Value = minutes6;
			int minutes7 = settings.wr.ciq / 60;
			secondsUpDown7.Value = settings.wr.ciq - minutes7 * 60;
			minutesUpDown7.Value = minutes7;
			int minutes8 = settings.wr.cis / 60;
			secondsUpDown8.Value = settings.wr.cis - minutes8 * 60;
			minutesUpDown8.Value = minutes8;
			int minutes9 = settings.wr.civ / 60;
			secondsUpDown9.Value = settings.wr.civ - minutes9 * 60;
			minutesUpDown9.Value = minutes9;
			// When Defined is false, the box shows the indeterminate state, which the help text
			// describes as leaving that light uncontrolled. Otherwise the box shows Enabled.
			for (int i = 0; i < lightCheckBoxes.Length; i++)
			{
				if (settings.Hue.Lights[i].Defined)
				{
					((CheckBox)lightCheckBoxes[i]).Checked = settings.Hue.Lights[i].Enabled;
				}
				else
				{
					((CheckBox)lightCheckBoxes[i]).CheckState = CheckState.Indeterminate;
				}
			}
			// The colour-temperature labels show the value with a " K" suffix, or "OFF" when UseTemperature
			// is false.
			for (int i = 0; i < lightTemperatureLabels.Length; i++)
			{
				if (settings.Hue.Lights[i].UseTemperature)
				{
					((Label)lightTemperatureLabels[i]).Text = settings.Hue.Lights[i].Temperature.ToString() + " K";
				}
				else
				{
					((Label)lightTemperatureLabels[i]).Text = "OFF";
				}
			}
			// Defined and Enabled follow the same pattern: Defined false shows the indeterminate state,
			// otherwise Enabled sets the check.
			if (settings.Hue.DefaultWhite.Defined)
			{
				percentCheckBox.Checked = settings.Hue.DefaultWhite.Enabled;
			}
			else
			{
				percentCheckBox.CheckState = CheckState.Indeterminate;
			}
			// The brightness label is rebuilt from the stored percentage, and the panel is
			// invalidated so that it repaints with the new settings.
			PercentLabel.Text = "までの " + settings.Hue.DefaultWhite.Brightness.ToString() + " %";
			PercentPanel.Invalidate();
			if (settings.Hue.DefaultWhite.UseTemperature)
			{
				PercentValueLabel.Text = settings.Hue.DefaultWhite.Temperature.ToString() + " K";
			}
			else
			{
				PercentValueLabel.Text = "OFF";
			}
			if (settings.Hue.DefaultColor.Defined)
			{
				barCheckBox.Checked = settings.Hue.DefaultColor.Enabled;
			}
			else
			{
				barCheckBox.CheckState = CheckState.Indeterminate;
			}
			// The default-colour section has no brightness label, so only its two panels are
			// repainted and its temperature label is set.
			ChartPanel.Invalidate();
			BarPanel.Invalidate();
			if (settings.Hue.DefaultColor.UseTemperature)
			{
				BarValueLabel.Text = settings.Hue.DefaultColor.Temperature.ToString() + " K";
			}
			else
			{
				BarValueLabel.Text = "OFF";
			}
			if (settings.Hue.Ambience.Defined)
			{
				secondCheckBox.Checked = settings.Hue.Ambience.Enabled;
			}
			else
			{
				secondCheckBox.CheckState = CheckState.Indeterminate;
			}
			SecondPercentLabel.Text = "までの " + settings.Hue.Ambience.Brightness.ToString() + " %";
			SecondPanel.Invalidate();
			if (settings.Hue.Ambience.UseTemperature)
			{
				SecondValueLabel.Text = settings.Hue.Ambience.Temperature.ToString() + " K";
			}
			else
			{
				SecondValueLabel.Text = "OFF";
			}
			// The auto-apply option is cleared on every load, whatever was chosen before.
			AutoApplyCheckBox.Checked = false;
			// A stored mail option outside the combo's range resets the box and the value to the
			// first item. An in-range value is applied later through the values array.
			if (settings.Mail.bwp < 0 || !(settings.Mail.bwp < mailComboBox1.Items.Count)) { mailComboBox1.SelectedIndex = 0; settings.Mail.bwp = 0; }
			if (settings.Mail.bww < 0 || !(settings.Mail.bww < mailComboBox2.Items.Count)) { mailComboBox2.SelectedIndex = 0; settings.Mail.bww = 0; }
			// General and Hue.Secure have no slot in ControlKinds.
			logEnabledCheckBox.Checked = settings.General.LogEnabled;
			optionCheckBox1.Checked = settings.General.OptionOne;
			optionCheckBox2.Checked = settings.General.OptionTwo;
			optionCheckBox3.Checked = settings.General.OptionThree;
			optionCheckBox4.Checked = settings.General.OptionFour;
			optionCheckBox5.Checked = settings.General.OptionFive;
			optionCheckBox6.Checked = settings.General.OptionSix;
			optionCheckBox7.Checked = settings.General.OptionSeven;
			// PollInterval is shown one lower: a stored 1 selects index 0. A stored 0 gives -1,
			// which clears the selection.
			pollIntervalComboBox.SelectedIndex = settings.General.PollInterval - 1;
			secureCheckBox.Checked = settings.Hue.Secure;
			// The order of this array must match CuxValues and ControlKinds exactly. Several
			// stored numbers get +1 before they are shown, for example 0 shows as 1. Ann2AreaNotificationMode gets −1,
			// clamped at 0, so a stored 0 or 1 both select index 0. Two fields are decoded from
			// Base64 UTF-8 before display, and the flag enums are spread into one bool per
			// checkbox.
			object[] values = { settings.Sound.SoundVolumeToAll, settings.Sound.DsEnabled, settings.Sound.DsAlternativeDevice, settings.Sound.PreloadEnabled, settings.Sound.BeepEnabled, settings.Sound.SoundInterval, settings.Sound.SoundStopsAfter, settings.Sound.VsEnabled[0], settings.Sound.VsEnabled[1], settings.Sound.VsEnabled[2], settings.Sound.VsAnn1Repeats, settings.Sound.VsAnn2Required, settings.Sound.VsAddIsToCdEnabled, settings.Sound.VsAddTrainingEnabled, settings.Sound.VsCdSokujiEnabled, settings.Sound.VsNotifyAreaEnabled, settings.Sound.VsNotifyAreaEsi, settings.Sound.VsModRenotifyEnabled, settings.Sound.VsModRenotifyEsi, settings.Sound.VsModRenotifyChangedOnlyEnabled, settings.Sound.VsAnnWordIntervals[0], settings.Sound.VsAnnWordIntervals[1], settings.Sound.VsAnnVelocities[0], settings.Sound.VsAnnVelocities[1], settings.Sound.VsAddIsToCdIntervals[1], settings.Sound.VsAddIsToCdIntervals[0], settings.Sound.VsEnabledToIsEnabled, settings.Sound.VsVolumeToIsEnabled, settings.Sound.VsVolumeToIsAll,
				settings.wl.ban, settings.wl.bao, settings.wl.bap, settings.wl.baq, settings.wl.bar,
				settings.wm.ctg, settings.wn.cal, settings.wo.cuf, settings.wo.cug, settings.wz.wc, settings.wz.wd, settings.wz.we,
				settings.wp.but, settings.wp.buu, settings.wr.cim, settings.wp.buw, settings.wr.ciw, settings.wr.cix,
				settings.Sound.TurnOffDisplayEnabled,
				settings.wx.cou, settings.wx.cov, settings.wx.cow == null ? "" : settings.wx.cow.ToString(), settings.wx.cox, settings.wx.coy, settings.wx.coz + 1, settings.wx.cpa,
				settings.wr.cin, settings.wr.cip, settings.wr.cir, settings.wr.ciu,
				settings.Sound.SleepmodeEnabled, settings.Sound.SleepmodeBorderIs + 1, settings.Sound.SleepmodeDurations[0], settings.Sound.SleepmodeDurations[1], settings.Sound.SleepmodeDurations[2], settings.Sound.SleepmodeDurations[3],
				settings.wy.etx, settings.wy.ety, settings.wy.etz == null ? "" : settings.wy.etz.ToString(), settings.wy.eua, settings.wy.eub, settings.wy.euc + 1, settings.wy.eud,
				settings.ws.cbz, settings.ws.cca,
				settings.wt.exb, settings.wt.exd, settings.wt.exg, (settings.wt.exe & AlertFlags.First) == AlertFlags.First, (settings.wt.exe & AlertFlags.Second) == AlertFlags.Second, (settings.wt.exe & AlertFlags.Third) == AlertFlags.Third, (settings.wt.exe & AlertFlags.Fourth) == AlertFlags.Fourth, (settings.wt.exe & AlertFlags.Fifth) == AlertFlags.Fifth, (settings.wt.exe & AlertFlags.Sixth) == AlertFlags.Sixth, settings.wt.exf,
				settings.Sound.StartFromBeginningWesiChangesEnabled, settings.Sound.StartFromBeginningWesiGoesUpEnabled, settings.Sound.NotificationAfterSoundStoppedEnabled, settings.Sound.NotifyAtLeastOneTimeEnabled, settings.Sound.IgnoreAnn2RequirementEnabled,
				settings.wl.bas, settings.wl.bat,
				settings.wj.bcf, (settings.wj.bcg & NotifyFlags.First) == NotifyFlags.First, (settings.wj.bcg & NotifyFlags.Second) == NotifyFlags.Second, (settings.wj.bcg & NotifyFlags.Third) == NotifyFlags.Third, (settings.wj.bcg & NotifyFlags.Fourth) == NotifyFlags.Fourth, (settings.wj.bcg & NotifyFlags.Fifth) == NotifyFlags.Fifth, (settings.wj.bcg & NotifyFlags.Sixth) == NotifyFlags.Sixth,
				settings.wu.cch, settings.wu.cci, settings.wu.ccj + 1, settings.wu.cck,
				settings.wi.cea, settings.wi.ceb + 1,
				settings.wq.cht, settings.wq.chu, settings.wr.cit, settings.wq.chw, 
				settings.Sound.VolumeAfterSoundStopped, settings.Sound.NotNotifyMagnitude1Enabled, settings.Sound.BeepOnlyFirstTimeEnabled, settings.Sound.NotificationWaitsEnabled, settings.Sound.NotificationBeforeSoundStoppedWaitsEnabled, settings.Sound.NotificationAfterSoundStoppedWaitsEnabled, settings.Sound.CancelNotificationWaitsEnabled, settings.Sound.ReNotifyFinalReportEnabled, settings.Sound.Ann2AreaNotificationMode > 0 ? settings.Sound.Ann2AreaNotificationMode - 1 : 0, settings.Sound.CdNotificationAfterSoundStoppedSendCmdToHue,
				settings.Remote.HostEnabled, settings.Remote.User, settings.Remote.Port,
				settings.Hue.Enabled, settings.Hue.BridgeAddressText,
				settings.Mail.bwf, settings.Mail.bwg, settings.Mail.bwh, settings.Mail.bwi, settings.Mail.bwj, settings.Mail.bwk, settings.Mail.bwl, DecodeBase64Utf8(settings.Mail.bwm), settings.Mail.bwn, settings.Mail.bwo.ToString(), settings.Mail.bwp, settings.Mail.bwq, settings.Mail.bwr, settings.Mail.bws, DecodeBase64Utf8(settings.Mail.bwt), settings.Mail.bwu, settings.Mail.bwv.ToString(), settings.Mail.bww, settings.Mail.bwx, settings.Mail.bwy, settings.Mail.bxg, settings.Mail.bxh, settings.Mail.bwz, settings.Mail.bxb, null };
			// Each slot is set according to its kind string, and the value is cast to bool for
			// chBox and to int for tBar, coBox and NUD. A kind outside these five cases leaves the
			// slot untouched. The slots whose control or value is null must carry such a kind, or
			// the cast or ToString would fail.
			for (int i = 0; i < ControlKinds.Length; i++)
			{
				switch (ControlKinds[i])
				{
					case "chBox":
						((CheckBox)optionControls[i]).Checked = (bool)values[i];
						break;
					case "tBox":
						((TextBox)optionControls[i]).Text = values[i].ToString();
						break;
					case "tBar":
						((TrackBar)optionControls[i]).Value = (int)values[i];
						break;
					case "coBox":
						((ComboBox)optionControls[i]).SelectedIndex = (int)values[i];
						break;
					case "NUD":
						((NumericUpDown)optionControls[i]).Value = (int)values[i];
						break;
				}
			}
		}

		/// <summary>
		/// The button's Tag encodes the target text box. The first character is a group and the
		/// next two are an item. For example, "203" gives 2 * 10 + 3 = 23, while item 10 maps to 30
		/// plus the group, so "110" gives 31.
		/// </summary>
		private void BrowseSoundFile(object sender, EventArgs e)
		{
			if(soundFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Substring(1, 2) needs a Tag of at least three characters.
				int group = Convert.ToInt32(((string)((Button)sender).Tag).Substring(0, 1));
				int item = Convert.ToInt32(((string)((Button)sender).Tag).Substring(1, 2));
				int index = 0;
				// Items below 10 fill indices 0 to 29 in blocks of ten per group. The item-10
				// boxes sit after them at 30 to 32.
				if (item == 10) index += 30 + group; else index = group * 10 + item;
				((TextBox)soundFileTextBoxes[index]).Text = soundFileDialog.FileName;
				((TextBox)soundFileTextBoxes[index]).Select(((TextBox)soundFileTextBoxes[index]).Text.Length, 0);
			}
		}

		private void HandleFileDrop(object sender, DragEventArgs e)
		{
			// When several files are dropped, only the first path is kept.
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			((TextBox)sender).Text = files[0];
			((TextBox)sender).Select(((TextBox)sender).Text.Length, 0);
		}

		/// <summary>
		/// Only file-list drags are accepted. Any other data shows the no-drop cursor.
		/// </summary>
		private void HandleFileDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.All; else e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// The Tag has the same group and item format as the browse buttons. The pair is passed to
		/// SetEnabled, which decides the stored slot.
		/// </summary>
		private void OnLightFlagChanged(object sender, EventArgs e)
		{
			// Expects the same three-character Tag layout as BrowseSoundFile, with the group first
			// and then two item digits.
			int group = Convert.ToInt32(((string)((CheckBox)sender).Tag).Substring(0, 1));
			int item = Convert.ToInt32(((string)((CheckBox)sender).Tag).Substring(1, 2));
			CurrentSettings.Sound.SetEnabled(group, item, ((CheckBox)sender).Checked);
		}

		private void OnLightTextChanged(object sender, EventArgs e)
		{
			// The text box Tag uses the same group and item layout, and SetPath decides where the
			// text is stored.
			int group = Convert.ToInt32(((string)((TextBox)sender).Tag).Substring(0, 1));
			int item = Convert.ToInt32(((string)((TextBox)sender).Tag).Substring(1, 2));
			CurrentSettings.Sound.SetPath(group, item, ((TextBox)sender).Text);
		}

		/// <summary>
		/// The slider's Tag holds its index into SoundVolumesToIs as a decimal string.
		/// </summary>
		private void StoreFirstTrackValue(TrackBar trackBar)
		{
			// The Tag must parse as an integer within the bounds of SoundVolumesToIs, or Convert
			// or the array write throws.
			int index = Convert.ToInt32((string)trackBar.Tag);
			CurrentSettings.Sound.SoundVolumesToIs[index] = trackBar.Value;
		}

		/// <summary>
		/// Works like StoreFirstTrackValue, but writes into SoundVolumesToStage.
		/// </summary>
		private void StoreSecondTrackValue(TrackBar trackBar)
		{
			int index = Convert.ToInt32((string)trackBar.Tag);
			CurrentSettings.Sound.SoundVolumesToStage[index] = trackBar.Value;
		}

		private void OnVoiceCheckChanged(object sender, EventArgs e)
		{
			// Writes the same DsEnabled value that slot 1 of the load table shows in this
			// checkbox.
			CurrentSettings.Sound.DsEnabled = voiceCheckBox.Checked;
		}
		
		private void OnDeviceSelected(object sender, EventArgs e)
		{
			// The combo index is mapped back through outputDevices, which shares its order, and
			// the device's GUID string is stored. An index of -1 would fail the lookup.
			CurrentSettings.Sound.DsDevice = ((SlimDX.DirectSound.DeviceInformation)outputDevices[((ComboBox)sender).SelectedIndex]).DriverGuid.ToString();
		}
		
		private void OnModeSelected(object sender, EventArgs e)
		{
			// Stores the raw combo index, 0 or 1 for the two items added in the constructor.
			CurrentSettings.Sound.DsAlternativeDevice = ((ComboBox)sender).SelectedIndex;
		}
		
		private void OnFlagKChanged(object sender, EventArgs e)
		{
			// Writes PreloadEnabled, slot 3 of the load table.
			CurrentSettings.Sound.PreloadEnabled = ((CheckBox)sender).Checked;
		}
		
		private void OnFlagLChanged(object sender, EventArgs e)
		{
			// Writes BeepEnabled, slot 4 of the load table.
			CurrentSettings.Sound.BeepEnabled = ((CheckBox)sender).Checked;
		}
		
		private void OnCountMChanged(object sender, EventArgs e)
		{
			// The decimal value is truncated to int for SoundInterval.
			CurrentSettings.Sound.SoundInterval = (int)((NumericUpDown)sender).Value;
		}
		
		private void OnCountNChanged(object sender, EventArgs e)
		{
			// Likewise, the value is truncated to int for SoundStopsAfter.
			CurrentSettings.Sound.SoundStopsAfter = (int)((NumericUpDown)sender).Value;
		}
		
		/// <summary>
		/// The label text comes from a fixed slider, while the stored slot comes from the sender's
		/// Tag. Moving slider 11 therefore updates volumeLabel11 and writes the index named in its
		/// Tag.
		/// </summary>
		private void OnDoiSliderMoved(object sender, EventArgs e)
		{
			volumeLabel11.Text = volumeTrackBar11.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		/// <summary>
		/// Works the same way for slider 1. The remaining handlers up to slider 10 each pair one
		/// label with one slider.
		/// </summary>
		private void OnCxxSliderMoved(object sender, EventArgs e)
		{
			volumeLabel1.Text = volumeTrackBar1.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCwoSliderMoved(object sender, EventArgs e)
		{
			volumeLabel2.Text = volumeTrackBar2.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCxmSliderMoved(object sender, EventArgs e)
		{
			volumeLabel3.Text = volumeTrackBar3.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCxaSliderMoved(object sender, EventArgs e)
		{
			volumeLabel4.Text = volumeTrackBar4.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCylSliderMoved(object sender, EventArgs e)
		{
			volumeLabel5.Text = volumeTrackBar5.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCxzSliderMoved(object sender, EventArgs e)
		{
			volumeLabel6.Text = volumeTrackBar6.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCyxSliderMoved(object sender, EventArgs e)
		{
			volumeLabel7.Text = volumeTrackBar7.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCzvSliderMoved(object sender, EventArgs e)
		{
			volumeLabel8.Text = volumeTrackBar8.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnCzjSliderMoved(object sender, EventArgs e)
		{
			volumeLabel9.Text = volumeTrackBar9.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		private void OnDahSliderMoved(object sender, EventArgs e)
		{
			volumeLabel10.Text = volumeTrackBar10.Value.ToString();
			StoreFirstTrackValue((TrackBar)sender);
		}
		
		/// <summary>
		/// The level sliders write to fixed SoundVolumesToStage slots instead of using their Tags.
		/// </summary>
		private void OnFirstLevelChanged(object sender, EventArgs e)
		{
			// Writes slot 0 directly. The Tag-driven StoreSecondTrackValue is not used here.
			levelLabel1.Text = levelTrackBar1.Value.ToString();
			CurrentSettings.Sound.SoundVolumesToStage[0] = levelTrackBar1.Value;
		}
		
		private void OnSecondLevelChanged(object sender, EventArgs e)
		{
			levelLabel2.Text = levelTrackBar2.Value.ToString();
			CurrentSettings.Sound.SoundVolumesToStage[1] = levelTrackBar2.Value;
		}
		
		private void OnThirdLevelChanged(object sender, EventArgs e)
		{
			levelLabel3.Text = levelTrackBar3.Value.ToString();
			CurrentSettings.Sound.SoundVolumesToStage[2] = levelTrackBar3.Value;
		}
		
		/// <summary>
		/// The brightness slider is slot 0 of the load table and writes SoundVolumeToAll.
		/// </summary>
		private void OnBrightnessChanged(object sender, EventArgs e)
		{
			brightnessLabel.Text = brightnessTrackBar.Value.ToString();
			CurrentSettings.Sound.SoundVolumeToAll = brightnessTrackBar.Value;
		}
		
		/// <summary>
		/// Tags "1" to "3" map to VsEnabled[0] to VsEnabled[2]. Any other Tag is ignored.
		/// </summary>
		private void OnLightEnabledChanged(object sender, EventArgs e)
		{
			switch ((string)((CheckBox)sender).Tag)
			{
				case "1":
					CurrentSettings.Sound.VsEnabled[0] = ((CheckBox)sender).Checked;
					break;
				case "2":
					CurrentSettings.Sound.VsEnabled[1] = ((CheckBox)sender).Checked;
					break;
				case "3":
					CurrentSettings.Sound.VsEnabled[2] = ((CheckBox)sender).Checked;
					break;
			}
		}
		
		private void OnSoundChannelSelected(object sender, EventArgs e)
		{
			switch ((string)((ComboBox)sender).Tag)
			{
				case "1":
					// The combo index is looked up in voiceNames, which holds the same names in
					// the same order. A cleared selection of -1 would throw.
					CurrentSettings.Sound.VsVoices[0] = (string)voiceNames[((ComboBox)sender).SelectedIndex];
					break;
				case "2":
					CurrentSettings.Sound.VsVoices[1] = (string)voiceNames[((ComboBox)sender).SelectedIndex];
					break;
				case "3":
					CurrentSettings.Sound.VsVoices[2] = (string)voiceNames[((ComboBox)sender).SelectedIndex];
					break;
			}
		}
		
		/// <summary>
		/// Tags "1" and "2" map to VsAnnWordIntervals[0] and VsAnnWordIntervals[1]. The stored value is the raw combo index.
		/// </summary>
		private void OnTimeSlotSelected(object sender, EventArgs e)
		{
			switch ((string)((ComboBox)sender).Tag)
			{
				case "1":
					CurrentSettings.Sound.VsAnnWordIntervals[0] = ((ComboBox)sender).SelectedIndex;
					break;
				case "2":
					CurrentSettings.Sound.VsAnnWordIntervals[1] = ((ComboBox)sender).SelectedIndex;
					break;
			}
		}
		
		/// <summary>
		/// Tag "1" writes VsAnnVelocities[0] and Tag "2" writes VsAnnVelocities[1], matching slots
		/// 22 and 23 of the load table. The value is truncated to int.
		/// </summary>
		private void OnNumberSlotChanged(object sender, EventArgs e)
		{
			switch ((string)((NumericUpDown)sender).Tag)
			{
				case "1":
					CurrentSettings.Sound.VsAnnVelocities[0] = (int)((NumericUpDown)sender).Value;
					break;
				case "2":
					CurrentSettings.Sound.VsAnnVelocities[1] = (int)((NumericUpDown)sender).Value;
					break;
			}
		}
		
		/// <summary>
		/// The mapping is crossed: Tag "1" writes VsAddIsToCdIntervals[1] and Tag "2" writes VsAddIsToCdIntervals[0]. This matches
		/// the load order, where VsAddIsToCdIntervals[1] comes before VsAddIsToCdIntervals[0] in the values array.
		/// </summary>
		private void OnSwappedNumberChanged(object sender, EventArgs e)
		{
			switch ((string)((NumericUpDown)sender).Tag)
			{
				case "1":
					CurrentSettings.Sound.VsAddIsToCdIntervals[1] = (int)((NumericUpDown)sender).Value;
					break;
				case "2":
					CurrentSettings.Sound.VsAddIsToCdIntervals[0] = (int)((NumericUpDown)sender).Value;
					break;
			}
		}
    }
}
