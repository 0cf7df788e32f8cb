/*
 * Replaces the radio trap's alarm sound with an event from a custom FMOD bank, played through a
 * second FMOD Studio system kept apart from the game's own. Mod init creates the config, and SDK
 * init builds paths, starts the isolated system and sets ModReady. A Harmony prefix on
 * TriggerTrapAudio starts one event instance per trap and skips the game's audio when that start
 * succeeded. Each frame, MonitorPlayback ticks the system, copies the game's listener position,
 * pauses with timeScale, moves and loops or releases instances, and swaps banks when the config
 * changes. All of these share _activeAlarms, keyed by the trap GameObject's instance ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using SonsSdk;
using FMOD;
using FMOD.Studio;
using RedLoader;
using HarmonyLib;
using SUI;
using Sons.Gameplay.Traps;

namespace alarm
{
	public class alarm : SonsMod
	{
		internal static string CustomBankPath;
		internal static string GameDir;
		/// <summary>
		/// Set after init has only been attempted, so it can be true when init failed;
		/// MonitorPlayback and PlayCustomAlarm check _systemInitialized themselves.
		/// </summary>
		internal static bool ModReady;

		public alarm()
		{
			HarmonyPatchAll = true;
			// Runs every frame; OnUpdate does nothing until ModReady is set.
			OnUpdateCallback = new LemonAction(OnUpdate);
		}

		protected override void OnInitializeMod()
		{
			Config.Init();
		}

		protected override void OnSdkInitialized()
		{
			Config.InitUi(this);
			alarmUi.Create();
			// Must run before InitializeIsolatedSystem, which builds every bank path from GameDir.
			SetupPaths();
			AlarmSoundPatch.InitializeIsolatedSystem();
			ModReady = true;
		}

		private void SetupPaths()
		{
			string asmDir = Path.GetDirectoryName(typeof(alarm).Assembly.Location);
			string modFolder = Path.Combine(asmDir, "alarm");
			// GameDir is the parent of the assembly's folder; a DLL in Game/Mods gives Game/Mods
			// as asmDir and Game as GameDir. The CustomBankPath set below is overwritten once the
			// system initializes.
			GameDir = Path.GetDirectoryName(asmDir);
			CustomBankPath = Path.Combine(modFolder, "alarm_custom_V2.bank");
		}

		private void OnUpdate()
		{
			if (!ModReady) return;
			AlarmSoundPatch.MonitorPlayback();
		}
	}

	public static class AlarmSoundPatch
	{
		internal const string TARGET_EVENT = "event:/SotF_Music/mx_alarm";

		private static bool _systemInitialized = false;
		private static FMOD.Studio.System _isolatedSystem;
		private static FMOD.Studio.Bus _masterBus;
		private static Bank _customBank;
		/// <summary>
		/// One entry per trap; each entry owns its EventInstance, which is released whenever the
		/// entry is removed.
		/// </summary>
		private static Dictionary<int, ActiveAlarmData> _activeAlarms = new Dictionary<int, ActiveAlarmData>();
		/// <summary>
		/// Bank variant actually loaded, compared each frame against the config to detect a toggle.
		/// </summary>
		private static bool _currentUseV3;

		public class ActiveAlarmData
		{
			public Transform TrapTransform;
			public EventInstance Instance;
		}

		public static void InitializeIsolatedSystem()
		{
			// Safe to call repeatedly; PlayCustomAlarm calls it too, so a failed first init is
			// retried on the next trigger.
			if (_systemInitialized) return;
			try
			{
				FMOD.Studio.System.create(ref _isolatedSystem);
				FMOD.System coreSystem;
				_isolatedSystem.getCoreSystem(out coreSystem);
				
				coreSystem.setSoftwareFormat(0, SPEAKERMODE.DEFAULT, 0);
				
				// The system must be initialized before any bank is loaded into it.
				_isolatedSystem.initialize(1024, FMOD.Studio.INITFLAGS.NORMAL, FMOD.INITFLAGS.NORMAL, System.IntPtr.Zero);

				string masterPath = Path.Combine(alarm.GameDir, "SonsOfTheForest_Data", "StreamingAssets", "Master Bank.bank");
				string masterStringsPath = Path.Combine(alarm.GameDir, "SonsOfTheForest_Data", "StreamingAssets", "Master Bank.strings.bank");
				Bank stringsBank;
				// Loading the strings bank lets path lookups such as getEvent and getBus("bus:/")
				// resolve; these load results are not checked.
				_isolatedSystem.loadBankFile(masterStringsPath, LOAD_BANK_FLAGS.NORMAL, out stringsBank);
				Bank masterBank;
				_isolatedSystem.loadBankFile(masterPath, LOAD_BANK_FLAGS.NORMAL, out masterBank);

				// A config not yet created counts as V2.
				_currentUseV3 = Config.UseV3Bank?.Value ?? false;
				string bankName = _currentUseV3 ? "alarm_custom_V3.bank" : "alarm_custom_V2.bank";
				alarm.CustomBankPath = Path.Combine(alarm.GameDir, "Mods", "alarm", bankName);

				// If the load fails, sample data is skipped and PlayCustomAlarm's getEvent fails
				// and logs.
				RESULT loadRes = _isolatedSystem.loadBankFile(alarm.CustomBankPath, LOAD_BANK_FLAGS.NORMAL, out _customBank);
				if (loadRes == RESULT.OK) _customBank.loadSampleData();

				_isolatedSystem.getBus("bus:/", out _masterBus);
				_masterBus.setVolume(1.0f);

				_systemInitialized = true;
				RLog.Msg("[Alarm] Isolated FMOD System initialized successfully!");
			}
			catch (System.Exception ex)
			{
				RLog.Error("[Alarm] Failed to initialize isolated FMOD System: " + ex.Message);
			}
		}

		public static void MonitorPlayback()
		{
			if (!_systemInitialized) return;

			try
			{
				// Config is read every frame, so toggling the bank takes effect within one update.
				bool useV3 = Config.UseV3Bank?.Value ?? false;
				if (Config.UseV3Bank != null && _currentUseV3 != useV3)
				{
					SwapBank(useV3);
				}

				// Ticks only the isolated system; the game's system is updated separately.
				_isolatedSystem.update();

				ATTRIBUTES_3D playerAttrs = new ATTRIBUTES_3D();
				FMOD_StudioSystem gameFmodStudio;
				FMOD_StudioSystem.TryGetInstance(out gameFmodStudio, false);

				if (gameFmodStudio != null && gameFmodStudio.System.isValid())
				{
					// Listener 0 of the game's system is copied so alarms are spatialized from the
					// player's viewpoint.
					gameFmodStudio.System.getListenerAttributes(0, ref playerAttrs);
				}

				if (_masterBus.isValid())
				{
					// Timescale at or below 0.01 counts as paused, e.g. 0 pauses all alarms
					// through the master bus; setPaused is only called on a change.
					bool shouldBePaused = Time.timeScale <= 0.01f;
					bool isPaused = false;
					_masterBus.getPaused(ref isPaused);
					if (shouldBePaused != isPaused)
					{
						_masterBus.setPaused(shouldBePaused);
					}
				}

				// An all-zero position is taken to mean no listener was read, so the main camera
				// or any camera is used; a listener truly at the origin also takes this path.
				if (playerAttrs.position.x == 0 && playerAttrs.position.y == 0 && playerAttrs.position.z == 0)
				{
					Camera mainCam = Camera.main;
					if (mainCam == null) mainCam = UnityEngine.Object.FindObjectOfType<Camera>();
					if (mainCam != null)
					{
						playerAttrs = Get3DAttributes(mainCam.transform);
					}
				}

				_isolatedSystem.setListenerAttributes(0, playerAttrs);

				// Removals are collected because the dictionary cannot change during its foreach.
				List<int> toRemove = new List<int>();

				foreach (var kvp in _activeAlarms)
				{
					int trapId = kvp.Key;
					ActiveAlarmData data = kvp.Value;

					// Unity's null check is true for a destroyed trap, so its alarm is dropped.
					if (data.TrapTransform == null || !data.Instance.isValid())
					{
						// Released below, so it is stopped here like a reset trap's alarm.
						data.Instance.stop(STOP_MODE.ALLOWFADEOUT);
						toRemove.Add(trapId);
						continue;
					}

					// Calculate distance dynamically
					float distance = Vector3.Distance(data.TrapTransform.position, new Vector3(playerAttrs.position.x, playerAttrs.position.y, playerAttrs.position.z));
					// Distance in world units; a trap at (10,0,0) with the listener at the origin
					// sets 10.
					data.Instance.setParameterByName("Alarm_Distance", distance);

					// Update 3D attributes dynamically so sound follows the actual trap transform
					data.Instance.set3DAttributes(Get3DAttributes(data.TrapTransform));

					PLAYBACK_STATE state;
					data.Instance.getPlaybackState(out state);
					// STOPPED means the event ended; with LoopAlarm on, the same instance is
					// restarted, otherwise it is released below and the trap may trigger again.
					if (state == PLAYBACK_STATE.STOPPED)
					{
						if (Config.LoopAlarm?.Value ?? false)
						{
							data.Instance.start();
						}
						else
						{
							toRemove.Add(trapId);
						}
					}
				}

				foreach (var trapId in toRemove)
				{
					if (_activeAlarms.TryGetValue(trapId, out ActiveAlarmData data))
					{
						data.Instance.release();
						_activeAlarms.Remove(trapId);
					}
				}
			}
			catch (System.Exception ex)
			{
				// An exception ends this frame's pass, so remaining entries and pending removals
				// wait for the next frame.
				RLog.Error("[Alarm] Monitor error: " + ex.Message);
			}
		}

		/// <summary>
		/// Instances are stopped immediately and released before the bank is unloaded, and the
		/// dictionary is emptied so no handle outlives its bank.
		/// </summary>
		private static void SwapBank(bool useV3)
		{
			if (!_systemInitialized) return;
			RLog.Msg($"[Alarm] Swapping alarm bank, useV3: {useV3}...");

			// Stop and release active alarms
			foreach (var kvp in _activeAlarms)
			{
				if (kvp.Value.Instance.isValid())
				{
					kvp.Value.Instance.stop(STOP_MODE.IMMEDIATE);
					kvp.Value.Instance.release();
				}
			}
			_activeAlarms.Clear();

			// Unload current bank
			if (_customBank.isValid())
			{
				_customBank.unloadSampleData();
				_customBank.unload();
			}

			// Load new bank
			string bankName = useV3 ? "alarm_custom_V3.bank" : "alarm_custom_V2.bank";
			alarm.CustomBankPath = Path.Combine(alarm.GameDir, "Mods", "alarm", bankName);
			// Updated before loading, so a failed load is not retried each frame; new alarms then
			// fail at getEvent until the setting changes again.
			_currentUseV3 = useV3;

			RESULT res = _isolatedSystem.loadBankFile(alarm.CustomBankPath, LOAD_BANK_FLAGS.NORMAL, out _customBank);
			if (res == RESULT.OK)
			{
				_customBank.loadSampleData();
				RLog.Msg("[Alarm] Successfully swapped to " + bankName + "!");
			}
			else
			{
				RLog.Error($"[Alarm] Failed to load new bank {bankName}: {res}");
			}
		}

		/// <summary>
		/// Allows one alarm per trap; a duplicate trigger logs and leaves the existing entry, so
		/// the prefix still skips the game's audio.
		/// </summary>
		public static void PlayCustomAlarm(Component trap)
		{
			InitializeIsolatedSystem();
			if (!_systemInitialized) return;

			int trapId = trap.gameObject.GetInstanceID();
			if (_activeAlarms.ContainsKey(trapId))
			{
				RLog.Warning("[Alarm] Custom alarm already playing for this trap.");
				return;
			}

			try
			{
				EventDescription eventDesc;
				RESULT res = _isolatedSystem.getEvent(TARGET_EVENT, out eventDesc);
				if (res != RESULT.OK)
				{
					RLog.Error($"[Alarm] Failed to get event {TARGET_EVENT}. Result: {res}");
					return;
				}

				EventInstance instance = default(EventInstance);
				res = eventDesc.createInstance(ref instance);
				if (res != RESULT.OK)
				{
					RLog.Error($"[Alarm] Failed to create instance for {TARGET_EVENT}. Result: {res}");
					return;
				}

				// Volume is applied once at start; later config changes do not reach running
				// alarms.
				float vol = Config.CustomVolume?.Value ?? 1.0f;
				instance.setVolume(vol);

				res = instance.start();
				if (res != RESULT.OK)
				{
					RLog.Error($"[Alarm] Failed to start instance. Result: {res}");
					// A failed start releases the instance so no handle is left without an owner.
					instance.release();
					return;
				}

				var newAlarm = new ActiveAlarmData
				{
					TrapTransform = trap.transform,
					Instance = instance
				};

				// Added only after a successful start, which the prefix relies on to decide
				// whether to skip the original.
				_activeAlarms[trapId] = newAlarm;
				RLog.Msg($"[Alarm] Custom isolated alarm playback started at volume {vol:F2} for trap {trapId}!");
			}
			catch (System.Exception ex)
			{
				RLog.Error($"[Alarm] PlayCustomAlarm error: {ex}");
			}
		}

		/// <summary>
		/// Velocity stays at its default of zero, so no movement-based effects are computed.
		/// </summary>
		private static ATTRIBUTES_3D Get3DAttributes(Transform transform)
		{
			return new ATTRIBUTES_3D
			{
				forward = ToFMODVector(transform.forward),
				up = ToFMODVector(transform.up),
				position = ToFMODVector(transform.position)
			};
		}

		private static VECTOR ToFMODVector(Vector3 vec)
		{
			return new VECTOR
			{
				x = vec.x,
				y = vec.y,
				z = vec.z
			};
		}

		[HarmonyPatch(typeof(RadioTrap), "TriggerTrapAudio")]
		public static class Patch_RadioTrap_TriggerTrapAudio
		{
			/// <summary>
			/// Returning false skips the game's own alarm audio. If the mod is off or not ready, the
			/// custom alarm did not start, or this method throws, the original runs.
			/// </summary>
			public static bool Prefix(Component __instance)
			{
				try
				{
					if (!alarm.ModReady || !(Config.Enabled?.Value ?? true))
					{
						return true;
					}

					RLog.Msg("[Alarm] Intercepted TriggerTrapAudio! Starting isolated FMOD playback...");
					PlayCustomAlarm(__instance);

					// Skips the original (false) only when an entry exists for this trap.
					return !_activeAlarms.ContainsKey(__instance.gameObject.GetInstanceID());
				}
				catch (System.Exception ex)
				{
					RLog.Warning($"[Alarm] TriggerTrapAudio patch error: {ex.Message}");
				}

				return true;
			}
		}

		[HarmonyPatch(typeof(RadioTrap), "OnReset")]
		public static class Patch_RadioTrap_OnReset
		{
			/// <summary>
			/// Runs after the game's reset; removing the entry lets the trap start a fresh alarm on
			/// its next trigger.
			/// </summary>
			public static void Postfix(Component __instance)
			{
				try
				{
					int trapId = __instance.gameObject.GetInstanceID();
					if (_activeAlarms.TryGetValue(trapId, out var data))
					{
						if (data.Instance.isValid())
						{
							data.Instance.stop(STOP_MODE.ALLOWFADEOUT);
							data.Instance.release();
						}
						_activeAlarms.Remove(trapId);
						RLog.Msg($"[Alarm] Trap {trapId} reset, specific custom audio stopped.");
					}
				}
				catch (System.Exception ex)
				{
					RLog.Warning("[Alarm] OnReset patch error: " + ex.Message);
				}
			}
		}
	}

	public class alarmUi
	{
		public static void Create()
		{
		}
	}

	/// <summary>
	/// Init must run before any entry is read; readers use null-conditional access with defaults to
	/// cover the time before that.
	/// </summary>
	public static class Config
	{
		public static ConfigCategory Category { get; private set; }
		public static ConfigEntry<bool> Enabled { get; private set; }
		public static ConfigEntry<float> CustomVolume { get; private set; }
		public static ConfigEntry<bool> UseV3Bank { get; private set; }
		public static ConfigEntry<bool> LoopAlarm { get; private set; }

		public static void Init()
		{
			Category = ConfigSystem.CreateFileCategory("alarm", "alarm", "alarm.cfg");
			Enabled = Category.CreateEntry("enabled", true, "Enabled", "Enable or disable the alarm sound replacement.");
			CustomVolume = Category.CreateEntry("custom_volume", 1.0f, "Custom Volume", "Volume of the custom alarm sound (0.0 to 1.0).");
			UseV3Bank = Category.CreateEntry("use_v3_bank", false, "Use V3 Bank (Star-Spangled Banner)", "Turn ON for The Star-Spangled Banner. Turn OFF for U.S. Military Base Alarm.");
			// Read each frame in MonitorPlayback, so toggling affects running alarms when they
			// next reach STOPPED.
			LoopAlarm = Category.CreateEntry("loop_alarm", false, "Loop Alarm", "If enabled, the alarm will continuously loop until you manually reset it.");
		}

		public static void InitUi(ModBase mod)
		{
			// Builds the mod's settings page from Config's static entries.
			SettingsRegistry.CreateSettings(mod, null, typeof(Config), false, null);
		}
	}
}
