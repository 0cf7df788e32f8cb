using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Alarm.SourceCode;
using Manager.Existing_Objects;

namespace Manager.Codec.XML
{
	/// <summary> Settings، تنظیمات: named values with a default for a missing name
	/// </summary>
	public abstract class Settings
	{
		/// <summary> GetValue، خواندن </summary>
		public abstract string GetValue( string pName, string pDefault );
		/// <summary> SetValue، نوشتن </summary>
		public abstract void SetValue( string pName, string pValue );
	}

	/// <summary> Options، گزینه ها: the settings file's shape </summary>
	[XmlRootAttribute( ElementName = "settings", IsNullable = false )]
	public class Options
	{
		[XmlElement( ElementName = "option", Type = typeof( OptionForSave ) )]
		public ArrayList Items = new ArrayList();
	}

	/// <summary> SettingsFile، فایل تنظیمات: the settings kept in an XML file, written on each change
	/// </summary>
	public class SettingsFile : Settings
	{
		private string path;
		private Options options;

		public SettingsFile( string pPath )
		{
			path = pPath;
			options = (Options)Clock.Productivity.XmlObjectIO.ReadObject( path, typeof( Options ) );
			if ( options == null )
			{
				options = new Options();
			}
		}

		public override string GetValue( string pName, string pDefault )
		{
			foreach ( OptionForSave option in options.Items )
			{
				if ( option.Key == pName )
				{
					return option.Value;
				}
			}
			return pDefault;
		}

		public override void SetValue( string pName, string pValue )
		{
			OptionForSave found = null;
			foreach ( OptionForSave option in options.Items )
			{
				if ( option.Key == pName )
				{
					found = option;
				}
			}
			if ( found == null )
			{
				found = new OptionForSave();
				found.Key = pName;
				options.Items.Add( found );
			}
			found.Value = pValue;
			Clock.Productivity.XmlObjectIO.WriteObject( path, typeof( Options ), options );
		}
	}

	/// <summary> PasswordSettings، تنظیمات رمز: values kept ciphered in password.xml beside the settings file
	/// </summary>
	public class PasswordSettings : Settings
	{
		private const string key = "Reminder";

		private string Path
		{
			get { return System.IO.Path.Combine( System.IO.Path.GetDirectoryName( Program.SettingsPath ), "password.xml" ); }
		}

		private Hashtable Read()
		{
			Hashtable values = new Hashtable();
			if ( File.Exists( Path ) )
			{
				InputBoxXml reader = new InputBoxXml( key, Path );
				while ( reader.Read() )
				{
					if ( reader.NodeType == XmlNodeType.Element && reader.Depth == 1 )
					{
						values[reader.Name] = reader.ReadString();
					}
				}
				reader.Close();
			}
			return values;
		}

		public override string GetValue( string pName, string pDefault )
		{
			string value = (string)Read()[pName];
			return value != null ? value : pDefault;
		}

		public override void SetValue( string pName, string pValue )
		{
			Hashtable values = Read();
			values[pName] = pValue;
			InputBoxXmlWriter writer = new InputBoxXmlWriter( key, Path );
			writer.WriteStartElement( "passwords" );
			foreach ( DictionaryEntry entry in values )
			{
				writer.WriteStartElement( (string)entry.Key );
				writer.WriteString( (string)entry.Value );
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Close();
		}
	}

	/// <summary> RegistrySettings، تنظیمات رجیستری: values under a key of HKEY_LOCAL_MACHINE
	/// </summary>
	public class RegistrySettings : Settings
	{
		private string root;

		public RegistrySettings( string pRoot )
		{
			root = pRoot;
		}

		public override string GetValue( string pName, string pDefault )
		{
			return GetString( root, pName, pDefault );
		}

		public override void SetValue( string pName, string pValue )
		{
			Registry.LocalMachine.SetString( root, pName, pValue );
		}

		/// <summary> GetString، خواندن رشته: from any key </summary>
		public string GetString( string pKey, string pName, string pDefault )
		{
			return Registry.LocalMachine.GetString( pKey, pName, pDefault );
		}
	}
}
