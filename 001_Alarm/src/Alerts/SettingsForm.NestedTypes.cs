/*
 * Helpers for a Windows Forms settings window: refreshing labels, opening the form, filling a
 * bridge list and copying control references. InvokeContext.Show loads an AppModel into
 * CurrentSettings, stores the apply and test-mail callbacks, and shows or raises the form;
 * FinishApply later completes an asynchronous call of that stored apply callback.
 * BridgeRefreshState fills the bridge combo box and picks the entry that matches the saved bridge.
 * The Refresh methods and BulbEditState rewrite value labels from CurrentSettings and request
 * repaints, so CurrentSettings must be set before they run.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Alerts
{
	public partial class SettingsForm : Form
	{
		/// <summary>
		/// Type of ActiveCallback, which InvokeContext.Show assigns and FinishApply ends.
		/// </summary>
		public delegate void SettingsApplier(AppModel settings);

		/// <summary>
		/// Type of testMailSender, which InvokeContext.Show assigns alongside the apply callback.
		/// </summary>
		public delegate void TestMailSender(MailSection mail, EewInfo info);

		private delegate void PostHandler(AppModel settings);

		/// <summary>
		/// Fixed table of control-kind tags; the initializer must supply exactly 148 entries, or
		/// the declared size makes compilation fail.
		/// </summary>
		private static string[] ControlKinds = new string[148]
		{
			"tBar", "chBox", "coBox", "chBox", "chBox", "NUD", "NUD", "chBox", "chBox", "chBox",
			"NUD", "NUD", "chBox", "chBox", "chBox", "chBox", "coBox", "chBox", "coBox", "chBox",
			"coBox", "coBox", "NUD", "NUD", "NUD", "NUD", "chBox", "chBox", "tBar", "chBox",
			"Skip", "tBox", "tBox", "chBox", "chBox", "chBox", "chBox", "tBox", "chBox", "tBox",
			"chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "coBox",
			"tBox", "tBox", "NUD", "coBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox",
			"coBox", "NUD", "NUD", "NUD", "NUD", "chBox", "coBox", "tBox", "tBox", "NUD",
			"coBox", "chBox", "chBox", "coBox", "chBox", "NUD", "chBox", "chBox", "chBox", "chBox",
			"chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox",
			"chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "chBox", "tBox", "coBox",
			"coBox", "chBox", "coBox", "chBox", "chBox", "chBox", "chBox", "NUD", "chBox", "chBox",
			"chBox", "chBox", "chBox", "chBox", "chBox", "coBox", "chBox", "chBox", "tBox", "NUD",
			"chBox", "tBox", "chBox", "tBox", "tBox", "tBox", "tBox", "tBox", "tBox", "tBox",
			"tBox", "tBox", "coBox", "chBox", "chBox", "tBox", "tBox", "tBox", "tBox", "coBox",
			"chBox", "chBox", "chBox", "NUD", "chBox", "chBox", ""
		};

		/// <summary>
		/// Completes a BeginInvoke of ActiveCallback; EndInvoke rethrows any exception raised by
		/// the callback, and result must come from a BeginInvoke on that same delegate.
		/// </summary>
		private void FinishApply(IAsyncResult result)
		{
			ActiveCallback.EndInvoke(result);
		}

		/// <summary>
		/// Shows the default white brightness as a percent, and its temperature in kelvin only when
		/// UseTemperature is set. Invalidate only queues a repaint, so the panel redraws later from
		/// the updated settings.
		/// </summary>
		private void RefreshPrimaryLabels()
		{
			PercentLabel.Text = "までの " + CurrentSettings.Hue.DefaultWhite.Brightness + " %";
			if (CurrentSettings.Hue.DefaultWhite.UseTemperature)
			{
				PercentValueLabel.Text = CurrentSettings.Hue.DefaultWhite.Temperature + " K";
			}
			else
			{
				PercentValueLabel.Text = "OFF";
			}
			PercentPanel.Invalidate();
		}

		/// <summary>
		/// Same pattern for the default color, but it also repaints ChartPanel so the chart follows
		/// the new value.
		/// </summary>
		private void RefreshBarLabels()
		{
			if (CurrentSettings.Hue.DefaultColor.UseTemperature)
			{
				BarValueLabel.Text = CurrentSettings.Hue.DefaultColor.Temperature + " K";
			}
			else
			{
				BarValueLabel.Text = "OFF";
			}
			BarPanel.Invalidate();
			ChartPanel.Invalidate();
		}

		/// <summary>
		/// Mirrors RefreshPrimaryLabels for the Ambience settings and their second set of labels.
		/// </summary>
		private void RefreshSecondaryLabels()
		{
			SecondPercentLabel.Text = "までの " + CurrentSettings.Hue.Ambience.Brightness + " %";
			if (CurrentSettings.Hue.Ambience.UseTemperature)
			{
				SecondValueLabel.Text = CurrentSettings.Hue.Ambience.Temperature + " K";
			}
			else
			{
				SecondValueLabel.Text = "OFF";
			}
			SecondPanel.Invalidate();
		}

		[Serializable]
		private sealed class CacheHost
		{
			/// <summary>
			/// Static, so a callback stored here is shared by every form instance, not held per
			/// form.
			/// </summary>
			public static SettingsApplier CachedSettingsCallback;

			public static TestMailSender CachedTestMailCallback;

			public static readonly CacheHost Instance = new CacheHost();

			internal void HandleSettings(AppModel settings)
			{
			}

			internal void HandleTestMail(MailSection mail, EewInfo info)
			{
			}
		}

		/// <summary>
		/// Holds source arrays and an owner form; each Copy method writes one slot into the
		/// matching owner array at the same index, so Owner must be set first.
		/// </summary>
		private sealed class ArrayBinder
		{
			public SettingsForm Owner;

			public object[] CuyValues;

			public object[] CuzValues;

			public object[] CvaValues;

			public object[] CvbValues;

			public object[] CvcValues;

			public object[] CvdValues;

			public object[] CveValues;

			public object[] CvfValues;

			public object[] CvgValues;

			public object[] CvhValues;

			public object[] CviValues;

			public object[] CvjValues;

			public object[] CvkValues;

			public object[] CuxValues;

			/// <summary>
			/// Copies one slot. index must be within range of both this array and the owner's array.
			/// </summary>
			internal void CopyCuyEntry(int index)
			{
				Owner.soundCheckBoxes[index] = CuyValues[index];
			}

			internal void CopyCuzEntry(int index)
			{
				Owner.soundFileTextBoxes[index] = CuzValues[index];
			}

			internal void CopyCvaEntry(int index)
			{
				Owner.volumeTrackBars[index] = CvaValues[index];
			}

			internal void CopyCvbEntry(int index)
			{
				Owner.levelTrackBars[index] = CvbValues[index];
			}

			internal void CopyCvcEntry(int index)
			{
				Owner.extraCheckBoxes[index] = CvcValues[index];
			}

			internal void CopyCvdEntry(int index)
			{
				Owner.extraTrackBars[index] = CvdValues[index];
			}

			internal void CopyCveEntry(int index)
			{
				Owner.choiceRadioButtons[index] = CveValues[index];
			}

			internal void CopyCvfEntry(int index)
			{
				Owner.lightCheckBoxes[index] = CvfValues[index];
			}

			internal void CopyCvgEntry(int index)
			{
				Owner.lightColorLabels[index] = CvgValues[index];
			}

			internal void CopyCvhEntry(int index)
			{
				Owner.lightHexLabels[index] = CvhValues[index];
			}

			internal void CopyCviEntry(int index)
			{
				Owner.lightTemperatureLabels[index] = CviValues[index];
			}

			internal void CopyCvjEntry(int index)
			{
				Owner.mailCheckBoxes[index] = CvjValues[index];
			}

			internal void CopyCvkEntry(int index)
			{
				Owner.mailTextBoxes[index] = CvkValues[index];
			}

			internal void CopyCuxEntry(int index)
			{
				Owner.optionControls[index] = CuxValues[index];
			}
		}

		private sealed class InvokeContext
		{
			public SettingsForm Owner;

			public AppModel Settings;

			public SettingsApplier SettingsCallbackValue;

			public TestMailSender TestMailCallbackValue;

			/// <summary>
			/// If the form is already visible, it is only restored and raised; the settings and
			/// callbacks are left as they were. Toggling TopMost on and then off brings the window
			/// to the front without keeping it pinned above other windows.
			/// </summary>
			internal void Show()
			{
				if (Owner.Visible)
				{
					Owner.Visible = true;
					Owner.WindowState = FormWindowState.Normal;
					Owner.TopMost = true;
					Owner.TopMost = false;
				}
				else
				{
					Owner.CurrentSettings = null;
					Owner.CurrentSettings = Settings;
					// CurrentSettings is assigned first because PostSettings receives that same
					// reference.
					Owner.PostSettings(Owner.CurrentSettings);
					Owner.ActiveCallback = SettingsCallbackValue;
					Owner.testMailSender = TestMailCallbackValue;
					Owner.Visible = true;
					Owner.WindowState = FormWindowState.Normal;
					Owner.TopMost = true;
					Owner.TopMost = false;
				}
			}
		}

		private sealed class BridgeRefreshState
		{
			public SettingsForm Owner;

			public List<BridgeInfo> Entries;

			internal void ShowPanel()
			{
				Owner.linkButtonPanel.Visible = true;
			}

			internal void HidePanel()
			{
				Owner.linkButtonPanel.Visible = false;
			}

			/// <summary>
			/// Adds exactly one combo item per entry in list order, so combo indices equal Entries
			/// indices. An entry uses its label, or its name if the label is blank.
			/// </summary>
			internal void PopulateCombo()
			{
				Owner.bridgeComboBox.Items.Clear();
				for (int index = 0; index < Entries.Count; index++)
				{
					if (Entries[index].label != "")
					{
						Owner.bridgeComboBox.Items.Add(Entries[index].label);
					}
					else
					{
						Owner.bridgeComboBox.Items.Add(Entries[index].name);
					}
				}
				if (Owner.bridgeComboBox.Items.Count > 0)
				{
					int selected = -1;
					// Entries are tested in order, and the first entry passing any check wins: an
					// id match, then the first digit run in the name against BridgeNumber, then an
					// exact name match. Example: saved BridgeNumber "2" and names "Hue 12",
					// "Bridge 2" pick index 1, because "Hue 12" yields "12".
					for (int index = 0; index < Entries.Count; index++)
					{
						if (Entries[index].id != "" && Entries[index].id == Owner.CurrentSettings.Hue.BridgeId)
						{
							selected = index;
							break;
						}
						Regex regex = new Regex("[0-9]+");
						Match match = regex.Match(Entries[index].name);
						if (match.Success)
						{
							if (match.Value == Owner.CurrentSettings.Hue.BridgeNumber)
							{
								selected = index;
								Owner.CurrentSettings.Hue.BridgeNumber = match.Value;
								break;
							}
						}
						if (Entries[index].name != "" && Entries[index].name == Owner.CurrentSettings.Hue.BridgeName)
						{
							selected = index;
							break;
						}
					}
					if (selected >= 0)
					{
						Owner.bridgeComboBox.SelectedIndex = selected;
					}
					else
					{
						// With no match, the first bridge is selected. With an empty list, the
						// combo has no items and no selection is made.
						Owner.bridgeComboBox.SelectedIndex = 0;
					}
				}
			}
		}

		private sealed class BulbEditState
		{
			public LightEntry Source;

			public SettingsForm Owner;

			public int Row;

			public int Column;

			internal void RefreshCell()
			{
				// LightIndex turns the grid Row and Column into a flat index into the label
				// arrays. Each element is cast to Label or Panel, so an element of another type
				// throws InvalidCastException.
				if (Source.UseTemperature)
				{
					((Label)Owner.lightTemperatureLabels[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Text = Source.Temperature + " K";
				}
				else
				{
					((Label)Owner.lightTemperatureLabels[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Text = "OFF";
				}
				((Panel)Owner.lightColorLabels[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Invalidate();
				((Panel)Owner.lightHexLabels[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Invalidate();
			}
		}
	}
}
