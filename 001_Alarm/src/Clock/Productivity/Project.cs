/*
 * XML helpers for reading and writing objects, plus TaskLists, a root "hiddenfiles" element
 * holding one state and a list of file names. The read methods return null when the file is
 * missing, the arguments are null, or deserialization fails, and they log any exception to the
 * console. The write methods log failures and silently skip null arguments. The path and stream
 * overloads wrap the target in an XmlTextReader or XmlTextWriter and pass it to the XmlReader or
 * XmlWriter overload, which closes it.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Taskz = Manager.Classes.HideFileState;

namespace Clock.Productivity
{
	/// <summary>
	/// Summary description for Project.
	/// </summary>
	[XmlRoot("hiddenfiles", IsNullable=false)] 
	public class TaskLists
	{
		Taskz stz;
		/// <summary>
		/// Each entry is written as its own "filename" element holding a string.
		/// </summary>
		ArrayList fl;
		[XmlElement("state", typeof(Taskz))]
		public Taskz State
		{
			get{ return stz;}
			set{ stz = value;}
		}
		[XmlElement("filename", typeof(string))]
		public ArrayList Filenames
		{
			get{ return fl;}
			set{ fl = value;}
		}
		public TaskLists() 
		{
		}
	}

	public class XmlObjectIO
	{
		public static object ReadObject(string filename, Type type)

		{
			if(!File.Exists(filename))
				return null;

			XmlTextReader xmlReader; 
			object read = null;

			try
			{
				xmlReader = new XmlTextReader(filename);
				// With no resolver, external DTDs and entities referenced by the file are not
				// fetched.
				xmlReader.XmlResolver = null;
				read = ReadObject(xmlReader, type);
			}
			catch( Exception e )
			{
				Console.Out.WriteLine(e);
				return null;
			}

			return read;	
		}

		public static object ReadObject(Stream stream, Type type)
		{	
			XmlTextReader xmlReader = new XmlTextReader( stream );
			xmlReader.XmlResolver = null;
			// The reader is closed after deserializing, and closing an XmlTextReader built on a
			// stream also closes that stream, so the caller's stream cannot be reused.
			return ReadObject(xmlReader, type );
		}

		public static object ReadObject(XmlReader xmlReader, Type type )
		{
			object read = null;

			if(xmlReader == null || type == null)
				return null;

			try
			{
				XmlSerializer serializer = 
					new XmlSerializer(type);

				read = serializer.Deserialize(xmlReader);
			}
			catch( Exception e )
			{
				Console.Out.WriteLine(e);
			}
			finally
			{
				if( xmlReader != null ) xmlReader.Close();
			}

			return read;
		}

		public static void WriteObject(string filename, Type type, object o)
		{
			try
			{
				XmlTextWriter textWriter = new XmlTextWriter( new StreamWriter( filename ) );
				textWriter.Formatting = Formatting.Indented;

				WriteObject( textWriter, type, o );
			}
			catch( Exception e )
			{
				Console.Out.WriteLine(e);
				return;
			}

		}

		public static void WriteObject(Stream stream, Type type, object o)
		{
			// Encoding.Default is the system's current ANSI code page on the .NET Framework, not
			// UTF-8.
			XmlTextWriter textWriter = new XmlTextWriter( stream, System.Text.Encoding.Default );
			textWriter.Formatting = Formatting.Indented;

			WriteObject( textWriter, type, o );
		}

		public static void WriteObject(XmlWriter xmlWriter, Type type, object o)
		{
			try
			{	
				// Nothing is written when any argument is null; the finally still closes the writer.
				if(xmlWriter == null || type == null || o == null)
					return;

				XmlSerializer serializer = 
					new XmlSerializer(type);

				serializer.Serialize(xmlWriter, o);
				
			}
			catch( Exception e )
			{
				Console.Out.Write(e);
				return;
			}
			finally
			{
				// Closing the writer flushes it and closes the underlying stream or file,
				// including when nothing was written.
				if( xmlWriter != null ) xmlWriter.Close();
			}
		}

	}
}
