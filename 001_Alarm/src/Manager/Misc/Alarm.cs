using System;
using System.IO;
using System.Xml.Serialization;

namespace Manager.Misc
{
	/// <summary> Alarm، زنگ: the sound of a task, started when the task is due and stopped
	/// when its window closes
	/// </summary>
	[XmlTypeAttribute(TypeName="alarm")]
	public abstract class Alarm : ICloneable
	{
		/// <summary> Start، شروع </summary>
		public abstract void Start();
		/// <summary> Stop، توقف </summary>
		public abstract void Stop();
		/// <summary> Clone، نسخه </summary>
		public abstract object Clone();
	}

	/// <summary> Simple، ساده: a silent alarm, only the window shows
	/// </summary>
	[XmlTypeAttribute(TypeName="simple")]
	public class Simple : Alarm
	{
		public override void Start()
		{
		}

		public override void Stop()
		{
		}

		public override object Clone()
		{
			return new Simple();
		}
	}

	/// <summary> File، فایل: the reminder's files
	/// </summary>
	public class File
	{
		/// <summary> Predefine، فایل وظایف: the task file, beside the settings file </summary>
		public static string Predefine
		{
			get { return Path.Combine( Path.GetDirectoryName( Program.SettingsPath ), "tasks.xml" ); }
		}
	}
}
