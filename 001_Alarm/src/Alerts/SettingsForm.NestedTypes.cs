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
		public delegate void HueLightCache(AppModel settings);

		public delegate void HueGroupCache(MailSection settings, EewInfo eewi);

		private delegate void PostHandler(AppModel settings);

		/// <summary>
		/// One entry per control slot, indexed by position. The last entry is empty.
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

		private void FinishApply(IAsyncResult am)
		{
			// EndInvoke must be paired with the earlier BeginInvoke to finish the asynchronous
			// call and rethrow any exception it raised. It uses whichever callback is stored at
			// completion time.
			ActiveCallback.EndInvoke(am);
		}

		private void RefreshPrimaryLabels()
		{
			PercentLabel.Text = "までの " + CurrentSettings.Hue.DefaultWhite.Brightness + " %";
			// When the flag is off, the label shows "OFF" instead of the value in kelvin.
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
			// The chart is redrawn too, because it depends on the same values as the bar.
			ChartPanel.Invalidate();
		}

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
			public static HueLightCache CachedSettingsCallback;

			public static HueGroupCache CachedPairCallback;

			public static readonly CacheHost Instance = new CacheHost();

			/// <summary>
			/// This is an empty handler that serves as a do-nothing callback.
			/// </summary>
			internal void HandleSettings(AppModel am)
			{
			}

			internal void HandlePairSettings(MailSection am, EewInfo eewi)
			{
			}
		}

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
			/// Copies one slot. am must be within range of both this array and the owner's array.
			/// </summary>
			internal void CopyCuyEntry(int am)
			{
				Owner.cuy[am] = CuyValues[am];
			}

			internal void CopyCuzEntry(int am)
			{
				Owner.cuz[am] = CuzValues[am];
			}

			internal void CopyCvaEntry(int am)
			{
				Owner.cva[am] = CvaValues[am];
			}

			internal void CopyCvbEntry(int am)
			{
				Owner.cvb[am] = CvbValues[am];
			}

			internal void CopyCvcEntry(int am)
			{
				Owner.cvc[am] = CvcValues[am];
			}

			internal void CopyCvdEntry(int am)
			{
				Owner.cvd[am] = CvdValues[am];
			}

			internal void CopyCveEntry(int am)
			{
				Owner.cve[am] = CveValues[am];
			}

			internal void CopyCvfEntry(int am)
			{
				Owner.cvf[am] = CvfValues[am];
			}

			internal void CopyCvgEntry(int am)
			{
				Owner.cvg[am] = CvgValues[am];
			}

			internal void CopyCvhEntry(int am)
			{
				Owner.cvh[am] = CvhValues[am];
			}

			internal void CopyCviEntry(int am)
			{
				Owner.cvi[am] = CviValues[am];
			}

			internal void CopyCvjEntry(int am)
			{
				Owner.cvj[am] = CvjValues[am];
			}

			internal void CopyCvkEntry(int am)
			{
				Owner.cvk[am] = CvkValues[am];
			}

			internal void CopyCuxEntry(int am)
			{
				Owner.cux[am] = CuxValues[am];
			}
		}

		private sealed class InvokeContext
		{
			public SettingsForm Owner;

			public AppModel Settings;

			public HueLightCache SettingsCallbackValue;

			public HueGroupCache PairCallbackValue;

			internal void Show()
			{
				// An already visible window is only raised. Its settings and callbacks stay as
				// they were, and the passed values are ignored.
				if (Owner.Visible)
				{
					Owner.Visible = true;
					Owner.WindowState = FormWindowState.Normal;
					// Setting TopMost on and straight off brings the window to the front without
					// keeping it above other windows.
					Owner.TopMost = true;
					Owner.TopMost = false;
				}
				else
				{
					Owner.CurrentSettings = null;
					Owner.CurrentSettings = Settings;
					// Settings are posted before the callbacks are swapped in.
					Owner.PostSettings(Owner.CurrentSettings);
					Owner.ActiveCallback = SettingsCallbackValue;
					Owner.hueGroupCache = PairCallbackValue;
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
				Owner.dxu.Visible = true;
			}

			internal void HidePanel()
			{
				Owner.dxu.Visible = false;
			}

			internal void PopulateCombo()
			{
				Owner.dxc.Items.Clear();
				// Items are added in the same order as Entries, so a match index found in Entries
				// is also the combo index.
				for (int index = 0; index < Entries.Count; index++)
				{
					if (Entries[index].label != "")
					{
						Owner.dxc.Items.Add(Entries[index].label);
					}
					else
					{
						Owner.dxc.Items.Add(Entries[index].name);
					}
				}
				// With no bridges the combo stays empty and no selection is made.
				if (Owner.dxc.Items.Count > 0)
				{
					int selected = -1;
					// Each entry is tested against three saved keys in order: saved id, then the
					// digits in its name, then its full name. The first entry that matches any of
					// them wins, so an earlier entry matching on name beats a later one matching
					// on id.
					for (int index = 0; index < Entries.Count; index++)
					{
						// An empty id never matches, even when the saved value is also empty.
						if (Entries[index].id != "" && Entries[index].id == Owner.CurrentSettings.Hue.BridgeId)
						{
							selected = index;
							break;
						}
						// A new Regex is built on every pass. Only the first run of digits in the
						// name is compared, so "Bridge 12 (3)" yields "12".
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
						// An empty name never matches, even when the saved name is also empty.
						if (Entries[index].name != "" && Entries[index].name == Owner.CurrentSettings.Hue.BridgeName)
						{
							selected = index;
							break;
						}
					}
					if (selected >= 0)
					{
						Owner.dxc.SelectedIndex = selected;
					}
					else
					{
						// When nothing matches, the first bridge is selected rather than leaving
						// the combo with no selection.
						Owner.dxc.SelectedIndex = 0;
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
				// When the flag is off, the cell shows "OFF" instead of a temperature.
				if (Source.UseTemperature)
				{
					((Label)Owner.cvi[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Text = Source.Temperature + " K";
				}
				else
				{
					((Label)Owner.cvi[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Text = "OFF";
				}
				((Panel)Owner.cvg[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Invalidate();
				((Panel)Owner.cvh[Owner.CurrentSettings.Hue.LightIndex(Row, Column)]).Invalidate();
			}
		}
	}
}
