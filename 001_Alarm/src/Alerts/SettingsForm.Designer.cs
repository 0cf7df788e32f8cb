using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alerts
{
	partial class SettingsForm
	{
		/// <summary>
		/// Creates, lays out and wires the controls. The handlers are hooked after each control's
		/// range and Tag are set, so nothing fires before CurrentSettings exists. Slot groups of 33
		/// use the Tag "GII" (stage, then intensity 00-10) that the handlers parse.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.logFolderDialog = new FolderBrowserDialog();
			this.outputFolderDialog = new FolderBrowserDialog();
			this.soundFileDialog = new OpenFileDialog();
			this.soundFileDialog.Filter = "音声ファイル (*.wav;*.mp3)|*.wav;*.mp3|すべてのファイル (*.*)|*.*";
			TabControl tabs = new TabControl();
			tabs.Location = new Point(4, 4);
			tabs.Size = new Size(952, 604);
			tabs.SizeMode = TabSizeMode.Fixed;
			tabs.ItemSize = new Size(96, 20);
			this.SuspendLayout();
			tabs.SuspendLayout();
			//
			// 音声: one row per intensity, one column per stage
			//
			TabPage soundPage = AddPage(tabs, "音声");
			for (int stage = 0; stage < 3; stage++) Caption(soundPage, 64 + stage * 260, 6, Stages[stage]);
			for (int intensity = 0; intensity < 11; intensity++) Caption(soundPage, 6, 34 + intensity * 26, IntensityName(intensity));
			this.levelTrackBar1 = Slider(soundPage, 110, 6, 110, this.OnFirstLevelChanged);
			this.levelLabel1 = Caption(soundPage, 222, 6, "0");
			this.levelTrackBar2 = Slider(soundPage, 370, 6, 110, this.OnSecondLevelChanged);
			this.levelLabel2 = Caption(soundPage, 482, 6, "0");
			this.levelTrackBar3 = Slider(soundPage, 630, 6, 110, this.OnThirdLevelChanged);
			this.levelLabel3 = Caption(soundPage, 742, 6, "0");
			Caption(soundPage, 830, 6, "音量");
			AddSoundSlot(soundPage, 0, 0, out this.soundCheckBox1, out this.soundFileTextBox1);
			AddSoundSlot(soundPage, 0, 1, out this.soundCheckBox2, out this.soundFileTextBox2);
			AddSoundSlot(soundPage, 0, 2, out this.soundCheckBox3, out this.soundFileTextBox3);
			AddSoundSlot(soundPage, 0, 3, out this.soundCheckBox4, out this.soundFileTextBox4);
			AddSoundSlot(soundPage, 0, 4, out this.soundCheckBox5, out this.soundFileTextBox5);
			AddSoundSlot(soundPage, 0, 5, out this.soundCheckBox6, out this.soundFileTextBox6);
			AddSoundSlot(soundPage, 0, 6, out this.soundCheckBox7, out this.soundFileTextBox7);
			AddSoundSlot(soundPage, 0, 7, out this.soundCheckBox8, out this.soundFileTextBox8);
			AddSoundSlot(soundPage, 0, 8, out this.soundCheckBox9, out this.soundFileTextBox9);
			AddSoundSlot(soundPage, 0, 9, out this.soundCheckBox10, out this.soundFileTextBox10);
			AddSoundSlot(soundPage, 1, 0, out this.soundCheckBox11, out this.soundFileTextBox11);
			AddSoundSlot(soundPage, 1, 1, out this.soundCheckBox12, out this.soundFileTextBox12);
			AddSoundSlot(soundPage, 1, 2, out this.soundCheckBox13, out this.soundFileTextBox13);
			AddSoundSlot(soundPage, 1, 3, out this.soundCheckBox14, out this.soundFileTextBox14);
			AddSoundSlot(soundPage, 1, 4, out this.soundCheckBox15, out this.soundFileTextBox15);
			AddSoundSlot(soundPage, 1, 5, out this.soundCheckBox16, out this.soundFileTextBox16);
			AddSoundSlot(soundPage, 1, 6, out this.soundCheckBox17, out this.soundFileTextBox17);
			AddSoundSlot(soundPage, 1, 7, out this.soundCheckBox18, out this.soundFileTextBox18);
			AddSoundSlot(soundPage, 1, 8, out this.soundCheckBox19, out this.soundFileTextBox19);
			AddSoundSlot(soundPage, 1, 9, out this.soundCheckBox20, out this.soundFileTextBox20);
			AddSoundSlot(soundPage, 2, 0, out this.soundCheckBox21, out this.soundFileTextBox21);
			AddSoundSlot(soundPage, 2, 1, out this.soundCheckBox22, out this.soundFileTextBox22);
			AddSoundSlot(soundPage, 2, 2, out this.soundCheckBox23, out this.soundFileTextBox23);
			AddSoundSlot(soundPage, 2, 3, out this.soundCheckBox24, out this.soundFileTextBox24);
			AddSoundSlot(soundPage, 2, 4, out this.soundCheckBox25, out this.soundFileTextBox25);
			AddSoundSlot(soundPage, 2, 5, out this.soundCheckBox26, out this.soundFileTextBox26);
			AddSoundSlot(soundPage, 2, 6, out this.soundCheckBox27, out this.soundFileTextBox27);
			AddSoundSlot(soundPage, 2, 7, out this.soundCheckBox28, out this.soundFileTextBox28);
			AddSoundSlot(soundPage, 2, 8, out this.soundCheckBox29, out this.soundFileTextBox29);
			AddSoundSlot(soundPage, 2, 9, out this.soundCheckBox30, out this.soundFileTextBox30);
			AddSoundSlot(soundPage, 0, 10, out this.soundCheckBox31, out this.soundFileTextBox31);
			AddSoundSlot(soundPage, 1, 10, out this.soundCheckBox32, out this.soundFileTextBox32);
			AddSoundSlot(soundPage, 2, 10, out this.soundCheckBox33, out this.soundFileTextBox33);
			this.volumeTrackBar1 = AddVolume(soundPage, 0, out this.volumeLabel1, this.OnCxxSliderMoved);
			this.volumeTrackBar2 = AddVolume(soundPage, 1, out this.volumeLabel2, this.OnCwoSliderMoved);
			this.volumeTrackBar3 = AddVolume(soundPage, 2, out this.volumeLabel3, this.OnCxmSliderMoved);
			this.volumeTrackBar4 = AddVolume(soundPage, 3, out this.volumeLabel4, this.OnCxaSliderMoved);
			this.volumeTrackBar5 = AddVolume(soundPage, 4, out this.volumeLabel5, this.OnCylSliderMoved);
			this.volumeTrackBar6 = AddVolume(soundPage, 5, out this.volumeLabel6, this.OnCxzSliderMoved);
			this.volumeTrackBar7 = AddVolume(soundPage, 6, out this.volumeLabel7, this.OnCyxSliderMoved);
			this.volumeTrackBar8 = AddVolume(soundPage, 7, out this.volumeLabel8, this.OnCzvSliderMoved);
			this.volumeTrackBar9 = AddVolume(soundPage, 8, out this.volumeLabel9, this.OnCzjSliderMoved);
			this.volumeTrackBar10 = AddVolume(soundPage, 9, out this.volumeLabel10, this.OnDahSliderMoved);
			this.volumeTrackBar11 = AddVolume(soundPage, 10, out this.volumeLabel11, this.OnDoiSliderMoved);
			Caption(soundPage, 6, 326, "全体の音量");
			this.brightnessTrackBar = Slider(soundPage, 110, 326, 200, this.OnBrightnessChanged);
			this.brightnessLabel = Caption(soundPage, 312, 326, "100");
			this.voiceCheckBox = Check(soundPage, 6, 356, "DirectSoundで再生する", this.OnVoiceCheckChanged);
			Caption(soundPage, 220, 356, "出力デバイス");
			this.deviceComboBox = Choice(soundPage, 310, 356, 300, null, this.OnDeviceSelected);
			Caption(soundPage, 620, 356, "デバイスがない時");
			this.modeComboBox = Choice(soundPage, 730, 356, 180, null, this.OnModeSelected);
			this.optionControl4 = Check(soundPage, 6, 386, "事前に読み込む", this.OnFlagKChanged);
			this.optionControl5 = Check(soundPage, 220, 386, "ビープ音を鳴らす", this.OnFlagLChanged);
			Caption(soundPage, 430, 386, "再生間隔 (ミリ秒)");
			this.optionControl6 = Number(soundPage, 560, 386, 0, 60000, this.OnCountMChanged);
			Caption(soundPage, 660, 386, "停止までの回数");
			this.optionControl7 = Number(soundPage, 780, 386, 0, 1000, this.OnCountNChanged);
			Caption(soundPage, 6, 416, "停止後の音量");
			this.optionControl109 = Number(soundPage, 110, 416, 0, 100, this.OnVolumeAfterSoundStoppedChanged);
			//
			// 読み上げ
			//
			TabPage voicePage = AddPage(tabs, "読み上げ");
			this.optionControl8 = Check(voicePage, 6, 6, "第1報を読み上げる", this.OnLightEnabledChanged, "1");
			this.optionControl9 = Check(voicePage, 306, 6, "続報を読み上げる", this.OnLightEnabledChanged, "2");
			this.optionControl10 = Check(voicePage, 606, 6, "最終報を読み上げる", this.OnLightEnabledChanged, "3");
			this.voiceComboBox1 = Choice(voicePage, 6, 30, 260, null, this.OnSoundChannelSelected, "1");
			this.voiceComboBox2 = Choice(voicePage, 306, 30, 260, null, this.OnSoundChannelSelected, "2");
			this.voiceComboBox3 = Choice(voicePage, 606, 30, 260, null, this.OnSoundChannelSelected, "3");
			Caption(voicePage, 6, 62, "カウントダウンの間隔 (秒)");
			this.valueComboBox1 = Choice(voicePage, 170, 62, 50, Numbers(1, 10), this.OnVsCdIntervalChanged, "2");
			this.valueComboBox2 = Choice(voicePage, 226, 62, 50, Numbers(1, 10), this.OnVsCdIntervalChanged, "1");
			Caption(voicePage, 306, 62, "第1報の繰り返し回数");
			this.optionControl11 = Number(voicePage, 436, 62, 0, 100, this.OnVsAnn1RepeatsChanged);
			Caption(voicePage, 530, 62, "第2報に必要な秒数");
			this.optionControl12 = Number(voicePage, 660, 62, 0, 999, this.OnVsAnn2RequiredChanged);
			this.optionControl13 = Check(voicePage, 6, 90, "カウントダウンに震度を加える", this.OnVsAddIsToCdChanged);
			this.optionControl14 = Check(voicePage, 306, 90, "訓練であることを読み上げる", this.OnVsAddTrainingChanged);
			this.optionControl15 = Check(voicePage, 606, 90, "即時にカウントダウンする", this.OnVsCdSokujiChanged);
			this.optionControl16 = Check(voicePage, 6, 116, "地域を読み上げる", this.OnVsNotifyAreaChanged);
			this.optionControl17 = Choice(voicePage, 170, 116, 80, Intensities(false), this.OnVsNotifyAreaEsiChanged);
			Caption(voicePage, 254, 116, "以上");
			this.optionControl18 = Check(voicePage, 306, 116, "震度が変わったら再通知", this.OnVsModRenotifyChanged);
			this.optionControl19 = Choice(voicePage, 480, 116, 80, Intensities(false), this.OnVsModRenotifyEsiChanged);
			Caption(voicePage, 564, 116, "以上");
			this.optionControl20 = Check(voicePage, 606, 116, "変化がある時だけ再通知", this.OnVsModRenotifyChangedOnlyChanged);
			Caption(voicePage, 6, 144, "単語の間隔");
			this.optionControl21 = Choice(voicePage, 90, 144, 70, new string[] { "なし", "短い", "長い" }, this.OnTimeSlotSelected, "1");
			this.optionControl22 = Choice(voicePage, 166, 144, 70, new string[] { "なし", "短い", "長い" }, this.OnTimeSlotSelected, "2");
			Caption(voicePage, 306, 144, "速さ");
			this.optionControl23 = Number(voicePage, 350, 144, -10, 10, this.OnNumberSlotChanged, "1");
			this.optionControl24 = Number(voicePage, 416, 144, -10, 10, this.OnNumberSlotChanged, "2");
			Caption(voicePage, 530, 144, "震度を加える間隔 (秒)");
			this.optionControl25 = Number(voicePage, 680, 144, 0, 60, this.OnSwappedNumberChanged, "1");
			this.optionControl26 = Number(voicePage, 746, 144, 0, 60, this.OnSwappedNumberChanged, "2");
			this.optionControl27 = Check(voicePage, 6, 172, "震度ごとに読み上げを選ぶ", this.OnVsEnabledToIsChanged);
			this.optionControl28 = Check(voicePage, 306, 172, "震度ごとに音量を変える", this.OnVsVolumeToIsChanged);
			Caption(voicePage, 530, 172, "全体の音量");
			this.optionControl29 = this.voiceVolumeTrackBar = Slider(voicePage, 610, 172, 200, this.OnVolumeTrackBarScrolled);
			this.voiceVolumeLabel = Caption(voicePage, 812, 172, "100");
			for (int stage = 0; stage < 3; stage++) Caption(voicePage, 64 + stage * 280, 204, Stages[stage]);
			for (int intensity = 0; intensity < 11; intensity++) Caption(voicePage, 6, 228 + intensity * 26, IntensityName(intensity));
			AddVoiceSlot(voicePage, 0, 0, out this.extraCheckBox1, out this.extraTrackBar1, out this.extraValueLabel1, this.OnFirstTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 1, out this.extraCheckBox2, out this.extraTrackBar2, out this.extraValueLabel2, this.OnSecondTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 2, out this.extraCheckBox3, out this.extraTrackBar3, out this.extraValueLabel3, this.OnThirdTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 3, out this.extraCheckBox4, out this.extraTrackBar4, out this.extraValueLabel4, this.OnFourthTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 4, out this.extraCheckBox5, out this.extraTrackBar5, out this.extraValueLabel5, this.OnFifthTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 5, out this.extraCheckBox6, out this.extraTrackBar6, out this.extraValueLabel6, this.OnSixthTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 6, out this.extraCheckBox7, out this.extraTrackBar7, out this.extraValueLabel7, this.OnSeventhTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 7, out this.extraCheckBox8, out this.extraTrackBar8, out this.extraValueLabel8, this.OnEighthTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 8, out this.extraCheckBox9, out this.extraTrackBar9, out this.extraValueLabel9, this.OnNinthTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 9, out this.extraCheckBox10, out this.extraTrackBar10, out this.extraValueLabel10, this.OnTenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 0, out this.extraCheckBox11, out this.extraTrackBar11, out this.extraValueLabel11, this.OnEleventhTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 1, out this.extraCheckBox12, out this.extraTrackBar12, out this.extraValueLabel12, this.OnTwelfthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 2, out this.extraCheckBox13, out this.extraTrackBar13, out this.extraValueLabel13, this.OnThirteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 3, out this.extraCheckBox14, out this.extraTrackBar14, out this.extraValueLabel14, this.OnFourteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 4, out this.extraCheckBox15, out this.extraTrackBar15, out this.extraValueLabel15, this.OnFifteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 5, out this.extraCheckBox16, out this.extraTrackBar16, out this.extraValueLabel16, this.OnSixteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 6, out this.extraCheckBox17, out this.extraTrackBar17, out this.extraValueLabel17, this.OnSeventeenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 7, out this.extraCheckBox18, out this.extraTrackBar18, out this.extraValueLabel18, this.OnEighteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 8, out this.extraCheckBox19, out this.extraTrackBar19, out this.extraValueLabel19, this.OnNineteenthTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 9, out this.extraCheckBox20, out this.extraTrackBar20, out this.extraValueLabel20, this.OnTwentiethTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 0, out this.extraCheckBox21, out this.extraTrackBar21, out this.extraValueLabel21, this.OnTwentyFirstTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 1, out this.extraCheckBox22, out this.extraTrackBar22, out this.extraValueLabel22, this.OnTwentySecondTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 2, out this.extraCheckBox23, out this.extraTrackBar23, out this.extraValueLabel23, this.OnTwentyThirdTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 3, out this.extraCheckBox24, out this.extraTrackBar24, out this.extraValueLabel24, this.OnTwentyFourthTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 4, out this.extraCheckBox25, out this.extraTrackBar25, out this.extraValueLabel25, this.OnTwentyFifthTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 5, out this.extraCheckBox26, out this.extraTrackBar26, out this.extraValueLabel26, this.OnTwentySixthTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 6, out this.extraCheckBox27, out this.extraTrackBar27, out this.extraValueLabel27, this.OnTwentySeventhTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 7, out this.extraCheckBox28, out this.extraTrackBar28, out this.extraValueLabel28, this.OnTwentyEighthTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 8, out this.extraCheckBox29, out this.extraTrackBar29, out this.extraValueLabel29, this.OnTwentyNinthTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 9, out this.extraCheckBox30, out this.extraTrackBar30, out this.extraValueLabel30, this.OnThirtiethTrackBarScrolled);
			AddVoiceSlot(voicePage, 0, 10, out this.extraCheckBox31, out this.extraTrackBar31, out this.extraValueLabel31, this.OnThirtyFirstTrackBarScrolled);
			AddVoiceSlot(voicePage, 1, 10, out this.extraCheckBox32, out this.extraTrackBar32, out this.extraValueLabel32, this.OnThirtySecondTrackBarScrolled);
			AddVoiceSlot(voicePage, 2, 10, out this.extraCheckBox33, out this.extraTrackBar33, out this.extraValueLabel33, this.OnThirtyThirdTrackBarScrolled);
			//
			// 通知
			//
			TabPage notifyPage = AddPage(tabs, "通知");
			this.optionControl75 = Check(notifyPage, 6, 6, "通知する", this.OnEjsCheckChanged);
			Caption(notifyPage, 200, 6, "通知の遅延 (秒)");
			this.optionControl76 = Number(notifyPage, 320, 6, 0, 3600, this.OnEjrValueChanged);
			this.optionControl77 = Check(notifyPage, 420, 6, "通知を前面に表示する", this.OnEkhCheckChanged);
			this.optionControl84 = Check(notifyPage, 640, 6, "通知音を鳴らす", this.OnEjqCheckChanged);
			Caption(notifyPage, 6, 34, "通知する報:");
			this.optionControl78 = Check(notifyPage, 120, 34, "種類1", this.OnEjpFlagChanged);
			this.optionControl79 = Check(notifyPage, 220, 34, "種類2", this.OnEjoFlagChanged);
			this.optionControl80 = Check(notifyPage, 320, 34, "種類3", this.OnEjnFlagChanged);
			this.optionControl81 = Check(notifyPage, 420, 34, "種類4", this.OnEjmFlagChanged);
			this.optionControl82 = Check(notifyPage, 520, 34, "種類5", this.OnEjlFlagChanged);
			this.optionControl83 = Check(notifyPage, 620, 34, "種類6", this.OnEjkFlagChanged);
			this.optionControl92 = Check(notifyPage, 6, 62, "バルーン:", this.OnEjxCheckChanged);
			this.optionControl93 = Check(notifyPage, 120, 62, "種類1", this.OnEjyFlagChanged);
			this.optionControl94 = Check(notifyPage, 220, 62, "種類2", this.OnEjzFlagChanged);
			this.optionControl95 = Check(notifyPage, 320, 62, "種類3", this.OnEkaFlagChanged);
			this.optionControl96 = Check(notifyPage, 420, 62, "種類4", this.OnEkbFlagChanged);
			this.optionControl97 = Check(notifyPage, 520, 62, "種類5", this.OnEkcFlagChanged);
			this.optionControl98 = Check(notifyPage, 620, 62, "種類6", this.OnEkdFlagChanged);
			this.optionControl85 = Check(notifyPage, 6, 90, "推定震度が変わったら最初から再生する", this.OnStartFromBeginningWesiChangesChanged);
			this.optionControl86 = Check(notifyPage, 420, 90, "推定震度が上がったら最初から再生する", this.OnStartFromBeginningWesiGoesUpChanged);
			this.optionControl87 = Check(notifyPage, 6, 116, "音声の停止後に通知する", this.OnNotificationAfterSoundStoppedChanged);
			this.optionControl88 = Check(notifyPage, 300, 116, "少なくとも一度は通知する", this.OnNotifyAtLeastOneTimeChanged);
			this.optionControl89 = Check(notifyPage, 600, 116, "第2報の条件を無視する", this.OnIgnoreAnn2RequirementChanged);
			this.optionControl48 = Check(notifyPage, 6, 142, "画面をオフにする", this.OnTurnOffDisplayChanged);
			this.optionControl110 = Check(notifyPage, 300, 142, "M1未満は通知しない", this.OnNotNotifyMagnitude1CheckChanged);
			this.optionControl111 = Check(notifyPage, 600, 142, "ビープ音は初回だけ", this.OnBeepOnlyFirstTimeCheckChanged);
			this.optionControl112 = Check(notifyPage, 6, 168, "通知を待つ", this.OnNotificationWaitsCheckChanged);
			this.optionControl113 = Check(notifyPage, 300, 168, "音声の停止前の通知を待つ", this.OnNotificationBeforeSoundStoppedWaitsCheckChanged);
			this.optionControl114 = Check(notifyPage, 600, 168, "音声の停止後の通知を待つ", this.OnNotificationAfterSoundStoppedWaitsCheckChanged);
			this.optionControl115 = Check(notifyPage, 6, 194, "キャンセル報の通知を待つ", this.OnCancelNotificationWaitsCheckChanged);
			this.optionControl116 = Check(notifyPage, 300, 194, "最終報を再通知する", this.OnReNotifyFinalReportCheckChanged);
			Caption(notifyPage, 600, 194, "第2報の地域の通知");
			this.optionControl117 = Choice(notifyPage, 730, 194, 60, Numbers(1, 3), this.OnAnn2AreaNotificationModeIndexChanged);
			this.optionControl90 = Check(notifyPage, 6, 220, "通知オプション1", this.OnEjvCheckChanged);
			this.optionControl91 = Check(notifyPage, 300, 220, "通知オプション2", this.OnEjwCheckChanged);
			this.optionControl60 = Check(notifyPage, 6, 254, "時間制限を使う", this.OnSleepmodeChanged);
			Caption(notifyPage, 160, 254, "震度");
			this.optionControl61 = Choice(notifyPage, 200, 254, 80, Intensities(true), this.OnSleepmodeBorderChanged);
			Caption(notifyPage, 300, 254, "開始");
			this.optionControl62 = Number(notifyPage, 340, 254, 0, 23, this.OnSleepmodeDurationChanged, "sh");
			Caption(notifyPage, 404, 254, "時");
			this.optionControl63 = Number(notifyPage, 424, 254, 0, 59, this.OnSleepmodeDurationChanged, "sm");
			Caption(notifyPage, 488, 254, "分　終了");
			this.optionControl64 = Number(notifyPage, 550, 254, 0, 23, this.OnSleepmodeDurationChanged, "eh");
			Caption(notifyPage, 614, 254, "時");
			this.optionControl65 = Number(notifyPage, 634, 254, 0, 59, this.OnSleepmodeDurationChanged, "em");
			Caption(notifyPage, 698, 254, "分");
			this.optionControl103 = Check(notifyPage, 6, 288, "条件に合う時だけ通知する", this.OnEkyCheckChanged);
			Caption(notifyPage, 300, 288, "震度");
			this.optionControl104 = Choice(notifyPage, 340, 288, 80, Intensities(true), this.OnEkzIndexChanged);
			Caption(notifyPage, 430, 288, "マグニチュード");
			this.scaleComboBox = Choice(notifyPage, 530, 288, 60, Scales(), this.OnElaDoubleChanged);
			Caption(notifyPage, 594, 288, "以上");
			//
			// 表示: whether each window shows, and how long until it closes (minutes, seconds)
			//
			TabPage displayPage = AddPage(tabs, "表示");
			Caption(displayPage, 6, 6, "ウィンドウ1");
			this.optionControl42 = Check(displayPage, 120, 6, "表示する", this.OnEgpCheckChanged);
			this.optionControl43 = Check(displayPage, 120, 32, "自動で閉じる", this.OnEgqCheckChanged);
			AddDuration(displayPage, 300, 32, out this.minutesUpDown1, out this.secondsUpDown1, this.OnEgrDurationChanged);
			this.optionControl45 = Check(displayPage, 120, 58, "自動で閉じる (2)", this.OnEgtCheckChanged);
			AddDuration(displayPage, 300, 58, out this.minutesUpDown2, out this.secondsUpDown2, this.OnEguDurationChanged);
			Caption(displayPage, 6, 94, "ウィンドウ2");
			this.optionControl105 = Check(displayPage, 120, 94, "表示する", this.OnEkqCheckChanged);
			this.optionControl106 = Check(displayPage, 120, 120, "自動で閉じる", this.OnEkrCheckChanged);
			AddDuration(displayPage, 300, 120, out this.minutesUpDown3, out this.secondsUpDown3, this.OnEksDurationChanged);
			this.optionControl108 = Check(displayPage, 120, 146, "自動で閉じる (2)", this.OnEkuCheckChanged);
			AddDuration(displayPage, 300, 146, out this.minutesUpDown4, out this.secondsUpDown4, this.OnEkvDurationChanged);
			Caption(displayPage, 6, 182, "ウィンドウ3");
			this.optionControl44 = Check(displayPage, 120, 182, "表示する", this.OnEgsCheckChanged);
			this.optionControl56 = Check(displayPage, 120, 208, "自動で閉じる", this.OnEheCheckChanged);
			AddDuration(displayPage, 300, 208, out this.minutesUpDown6, out this.secondsUpDown6, this.OnEhfDurationChanged);
			this.optionControl57 = Check(displayPage, 120, 234, "自動で閉じる (2)", this.OnEhgCheckChanged);
			AddDuration(displayPage, 300, 234, out this.minutesUpDown7, out this.secondsUpDown7, this.OnEhhDurationChanged);
			this.optionControl58 = Check(displayPage, 120, 260, "自動で閉じる (3)", this.OnEhiCheckChanged);
			AddDuration(displayPage, 300, 260, out this.minutesUpDown8, out this.secondsUpDown8, this.OnEhjDurationChanged);
			this.optionControl107 = Check(displayPage, 120, 286, "表示する (2)", this.OnEktCheckChanged);
			this.optionControl59 = Check(displayPage, 120, 312, "自動で閉じる (4)", this.OnEkwCheckChanged);
			AddDuration(displayPage, 300, 312, out this.minutesUpDown9, out this.secondsUpDown9, this.OnEkxDurationChanged);
			this.optionControl46 = Check(displayPage, 120, 338, "表示する (3)", this.OnEgvCheckChanged);
			this.optionControl47 = Check(displayPage, 120, 364, "自動で閉じる (5)", this.OnEgwCheckChanged);
			AddDuration(displayPage, 300, 364, out this.minutesUpDown5, out this.secondsUpDown5, this.OnEgxDurationChanged);
			Caption(displayPage, 600, 6, "プレビュー");
			Swatch(displayPage, 600, 32, 129, 73, this.OnPreviewPaint);
			//
			// 配信サーバ
			//
			TabPage feedPage = AddPage(tabs, "配信サーバ");
			Caption(feedPage, 6, 6, "L10S 配信サーバ");
			this.optionControl49 = Check(feedPage, 120, 6, "使用する", this.OnFeedAEnabledChanged);
			Caption(feedPage, 240, 6, "方式");
			this.optionControl50 = Choice(feedPage, 320, 6, 100, Numbers(1, 2), this.OnFeedAMethodChanged);
			Caption(feedPage, 120, 34, "IPアドレス");
			this.optionControl51 = Edit(feedPage, 200, 34, 120, this.OnFeedAAddressChanged);
			Caption(feedPage, 340, 34, "ポート");
			this.optionControl52 = Edit(feedPage, 390, 34, 60, this.OnFeedAPortChanged);
			Caption(feedPage, 470, 34, "オプション値");
			this.optionControl53 = this.feedAOptionUpDown = Number(feedPage, 560, 34, 0, 3600, this.OnFeedAOptionValueChanged);
			Caption(feedPage, 640, 34, "震度");
			this.optionControl54 = Choice(feedPage, 680, 34, 80, Intensities(true), this.OnFeedAIntensityChanged);
			this.optionControl55 = Check(feedPage, 780, 34, "オプション", this.OnFeedAOptionChanged);
			Caption(feedPage, 6, 70, "SNP 配信サーバ");
			this.optionControl66 = Check(feedPage, 120, 70, "使用する", this.OnFeedBEnabledChanged);
			Caption(feedPage, 240, 70, "方式");
			this.optionControl67 = Choice(feedPage, 320, 70, 100, Numbers(1, 2), this.OnFeedBMethodChanged);
			Caption(feedPage, 120, 98, "IPアドレス");
			this.optionControl68 = Edit(feedPage, 200, 98, 120, this.OnFeedBAddressChanged);
			Caption(feedPage, 340, 98, "ポート");
			this.optionControl69 = Edit(feedPage, 390, 98, 60, this.OnFeedBPortChanged);
			Caption(feedPage, 470, 98, "オプション値");
			this.optionControl70 = this.feedBOptionUpDown = Number(feedPage, 560, 98, 0, 3600, this.OnFeedBOptionValueChanged);
			Caption(feedPage, 640, 98, "震度");
			this.optionControl71 = Choice(feedPage, 680, 98, 80, Intensities(true), this.OnFeedBIntensityChanged);
			this.optionControl72 = Check(feedPage, 780, 98, "オプション", this.OnFeedBOptionChanged);
			Caption(feedPage, 6, 134, "受信ポート1");
			this.optionControl32 = Edit(feedPage, 120, 134, 60, this.OnFirstPortTextChanged);
			Caption(feedPage, 200, 134, "受信ポート2");
			this.optionControl33 = Edit(feedPage, 290, 134, 60, this.OnSecondPortTextChanged);
			this.optionControl34 = Check(feedPage, 380, 134, "受信する", this.OnEggCheckChanged);
			this.optionControl30 = Check(feedPage, 6, 168, "再生する", this.OnEixCheckChanged);
			GroupBox modeGroup = new GroupBox();
			Put(modeGroup, feedPage, 6, 194, 600, 80).Text = "再生モード";
			this.choiceRadioButton1 = Radio(modeGroup, 0, "モード1", this.OnSetModeZero);
			this.choiceRadioButton2 = Radio(modeGroup, 1, "モード2", this.OnSetModeOne);
			this.choiceRadioButton3 = Radio(modeGroup, 2, "モード3", this.OnSetModeTwo);
			this.choiceRadioButton4 = Radio(modeGroup, 3, "モード4", this.OnSetModeThree);
			this.choiceRadioButton5 = Radio(modeGroup, 4, "モード5", this.OnSetModeFour);
			this.choiceRadioButton6 = Radio(modeGroup, 5, "モード6", this.OnSetModeFive);
			this.choiceRadioButton7 = Radio(modeGroup, 6, "モード7", this.OnSetModeSix);
			this.choiceRadioButton8 = Radio(modeGroup, 7, "モード8", this.OnSetModeSeven);
			this.optionControl119 = Check(feedPage, 6, 290, "リモートホストを使う", this.OnHostChanged);
			Caption(feedPage, 200, 290, "ユーザー名");
			this.optionControl120 = Edit(feedPage, 280, 290, 160, this.OnUserChanged);
			Caption(feedPage, 460, 290, "ポート");
			this.optionControl121 = Number(feedPage, 510, 290, 0, 65535, this.OnPortChanged);
			//
			// ログ・出力
			//
			TabPage logPage = AddPage(tabs, "ログ・出力");
			this.optionControl37 = Check(logPage, 6, 6, "ログを保存する", this.OnEgjCheckChanged);
			Caption(logPage, 6, 34, "保存先");
			this.optionControl38 = this.logFolderTextBox = Edit(logPage, 80, 34, 500, this.OnEgkTextChanged);
			Press(logPage, 590, 33, 80, "参照...", this.OnBrowseLogFolderClicked);
			this.optionControl99 = Check(logPage, 6, 70, "ファイルに出力する", this.OnEkkCheckChanged);
			Caption(logPage, 6, 98, "出力先");
			this.optionControl100 = this.outputFolderTextBox = Edit(logPage, 80, 98, 500, this.OnEklTextChanged);
			Press(logPage, 590, 97, 80, "参照...", this.OnBrowseOutputFolderClicked);
			Caption(logPage, 6, 126, "形式");
			this.optionControl101 = Choice(logPage, 80, 126, 80, Numbers(0, 9), this.OnEkmIndexChanged);
			this.optionControl102 = Choice(logPage, 170, 126, 80, Numbers(1, 10), this.OnEknIndexChanged);
			this.optionControl73 = Check(logPage, 6, 162, "外部に出力する", this.OnEjgCheckChanged);
			this.optionControl74 = Choice(logPage, 200, 162, 80, Numbers(1, 10), this.OnEjhIndexChanged);
			this.optionControl35 = Check(logPage, 6, 196, "オプション1", this.OnEghCheckChanged);
			this.optionControl36 = Check(logPage, 200, 196, "オプション2", this.OnEgiCheckChanged);
			this.optionControl39 = Check(logPage, 6, 230, "オプション3", this.OnEglCheckChanged);
			this.optionControl40 = Edit(logPage, 200, 230, 380, this.OnEgmTextChanged);
			this.optionControl41 = Check(logPage, 590, 230, "オプション4", this.OnEgnCheckChanged);
			//
			// メール
			//
			TabPage mailPage = AddPage(tabs, "メール");
			this.optionControl124 = Check(mailPage, 6, 6, "メールを送信する", this.OnMailEnabledChanged);
			this.testMailButton = Press(mailPage, 260, 4, 160, "テストメールを送信", this.OnTestMailClicked);
			this.optionControl125 = Edit(mailPage, 90, 34, 330, this.OnMailFromChanged);
			this.optionControl126 = Edit(mailPage, 90, 60, 330, this.OnMailToChanged);
			this.optionControl127 = Edit(mailPage, 90, 86, 330, this.OnMailBccChanged);
			this.optionControl128 = Edit(mailPage, 90, 112, 330, this.OnMailSubjectChanged);
			this.optionControl129 = Edit(mailPage, 90, 138, 330, this.OnMailBodyChanged);
			this.optionControl130 = Edit(mailPage, 90, 190, 330, this.OnPopUserChanged);
			this.optionControl131 = Edit(mailPage, 90, 216, 330, this.OnPopPasswordChanged);
			this.optionControl132 = Edit(mailPage, 90, 242, 330, this.OnPopServerChanged);
			this.optionControl133 = Edit(mailPage, 90, 268, 60, this.OnPopPortChanged);
			this.mailComboBox1 = Choice(mailPage, 160, 268, 100, Security(), this.OnPopSecurityChanged);
			this.optionControl135 = Check(mailPage, 270, 268, "POP before SMTP", this.OnPopBeforeSmtpChanged);
			this.optionControl136 = Check(mailPage, 90, 294, "POP3を使う", this.OnUsePop3Changed);
			this.optionControl137 = Edit(mailPage, 90, 346, 330, this.OnSmtpUserChanged);
			this.optionControl138 = Edit(mailPage, 90, 372, 330, this.OnSmtpPasswordChanged);
			this.optionControl139 = Edit(mailPage, 90, 398, 330, this.OnSmtpServerChanged);
			this.optionControl140 = Edit(mailPage, 90, 424, 60, this.OnSmtpPortChanged);
			this.mailComboBox2 = Choice(mailPage, 160, 424, 100, Security(), this.OnSmtpSecurityChanged);
			this.optionControl142 = Check(mailPage, 270, 424, "SMTP認証", this.OnSmtpAuthChanged);
			this.optionControl143 = Check(mailPage, 90, 450, "オプション1", this.OnEipCheckChanged);
			this.optionControl144 = Check(mailPage, 6, 484, "送信を遅らせる (秒)", this.OnEkiCheckChanged);
			this.optionControl145 = Number(mailPage, 170, 484, 0, 3600, this.OnEkjValueChanged);
			this.optionControl146 = Check(mailPage, 6, 510, "オプション2", this.OnEiqCheckChanged);
			this.optionControl147 = Check(mailPage, 170, 510, "オプション3", this.OnEirCheckChanged);
			((TextBox)this.optionControl131).PasswordChar = '*';
			((TextBox)this.optionControl138).PasswordChar = '*';
			string[] mailCaptions = { "送信元", "宛先", "BCC", "件名", "本文", "POP3設定", "ユーザー名", "パスワード", "サーバ", "ポート", "", "SMTP設定", "ユーザー名", "パスワード", "サーバ", "ポート" };
			for (int i = 0; i < mailCaptions.Length; i++) Caption(mailPage, 6, 34 + i * 26, mailCaptions[i]);
			Caption(mailPage, 450, 6, "送信する推定震度");
			AddMailSlot(mailPage, 0, out this.mailCheckBox1, out this.mailTextBox1);
			AddMailSlot(mailPage, 1, out this.mailCheckBox2, out this.mailTextBox2);
			AddMailSlot(mailPage, 2, out this.mailCheckBox3, out this.mailTextBox3);
			AddMailSlot(mailPage, 3, out this.mailCheckBox4, out this.mailTextBox4);
			AddMailSlot(mailPage, 4, out this.mailCheckBox5, out this.mailTextBox5);
			AddMailSlot(mailPage, 5, out this.mailCheckBox6, out this.mailTextBox6);
			AddMailSlot(mailPage, 6, out this.mailCheckBox7, out this.mailTextBox7);
			AddMailSlot(mailPage, 7, out this.mailCheckBox8, out this.mailTextBox8);
			AddMailSlot(mailPage, 8, out this.mailCheckBox9, out this.mailTextBox9);
			AddMailSlot(mailPage, 9, out this.mailCheckBox10, out this.mailTextBox10);
			AddMailSlot(mailPage, 10, out this.mailCheckBox11, out this.mailTextBox11);
			this.mailHelpLabel = Caption(mailPage, 450, 330, "");
			this.mailHelpLabel.AutoSize = false;
			this.mailHelpLabel.Size = new Size(480, 230);
			//
			// Hue
			//
			TabPage huePage = AddPage(tabs, "Hue");
			this.optionControl122 = Check(huePage, 6, 6, "Hueと連動する", this.OnHueEnabledChanged);
			Caption(huePage, 160, 6, "Hue bridgeのIPアドレス");
			this.optionControl123 = Edit(huePage, 310, 6, 120, this.OnBridgeIpChanged);
			Press(huePage, 440, 5, 60, "更新", this.OnRefreshBridgesClick);
			this.bridgeComboBox = Choice(huePage, 510, 6, 200, null, this.OnBridgeSelected);
			this.secureCheckBox = Check(huePage, 720, 6, "HTTPSで接続する", this.OnSecureChanged);
			this.AutoApplyCheckBox = Check(huePage, 6, 34, "ライトのテスト", null);
			this.optionControl118 = Check(huePage, 160, 34, "カウントダウンの到達と連動", this.OnCdNotificationAfterSoundStoppedSendCmdToHueCheckChanged);
			this.linkButtonPanel = Put(new Panel(), huePage, 6, 60, 640, 22);
			this.linkButtonPanel.Visible = false;
			Caption(this.linkButtonPanel, 0, 0, "Hue bridgeのリンクボタンを押してから、もう一度更新を押してください。");
			for (int stage = 0; stage < 3; stage++) Caption(huePage, 64 + stage * 200, 86, Stages[stage]);
			for (int intensity = 0; intensity < 11; intensity++) Caption(huePage, 6, 110 + intensity * 26, IntensityName(intensity));
			AddBulb(huePage, 0, 0, out this.lightCheckBox1, out this.lightColorLabel1, out this.lightHexLabel1, out this.lightTemperatureLabel1);
			AddBulb(huePage, 0, 1, out this.lightCheckBox2, out this.lightColorLabel2, out this.lightHexLabel2, out this.lightTemperatureLabel2);
			AddBulb(huePage, 0, 2, out this.lightCheckBox3, out this.lightColorLabel3, out this.lightHexLabel3, out this.lightTemperatureLabel3);
			AddBulb(huePage, 0, 3, out this.lightCheckBox4, out this.lightColorLabel4, out this.lightHexLabel4, out this.lightTemperatureLabel4);
			AddBulb(huePage, 0, 4, out this.lightCheckBox5, out this.lightColorLabel5, out this.lightHexLabel5, out this.lightTemperatureLabel5);
			AddBulb(huePage, 0, 5, out this.lightCheckBox6, out this.lightColorLabel6, out this.lightHexLabel6, out this.lightTemperatureLabel6);
			AddBulb(huePage, 0, 6, out this.lightCheckBox7, out this.lightColorLabel7, out this.lightHexLabel7, out this.lightTemperatureLabel7);
			AddBulb(huePage, 0, 7, out this.lightCheckBox8, out this.lightColorLabel8, out this.lightHexLabel8, out this.lightTemperatureLabel8);
			AddBulb(huePage, 0, 8, out this.lightCheckBox9, out this.lightColorLabel9, out this.lightHexLabel9, out this.lightTemperatureLabel9);
			AddBulb(huePage, 0, 9, out this.lightCheckBox10, out this.lightColorLabel10, out this.lightHexLabel10, out this.lightTemperatureLabel10);
			AddBulb(huePage, 1, 0, out this.lightCheckBox11, out this.lightColorLabel11, out this.lightHexLabel11, out this.lightTemperatureLabel11);
			AddBulb(huePage, 1, 1, out this.lightCheckBox12, out this.lightColorLabel12, out this.lightHexLabel12, out this.lightTemperatureLabel12);
			AddBulb(huePage, 1, 2, out this.lightCheckBox13, out this.lightColorLabel13, out this.lightHexLabel13, out this.lightTemperatureLabel13);
			AddBulb(huePage, 1, 3, out this.lightCheckBox14, out this.lightColorLabel14, out this.lightHexLabel14, out this.lightTemperatureLabel14);
			AddBulb(huePage, 1, 4, out this.lightCheckBox15, out this.lightColorLabel15, out this.lightHexLabel15, out this.lightTemperatureLabel15);
			AddBulb(huePage, 1, 5, out this.lightCheckBox16, out this.lightColorLabel16, out this.lightHexLabel16, out this.lightTemperatureLabel16);
			AddBulb(huePage, 1, 6, out this.lightCheckBox17, out this.lightColorLabel17, out this.lightHexLabel17, out this.lightTemperatureLabel17);
			AddBulb(huePage, 1, 7, out this.lightCheckBox18, out this.lightColorLabel18, out this.lightHexLabel18, out this.lightTemperatureLabel18);
			AddBulb(huePage, 1, 8, out this.lightCheckBox19, out this.lightColorLabel19, out this.lightHexLabel19, out this.lightTemperatureLabel19);
			AddBulb(huePage, 1, 9, out this.lightCheckBox20, out this.lightColorLabel20, out this.lightHexLabel20, out this.lightTemperatureLabel20);
			AddBulb(huePage, 2, 0, out this.lightCheckBox21, out this.lightColorLabel21, out this.lightHexLabel21, out this.lightTemperatureLabel21);
			AddBulb(huePage, 2, 1, out this.lightCheckBox22, out this.lightColorLabel22, out this.lightHexLabel22, out this.lightTemperatureLabel22);
			AddBulb(huePage, 2, 2, out this.lightCheckBox23, out this.lightColorLabel23, out this.lightHexLabel23, out this.lightTemperatureLabel23);
			AddBulb(huePage, 2, 3, out this.lightCheckBox24, out this.lightColorLabel24, out this.lightHexLabel24, out this.lightTemperatureLabel24);
			AddBulb(huePage, 2, 4, out this.lightCheckBox25, out this.lightColorLabel25, out this.lightHexLabel25, out this.lightTemperatureLabel25);
			AddBulb(huePage, 2, 5, out this.lightCheckBox26, out this.lightColorLabel26, out this.lightHexLabel26, out this.lightTemperatureLabel26);
			AddBulb(huePage, 2, 6, out this.lightCheckBox27, out this.lightColorLabel27, out this.lightHexLabel27, out this.lightTemperatureLabel27);
			AddBulb(huePage, 2, 7, out this.lightCheckBox28, out this.lightColorLabel28, out this.lightHexLabel28, out this.lightTemperatureLabel28);
			AddBulb(huePage, 2, 8, out this.lightCheckBox29, out this.lightColorLabel29, out this.lightHexLabel29, out this.lightTemperatureLabel29);
			AddBulb(huePage, 2, 9, out this.lightCheckBox30, out this.lightColorLabel30, out this.lightHexLabel30, out this.lightTemperatureLabel30);
			AddBulb(huePage, 0, 10, out this.lightCheckBox31, out this.lightColorLabel31, out this.lightHexLabel31, out this.lightTemperatureLabel31);
			AddBulb(huePage, 1, 10, out this.lightCheckBox32, out this.lightColorLabel32, out this.lightHexLabel32, out this.lightTemperatureLabel32);
			AddBulb(huePage, 2, 10, out this.lightCheckBox33, out this.lightColorLabel33, out this.lightHexLabel33, out this.lightTemperatureLabel33);
			this.percentCheckBox = TriCheck(huePage, 6, 406, "既定の白", this.OnWhiteCheckChanged, this.OnWhiteCheckStateChanged, null);
			this.PercentPanel = Swatch(huePage, 130, 406, 64, 20, this.OnDefaultWhiteSwatchPaint);
			this.PercentValueLabel = Caption(this.PercentPanel, 2, 0, "OFF");
			this.PercentLabel = Caption(huePage, 200, 406, "");
			Press(huePage, 320, 405, 60, "編集", this.OnEditDefaultWhiteClick);
			this.barCheckBox = TriCheck(huePage, 6, 434, "既定の色", this.OnDefaultColorCheckChanged, this.OnDefaultColorCheckStateChanged, null);
			this.BarPanel = Swatch(huePage, 130, 434, 64, 20, this.OnDefaultColorSwatchPaint);
			this.BarValueLabel = Caption(this.BarPanel, 2, 0, "OFF");
			this.ChartPanel = Swatch(huePage, 200, 434, 28, 20, this.OnPreviewSwatchPaint);
			Press(huePage, 320, 433, 60, "編集", this.OnEditDefaultColorClick);
			this.secondCheckBox = TriCheck(huePage, 6, 462, "環境光", this.OnAmbienceCheckChanged, this.OnAmbienceCheckStateChanged, null);
			this.SecondPanel = Swatch(huePage, 130, 462, 64, 20, this.OnAmbienceSwatchPaint);
			this.SecondValueLabel = Caption(this.SecondPanel, 2, 0, "OFF");
			this.SecondPercentLabel = Caption(huePage, 200, 462, "");
			Press(huePage, 320, 461, 60, "編集", this.OnEditAmbienceClick);
			// The values the light dialogs edit, sent to the light as they change (kept hidden).
			this.lightOptionPanel = Put(new Panel(), huePage, 400, 406, 260, 80);
			Number(this.lightOptionPanel, 0, 0, 0, 100, this.OnWhiteBrightnessChanged);
			Number(this.lightOptionPanel, 64, 0, 2000, 6500, this.OnWhiteTemperatureChanged);
			Check(this.lightOptionPanel, 128, 0, "", this.OnWhiteOnChanged);
			Press(this.lightOptionPanel, 160, 0, 60, "", this.OnDefaultColorChanged);
			Number(this.lightOptionPanel, 0, 30, 0, 100, this.OnAmbienceBrightnessChanged);
			Number(this.lightOptionPanel, 64, 30, 2000, 6500, this.OnAmbienceTemperatureChanged);
			Check(this.lightOptionPanel, 128, 30, "", this.OnAmbienceOnChanged);
			this.hueHelpLabel = Caption(huePage, 680, 86, "");
			this.hueHelpLabel.AutoSize = false;
			this.hueHelpLabel.Size = new Size(256, 400);
			//
			// 全般
			//
			TabPage generalPage = AddPage(tabs, "全般");
			this.logEnabledCheckBox = Check(generalPage, 6, 6, "ログを記録する", this.OnLogEnabledChanged);
			this.optionCheckBox1 = Check(generalPage, 6, 32, "オプション1", this.OnOptionOneChanged);
			this.optionCheckBox2 = Check(generalPage, 6, 58, "オプション2", this.OnOptionTwoChanged);
			this.optionCheckBox3 = Check(generalPage, 6, 84, "オプション3", this.OnOptionThreeChanged);
			this.optionCheckBox4 = Check(generalPage, 6, 110, "オプション4", this.OnOptionFourChanged);
			this.optionCheckBox5 = Check(generalPage, 6, 136, "オプション5", this.OnOptionFiveChanged);
			this.optionCheckBox6 = Check(generalPage, 6, 162, "オプション6", this.OnOptionSixChanged);
			this.optionCheckBox7 = Check(generalPage, 6, 188, "オプション7", this.OnOptionSevenChanged);
			Caption(generalPage, 6, 218, "更新間隔");
			this.pollIntervalComboBox = Choice(generalPage, 90, 218, 60, Numbers(1, 10), this.OnPollIntervalChanged);
			//
			// SettingsForm
			//
			Press(this, 760, 614, 90, "OK", this.OnOkClicked);
			Press(this, 858, 614, 90, "キャンセル", this.OnCancelClicked);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ClientSize = new Size(960, 646);
			this.Controls.Add(tabs);
			this.MaximizeBox = false;
			this.Name = "SettingsForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "設定 - 緊急地震速報アラーム+";
			this.FormClosing += this.OnFormClosing;
			tabs.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private static T Put<T>(T control, Control parent, int x, int y, int width, int height) where T : Control
		{
			control.Location = new Point(x, y);
			control.Size = new Size(width, height);
			parent.Controls.Add(control);
			return control;
		}

		private static TabPage AddPage(TabControl tabs, string text)
		{
			TabPage page = new TabPage(text);
			tabs.TabPages.Add(page);
			return page;
		}

		private static Label Caption(Control parent, int x, int y, string text)
		{
			Label label = Put(new Label(), parent, x, y + 3, 10, 15);
			label.AutoSize = true;
			label.Text = text;
			return label;
		}

		private static CheckBox Check(Control parent, int x, int y, string text, EventHandler changed, string tag = null)
		{
			CheckBox box = Put(new CheckBox(), parent, x, y, 18, 20);
			box.AutoSize = text != "";
			box.Text = text;
			box.Tag = tag;
			box.CheckedChanged += changed;
			return box;
		}

		/// <summary>
		/// A three-state box: indeterminate means "not defined here".
		/// </summary>
		private static CheckBox TriCheck(Control parent, int x, int y, string text, EventHandler changed, EventHandler stateChanged, string tag)
		{
			CheckBox box = Check(parent, x, y, text, changed, tag);
			box.ThreeState = true;
			box.CheckStateChanged += stateChanged;
			return box;
		}

		private static RadioButton Radio(Control parent, int index, string text, EventHandler click)
		{
			RadioButton button = Put(new RadioButton(), parent, 10 + index % 4 * 140, 20 + index / 4 * 26, 130, 22);
			button.Text = text;
			button.Click += click;
			return button;
		}

		private static TextBox Edit(Control parent, int x, int y, int width, EventHandler changed, string tag = null)
		{
			TextBox box = Put(new TextBox(), parent, x, y, width, 20);
			box.Tag = tag;
			box.TextChanged += changed;
			return box;
		}

		private static NumericUpDown Number(Control parent, int x, int y, int minimum, int maximum, EventHandler changed, string tag = null)
		{
			NumericUpDown box = Put(new NumericUpDown(), parent, x, y, 60, 20);
			box.Maximum = maximum;
			box.Minimum = minimum;
			box.Tag = tag;
			box.ValueChanged += changed;
			return box;
		}

		private static ComboBox Choice(Control parent, int x, int y, int width, string[] items, EventHandler changed, string tag = null)
		{
			ComboBox box = Put(new ComboBox(), parent, x, y, width, 21);
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			if (items != null) box.Items.AddRange(items);
			box.Tag = tag;
			box.SelectedIndexChanged += changed;
			return box;
		}

		private static TrackBar Slider(Control parent, int x, int y, int width, EventHandler changed, string tag = null)
		{
			TrackBar bar = new TrackBar();
			bar.AutoSize = false;
			bar.Maximum = 100;
			bar.TickStyle = TickStyle.None;
			Put(bar, parent, x, y, width, 22).Tag = tag;
			bar.ValueChanged += changed;
			return bar;
		}

		private static Button Press(Control parent, int x, int y, int width, string text, EventHandler click, string tag = null)
		{
			Button button = Put(new Button(), parent, x, y, width, 25);
			button.Text = text;
			button.Tag = tag;
			button.Click += click;
			return button;
		}

		private static Panel Swatch(Control parent, int x, int y, int width, int height, PaintEventHandler paint, string tag = null)
		{
			Panel panel = Put(new Panel(), parent, x, y, width, height);
			panel.BorderStyle = BorderStyle.FixedSingle;
			panel.Tag = tag;
			panel.Paint += paint;
			return panel;
		}

		/// <summary>
		/// The stages of the slot groups: the first report, a later one, the final report.
		/// </summary>
		private static readonly string[] Stages = { "第1報", "続報", "最終報" };

		private static string SlotTag(int stage, int intensity)
		{
			return stage.ToString() + intensity.ToString("00");
		}

		private static string IntensityName(int intensity)
		{
			return intensity < 10 ? "震度" + AppEnvironment.IntensityNames[intensity] : "震度不明";
		}

		/// <summary>
		/// Intensity items; with the leading "なし", the first item stands for -1.
		/// </summary>
		private static string[] Intensities(bool withNone)
		{
			string[] items = new string[withNone ? 11 : 10];
			if (withNone) items[0] = "なし";
			for (int i = 0; i < 10; i++) items[withNone ? i + 1 : i] = IntensityName(i);
			return items;
		}

		private static string[] Numbers(int first, int last)
		{
			string[] items = new string[last - first + 1];
			for (int i = 0; i < items.Length; i++) items[i] = (first + i).ToString();
			return items;
		}

		/// <summary>
		/// "1.0" to "9.0" in steps of 0.5, the buckets LoadSettingsIntoControls picks from.
		/// </summary>
		private static string[] Scales()
		{
			string[] items = new string[17];
			for (int i = 0; i < items.Length; i++) items[i] = (1 + i * 0.5).ToString("0.0", AppEnvironment.InvariantCulture);
			return items;
		}

		private static string[] Security()
		{
			return new string[] { "なし", "SSL/TLS" };
		}

		private void AddSoundSlot(Control page, int stage, int intensity, out CheckBox check, out TextBox path)
		{
			int x = 64 + stage * 260, y = 34 + intensity * 26;
			check = Check(page, x, y, "", this.OnLightFlagChanged, SlotTag(stage, intensity));
			path = Edit(page, x + 20, y, 190, this.OnLightTextChanged, SlotTag(stage, intensity));
			path.AllowDrop = true;
			path.DragEnter += this.HandleFileDragEnter;
			path.DragDrop += this.HandleFileDrop;
			Press(page, x + 212, y - 1, 28, "...", this.BrowseSoundFile, SlotTag(stage, intensity));
		}

		private TrackBar AddVolume(Control page, int intensity, out Label value, EventHandler changed)
		{
			value = Caption(page, 912, 34 + intensity * 26, "0");
			return Slider(page, 830, 34 + intensity * 26, 80, changed, intensity.ToString());
		}

		private TrackBar AddVoiceSlot(Control page, int stage, int intensity, out CheckBox check, out TrackBar bar, out Label value, EventHandler changed)
		{
			int x = 64 + stage * 280, y = 228 + intensity * 26;
			check = Check(page, x, y, "", this.OnVoiceSlotCheckChanged, SlotTag(stage, intensity));
			value = Caption(page, x + 204, y, "0");
			bar = Slider(page, x + 20, y, 180, changed, SlotTag(stage, intensity));
			return bar;
		}

		private void AddBulb(Control page, int row, int column, out CheckBox check, out Panel color, out Panel temperatureColor, out Label temperature)
		{
			int x = 64 + row * 200, y = 110 + column * 26;
			check = TriCheck(page, x, y, "", this.OnBulbCheckChanged, this.OnBulbCheckStateChanged, SlotTag(row, column));
			color = Swatch(page, x + 20, y, 24, 18, this.OnBulbSwatchPaint, SlotTag(row, column));
			color.Click += this.OnBulbSwatchClick;
			temperatureColor = Swatch(page, x + 48, y, 24, 18, this.OnBulbColorSwatchPaint, SlotTag(row, column));
			temperature = Caption(page, x + 76, y, "OFF");
			Press(page, x + 134, y - 1, 28, "...", this.OnEditBulbClick, SlotTag(row, column));
		}

		private void AddMailSlot(Control page, int index, out CheckBox check, out TextBox subject)
		{
			check = Check(page, 450, 32 + index * 26, IntensityName(index), this.OnMailIntensityCheckChanged, index.ToString());
			subject = Edit(page, 540, 32 + index * 26, 390, this.OnMailIntensityTextChanged, index.ToString());
		}

		private void AddDuration(Control page, int x, int y, out NumericUpDown minutes, out NumericUpDown seconds, EventHandler changed)
		{
			minutes = Number(page, x, y, 0, 999, changed);
			Caption(page, x + 64, y, "分");
			seconds = Number(page, x + 90, y, 0, 59, changed);
			Caption(page, x + 154, y, "秒");
		}

		internal CheckBox logEnabledCheckBox;
		internal CheckBox optionCheckBox1;
		internal CheckBox optionCheckBox2;
		internal CheckBox optionCheckBox3;
		internal CheckBox optionCheckBox4;
		internal CheckBox optionCheckBox5;
		internal CheckBox optionCheckBox6;
		internal CheckBox optionCheckBox7;
		internal ComboBox pollIntervalComboBox;
		internal CheckBox secureCheckBox;

		/// <summary>
		/// The settings being edited; null while the form is hidden.
		/// </summary>
		internal AppModel CurrentSettings;

		internal object[] soundCheckBoxes;
		internal object[] soundFileTextBoxes;
		internal object[] volumeTrackBars;
		internal object[] levelTrackBars;
		internal object[] extraCheckBoxes;
		internal object[] extraTrackBars;
		internal object[] choiceRadioButtons;
		internal object[] lightCheckBoxes;
		internal object[] lightColorLabels;
		internal object[] lightHexLabels;
		internal object[] lightTemperatureLabels;
		internal object[] mailCheckBoxes;
		internal object[] mailTextBoxes;
		internal object[] optionControls;
		internal CheckBox soundCheckBox1;
		internal CheckBox soundCheckBox2;
		internal CheckBox soundCheckBox3;
		internal CheckBox soundCheckBox4;
		internal CheckBox soundCheckBox5;
		internal CheckBox soundCheckBox6;
		internal CheckBox soundCheckBox7;
		internal CheckBox soundCheckBox8;
		internal CheckBox soundCheckBox9;
		internal CheckBox soundCheckBox10;
		internal CheckBox soundCheckBox11;
		internal CheckBox soundCheckBox12;
		internal CheckBox soundCheckBox13;
		internal CheckBox soundCheckBox14;
		internal CheckBox soundCheckBox15;
		internal CheckBox soundCheckBox16;
		internal CheckBox soundCheckBox17;
		internal CheckBox soundCheckBox18;
		internal CheckBox soundCheckBox19;
		internal CheckBox soundCheckBox20;
		internal CheckBox soundCheckBox21;
		internal CheckBox soundCheckBox22;
		internal CheckBox soundCheckBox23;
		internal CheckBox soundCheckBox24;
		internal CheckBox soundCheckBox25;
		internal CheckBox soundCheckBox26;
		internal CheckBox soundCheckBox27;
		internal CheckBox soundCheckBox28;
		internal CheckBox soundCheckBox29;
		internal CheckBox soundCheckBox30;
		internal CheckBox soundCheckBox31;
		internal CheckBox soundCheckBox32;
		internal CheckBox soundCheckBox33;
		internal CheckBox extraCheckBox1;
		internal CheckBox extraCheckBox2;
		internal CheckBox extraCheckBox3;
		internal CheckBox extraCheckBox4;
		internal CheckBox extraCheckBox5;
		internal CheckBox extraCheckBox6;
		internal CheckBox extraCheckBox7;
		internal CheckBox extraCheckBox8;
		internal CheckBox extraCheckBox9;
		internal CheckBox extraCheckBox10;
		internal CheckBox extraCheckBox11;
		internal CheckBox extraCheckBox12;
		internal CheckBox extraCheckBox13;
		internal CheckBox extraCheckBox14;
		internal CheckBox extraCheckBox15;
		internal CheckBox extraCheckBox16;
		internal CheckBox extraCheckBox17;
		internal CheckBox extraCheckBox18;
		internal CheckBox extraCheckBox19;
		internal CheckBox extraCheckBox20;
		internal CheckBox extraCheckBox21;
		internal CheckBox extraCheckBox22;
		internal CheckBox extraCheckBox23;
		internal CheckBox extraCheckBox24;
		internal CheckBox extraCheckBox25;
		internal CheckBox extraCheckBox26;
		internal CheckBox extraCheckBox27;
		internal CheckBox extraCheckBox28;
		internal CheckBox extraCheckBox29;
		internal CheckBox extraCheckBox30;
		internal CheckBox extraCheckBox31;
		internal CheckBox extraCheckBox32;
		internal CheckBox extraCheckBox33;
		internal CheckBox lightCheckBox1;
		internal CheckBox lightCheckBox2;
		internal CheckBox lightCheckBox3;
		internal CheckBox lightCheckBox4;
		internal CheckBox lightCheckBox5;
		internal CheckBox lightCheckBox6;
		internal CheckBox lightCheckBox7;
		internal CheckBox lightCheckBox8;
		internal CheckBox lightCheckBox9;
		internal CheckBox lightCheckBox10;
		internal CheckBox lightCheckBox11;
		internal CheckBox lightCheckBox12;
		internal CheckBox lightCheckBox13;
		internal CheckBox lightCheckBox14;
		internal CheckBox lightCheckBox15;
		internal CheckBox lightCheckBox16;
		internal CheckBox lightCheckBox17;
		internal CheckBox lightCheckBox18;
		internal CheckBox lightCheckBox19;
		internal CheckBox lightCheckBox20;
		internal CheckBox lightCheckBox21;
		internal CheckBox lightCheckBox22;
		internal CheckBox lightCheckBox23;
		internal CheckBox lightCheckBox24;
		internal CheckBox lightCheckBox25;
		internal CheckBox lightCheckBox26;
		internal CheckBox lightCheckBox27;
		internal CheckBox lightCheckBox28;
		internal CheckBox lightCheckBox29;
		internal CheckBox lightCheckBox30;
		internal CheckBox lightCheckBox31;
		internal CheckBox lightCheckBox32;
		internal CheckBox lightCheckBox33;
		internal CheckBox mailCheckBox1;
		internal CheckBox mailCheckBox2;
		internal CheckBox mailCheckBox3;
		internal CheckBox mailCheckBox4;
		internal CheckBox mailCheckBox5;
		internal CheckBox mailCheckBox6;
		internal CheckBox mailCheckBox7;
		internal CheckBox mailCheckBox8;
		internal CheckBox mailCheckBox9;
		internal CheckBox mailCheckBox10;
		internal CheckBox mailCheckBox11;
		internal CheckBox voiceCheckBox;
		internal CheckBox percentCheckBox;
		internal CheckBox barCheckBox;
		internal CheckBox secondCheckBox;
		internal CheckBox AutoApplyCheckBox;
		internal TextBox soundFileTextBox1;
		internal TextBox soundFileTextBox2;
		internal TextBox soundFileTextBox3;
		internal TextBox soundFileTextBox4;
		internal TextBox soundFileTextBox5;
		internal TextBox soundFileTextBox6;
		internal TextBox soundFileTextBox7;
		internal TextBox soundFileTextBox8;
		internal TextBox soundFileTextBox9;
		internal TextBox soundFileTextBox10;
		internal TextBox soundFileTextBox11;
		internal TextBox soundFileTextBox12;
		internal TextBox soundFileTextBox13;
		internal TextBox soundFileTextBox14;
		internal TextBox soundFileTextBox15;
		internal TextBox soundFileTextBox16;
		internal TextBox soundFileTextBox17;
		internal TextBox soundFileTextBox18;
		internal TextBox soundFileTextBox19;
		internal TextBox soundFileTextBox20;
		internal TextBox soundFileTextBox21;
		internal TextBox soundFileTextBox22;
		internal TextBox soundFileTextBox23;
		internal TextBox soundFileTextBox24;
		internal TextBox soundFileTextBox25;
		internal TextBox soundFileTextBox26;
		internal TextBox soundFileTextBox27;
		internal TextBox soundFileTextBox28;
		internal TextBox soundFileTextBox29;
		internal TextBox soundFileTextBox30;
		internal TextBox soundFileTextBox31;
		internal TextBox soundFileTextBox32;
		internal TextBox soundFileTextBox33;
		internal TextBox mailTextBox1;
		internal TextBox mailTextBox2;
		internal TextBox mailTextBox3;
		internal TextBox mailTextBox4;
		internal TextBox mailTextBox5;
		internal TextBox mailTextBox6;
		internal TextBox mailTextBox7;
		internal TextBox mailTextBox8;
		internal TextBox mailTextBox9;
		internal TextBox mailTextBox10;
		internal TextBox mailTextBox11;
		internal TextBox logFolderTextBox;
		internal TextBox outputFolderTextBox;
		internal TrackBar volumeTrackBar1;
		internal TrackBar volumeTrackBar2;
		internal TrackBar volumeTrackBar3;
		internal TrackBar volumeTrackBar4;
		internal TrackBar volumeTrackBar5;
		internal TrackBar volumeTrackBar6;
		internal TrackBar volumeTrackBar7;
		internal TrackBar volumeTrackBar8;
		internal TrackBar volumeTrackBar9;
		internal TrackBar volumeTrackBar10;
		internal TrackBar volumeTrackBar11;
		internal TrackBar levelTrackBar1;
		internal TrackBar levelTrackBar2;
		internal TrackBar levelTrackBar3;
		internal TrackBar extraTrackBar1;
		internal TrackBar extraTrackBar2;
		internal TrackBar extraTrackBar3;
		internal TrackBar extraTrackBar4;
		internal TrackBar extraTrackBar5;
		internal TrackBar extraTrackBar6;
		internal TrackBar extraTrackBar7;
		internal TrackBar extraTrackBar8;
		internal TrackBar extraTrackBar9;
		internal TrackBar extraTrackBar10;
		internal TrackBar extraTrackBar11;
		internal TrackBar extraTrackBar12;
		internal TrackBar extraTrackBar13;
		internal TrackBar extraTrackBar14;
		internal TrackBar extraTrackBar15;
		internal TrackBar extraTrackBar16;
		internal TrackBar extraTrackBar17;
		internal TrackBar extraTrackBar18;
		internal TrackBar extraTrackBar19;
		internal TrackBar extraTrackBar20;
		internal TrackBar extraTrackBar21;
		internal TrackBar extraTrackBar22;
		internal TrackBar extraTrackBar23;
		internal TrackBar extraTrackBar24;
		internal TrackBar extraTrackBar25;
		internal TrackBar extraTrackBar26;
		internal TrackBar extraTrackBar27;
		internal TrackBar extraTrackBar28;
		internal TrackBar extraTrackBar29;
		internal TrackBar extraTrackBar30;
		internal TrackBar extraTrackBar31;
		internal TrackBar extraTrackBar32;
		internal TrackBar extraTrackBar33;
		internal TrackBar brightnessTrackBar;
		internal TrackBar voiceVolumeTrackBar;
		internal Label volumeLabel1;
		internal Label volumeLabel2;
		internal Label volumeLabel3;
		internal Label volumeLabel4;
		internal Label volumeLabel5;
		internal Label volumeLabel6;
		internal Label volumeLabel7;
		internal Label volumeLabel8;
		internal Label volumeLabel9;
		internal Label volumeLabel10;
		internal Label volumeLabel11;
		internal Label levelLabel1;
		internal Label levelLabel2;
		internal Label levelLabel3;
		internal Label brightnessLabel;
		internal Label lightTemperatureLabel1;
		internal Label lightTemperatureLabel2;
		internal Label lightTemperatureLabel3;
		internal Label lightTemperatureLabel4;
		internal Label lightTemperatureLabel5;
		internal Label lightTemperatureLabel6;
		internal Label lightTemperatureLabel7;
		internal Label lightTemperatureLabel8;
		internal Label lightTemperatureLabel9;
		internal Label lightTemperatureLabel10;
		internal Label lightTemperatureLabel11;
		internal Label lightTemperatureLabel12;
		internal Label lightTemperatureLabel13;
		internal Label lightTemperatureLabel14;
		internal Label lightTemperatureLabel15;
		internal Label lightTemperatureLabel16;
		internal Label lightTemperatureLabel17;
		internal Label lightTemperatureLabel18;
		internal Label lightTemperatureLabel19;
		internal Label lightTemperatureLabel20;
		internal Label lightTemperatureLabel21;
		internal Label lightTemperatureLabel22;
		internal Label lightTemperatureLabel23;
		internal Label lightTemperatureLabel24;
		internal Label lightTemperatureLabel25;
		internal Label lightTemperatureLabel26;
		internal Label lightTemperatureLabel27;
		internal Label lightTemperatureLabel28;
		internal Label lightTemperatureLabel29;
		internal Label lightTemperatureLabel30;
		internal Label lightTemperatureLabel31;
		internal Label lightTemperatureLabel32;
		internal Label lightTemperatureLabel33;
		internal Label PercentLabel;
		internal Label PercentValueLabel;
		internal Label BarValueLabel;
		internal Label SecondPercentLabel;
		internal Label SecondValueLabel;
		internal Label mailHelpLabel;
		internal Label hueHelpLabel;
		internal Label extraValueLabel1;
		internal Label extraValueLabel2;
		internal Label extraValueLabel3;
		internal Label extraValueLabel4;
		internal Label extraValueLabel5;
		internal Label extraValueLabel6;
		internal Label extraValueLabel7;
		internal Label extraValueLabel8;
		internal Label extraValueLabel9;
		internal Label extraValueLabel10;
		internal Label extraValueLabel11;
		internal Label extraValueLabel12;
		internal Label extraValueLabel13;
		internal Label extraValueLabel14;
		internal Label extraValueLabel15;
		internal Label extraValueLabel16;
		internal Label extraValueLabel17;
		internal Label extraValueLabel18;
		internal Label extraValueLabel19;
		internal Label extraValueLabel20;
		internal Label extraValueLabel21;
		internal Label extraValueLabel22;
		internal Label extraValueLabel23;
		internal Label extraValueLabel24;
		internal Label extraValueLabel25;
		internal Label extraValueLabel26;
		internal Label extraValueLabel27;
		internal Label extraValueLabel28;
		internal Label extraValueLabel29;
		internal Label extraValueLabel30;
		internal Label extraValueLabel31;
		internal Label extraValueLabel32;
		internal Label extraValueLabel33;
		internal Label voiceVolumeLabel;
		internal Panel lightColorLabel1;
		internal Panel lightColorLabel2;
		internal Panel lightColorLabel3;
		internal Panel lightColorLabel4;
		internal Panel lightColorLabel5;
		internal Panel lightColorLabel6;
		internal Panel lightColorLabel7;
		internal Panel lightColorLabel8;
		internal Panel lightColorLabel9;
		internal Panel lightColorLabel10;
		internal Panel lightColorLabel11;
		internal Panel lightColorLabel12;
		internal Panel lightColorLabel13;
		internal Panel lightColorLabel14;
		internal Panel lightColorLabel15;
		internal Panel lightColorLabel16;
		internal Panel lightColorLabel17;
		internal Panel lightColorLabel18;
		internal Panel lightColorLabel19;
		internal Panel lightColorLabel20;
		internal Panel lightColorLabel21;
		internal Panel lightColorLabel22;
		internal Panel lightColorLabel23;
		internal Panel lightColorLabel24;
		internal Panel lightColorLabel25;
		internal Panel lightColorLabel26;
		internal Panel lightColorLabel27;
		internal Panel lightColorLabel28;
		internal Panel lightColorLabel29;
		internal Panel lightColorLabel30;
		internal Panel lightColorLabel31;
		internal Panel lightColorLabel32;
		internal Panel lightColorLabel33;
		internal Panel lightHexLabel1;
		internal Panel lightHexLabel2;
		internal Panel lightHexLabel3;
		internal Panel lightHexLabel4;
		internal Panel lightHexLabel5;
		internal Panel lightHexLabel6;
		internal Panel lightHexLabel7;
		internal Panel lightHexLabel8;
		internal Panel lightHexLabel9;
		internal Panel lightHexLabel10;
		internal Panel lightHexLabel11;
		internal Panel lightHexLabel12;
		internal Panel lightHexLabel13;
		internal Panel lightHexLabel14;
		internal Panel lightHexLabel15;
		internal Panel lightHexLabel16;
		internal Panel lightHexLabel17;
		internal Panel lightHexLabel18;
		internal Panel lightHexLabel19;
		internal Panel lightHexLabel20;
		internal Panel lightHexLabel21;
		internal Panel lightHexLabel22;
		internal Panel lightHexLabel23;
		internal Panel lightHexLabel24;
		internal Panel lightHexLabel25;
		internal Panel lightHexLabel26;
		internal Panel lightHexLabel27;
		internal Panel lightHexLabel28;
		internal Panel lightHexLabel29;
		internal Panel lightHexLabel30;
		internal Panel lightHexLabel31;
		internal Panel lightHexLabel32;
		internal Panel lightHexLabel33;
		internal Panel PercentPanel;
		internal Panel BarPanel;
		internal Panel ChartPanel;
		internal Panel SecondPanel;
		internal Panel lightOptionPanel;
		internal Panel linkButtonPanel;
		internal ComboBox modeComboBox;
		internal ComboBox deviceComboBox;
		internal ComboBox voiceComboBox1;
		internal ComboBox voiceComboBox2;
		internal ComboBox voiceComboBox3;
		internal ComboBox valueComboBox1;
		internal ComboBox valueComboBox2;
		internal ComboBox scaleComboBox;
		internal ComboBox mailComboBox1;
		internal ComboBox mailComboBox2;
		internal ComboBox bridgeComboBox;
		internal RadioButton choiceRadioButton1;
		internal RadioButton choiceRadioButton2;
		internal RadioButton choiceRadioButton3;
		internal RadioButton choiceRadioButton4;
		internal RadioButton choiceRadioButton5;
		internal RadioButton choiceRadioButton6;
		internal RadioButton choiceRadioButton7;
		internal RadioButton choiceRadioButton8;
		internal NumericUpDown minutesUpDown1;
		internal NumericUpDown minutesUpDown2;
		internal NumericUpDown minutesUpDown3;
		internal NumericUpDown minutesUpDown4;
		internal NumericUpDown minutesUpDown5;
		internal NumericUpDown minutesUpDown6;
		internal NumericUpDown minutesUpDown7;
		internal NumericUpDown minutesUpDown8;
		internal NumericUpDown minutesUpDown9;
		internal NumericUpDown secondsUpDown1;
		internal NumericUpDown secondsUpDown2;
		internal NumericUpDown secondsUpDown3;
		internal NumericUpDown secondsUpDown4;
		internal NumericUpDown secondsUpDown5;
		internal NumericUpDown secondsUpDown6;
		internal NumericUpDown secondsUpDown7;
		internal NumericUpDown secondsUpDown8;
		internal NumericUpDown secondsUpDown9;
		internal NumericUpDown feedAOptionUpDown;
		internal NumericUpDown feedBOptionUpDown;
		internal Button testMailButton;
		internal FolderBrowserDialog logFolderDialog;
		internal FolderBrowserDialog outputFolderDialog;
		internal OpenFileDialog soundFileDialog;
		internal Control optionControl4;
		internal Control optionControl5;
		internal Control optionControl6;
		internal Control optionControl7;
		internal Control optionControl8;
		internal Control optionControl9;
		internal Control optionControl10;
		internal Control optionControl11;
		internal Control optionControl12;
		internal Control optionControl13;
		internal Control optionControl14;
		internal Control optionControl15;
		internal Control optionControl16;
		internal Control optionControl17;
		internal Control optionControl18;
		internal Control optionControl19;
		internal Control optionControl20;
		internal Control optionControl21;
		internal Control optionControl22;
		internal Control optionControl23;
		internal Control optionControl24;
		internal Control optionControl25;
		internal Control optionControl26;
		internal Control optionControl27;
		internal Control optionControl28;
		internal Control optionControl29;
		internal Control optionControl30;
		internal Control optionControl32;
		internal Control optionControl33;
		internal Control optionControl34;
		internal Control optionControl35;
		internal Control optionControl36;
		internal Control optionControl37;
		internal Control optionControl38;
		internal Control optionControl39;
		internal Control optionControl40;
		internal Control optionControl41;
		internal Control optionControl42;
		internal Control optionControl43;
		internal Control optionControl44;
		internal Control optionControl45;
		internal Control optionControl46;
		internal Control optionControl47;
		internal Control optionControl48;
		internal Control optionControl49;
		internal Control optionControl50;
		internal Control optionControl51;
		internal Control optionControl52;
		internal Control optionControl53;
		internal Control optionControl54;
		internal Control optionControl55;
		internal Control optionControl56;
		internal Control optionControl57;
		internal Control optionControl58;
		internal Control optionControl59;
		internal Control optionControl60;
		internal Control optionControl61;
		internal Control optionControl62;
		internal Control optionControl63;
		internal Control optionControl64;
		internal Control optionControl65;
		internal Control optionControl66;
		internal Control optionControl67;
		internal Control optionControl68;
		internal Control optionControl69;
		internal Control optionControl70;
		internal Control optionControl71;
		internal Control optionControl72;
		internal Control optionControl73;
		internal Control optionControl74;
		internal Control optionControl75;
		internal Control optionControl76;
		internal Control optionControl77;
		internal Control optionControl78;
		internal Control optionControl79;
		internal Control optionControl80;
		internal Control optionControl81;
		internal Control optionControl82;
		internal Control optionControl83;
		internal Control optionControl84;
		internal Control optionControl85;
		internal Control optionControl86;
		internal Control optionControl87;
		internal Control optionControl88;
		internal Control optionControl89;
		internal Control optionControl90;
		internal Control optionControl91;
		internal Control optionControl92;
		internal Control optionControl93;
		internal Control optionControl94;
		internal Control optionControl95;
		internal Control optionControl96;
		internal Control optionControl97;
		internal Control optionControl98;
		internal Control optionControl99;
		internal Control optionControl100;
		internal Control optionControl101;
		internal Control optionControl102;
		internal Control optionControl103;
		internal Control optionControl104;
		internal Control optionControl105;
		internal Control optionControl106;
		internal Control optionControl107;
		internal Control optionControl108;
		internal Control optionControl109;
		internal Control optionControl110;
		internal Control optionControl111;
		internal Control optionControl112;
		internal Control optionControl113;
		internal Control optionControl114;
		internal Control optionControl115;
		internal Control optionControl116;
		internal Control optionControl117;
		internal Control optionControl118;
		internal Control optionControl119;
		internal Control optionControl120;
		internal Control optionControl121;
		internal Control optionControl122;
		internal Control optionControl123;
		internal Control optionControl124;
		internal Control optionControl125;
		internal Control optionControl126;
		internal Control optionControl127;
		internal Control optionControl128;
		internal Control optionControl129;
		internal Control optionControl130;
		internal Control optionControl131;
		internal Control optionControl132;
		internal Control optionControl133;
		internal Control optionControl135;
		internal Control optionControl136;
		internal Control optionControl137;
		internal Control optionControl138;
		internal Control optionControl139;
		internal Control optionControl140;
		internal Control optionControl142;
		internal Control optionControl143;
		internal Control optionControl144;
		internal Control optionControl145;
		internal Control optionControl146;
		internal Control optionControl147;
	}
}
