/*
 * Singleton that loads clock skins from embedded resource sets named Skin1, Skin2 and onward, and
 * applies one to a ClockFace. Each resource key is taken as a property name of ClockFace, and its
 * value is assigned to that property by reflection. The current skin index is read from folder
 * settings at creation and written back whenever a valid index is set.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Clock.Productivity.dorvadex;
using Skin = global::Reminder.ClockFace;

namespace Clock.Productivity.dorvadex.language
{
	/// <summary>
	/// Summary description for manager.
	/// </summary>
	public class manager : BaseManager
	{
		#region fild
		private static manager man;

		private int skin_number =   0;
		#endregion

		#region public property access property
		private manager()
		{
			skin_number = global::Manager.Client.FolderSettings.CurrentClockSkin;
		}

		public static manager Manager
		{
			get
			{
				if(man == null)
				{
					man = new manager();
				}
				
				return man;
			}
		}

		public int CurrentSkin
		{
			get{ return skin_number;}
			set{ 
				// An index at or beyond the number of loaded skins is ignored, and the
				// icon-changed notification is not raised.
				if(value < list.Count )
				{
					skin_number = value;
					global::Manager.Client.FolderSettings.CurrentClockSkin = skin_number;
					OnIconChanged();
				}
			}
		}

		public int SkinCount
		{
			get{ return list.Count;}
		}
		#endregion

		#region public indexator
		public bool Set( Skin sk )
		{
			return Set( sk, skin_number );
		}

		public bool Set( Skin sk, int number )
		{
			if( number < list.Count )
			{
				Type type = typeof( Skin );
				ResourceSet set = (ResourceSet)list[number];
				IDictionaryEnumerator enumerat = set.GetEnumerator();

				while( enumerat.MoveNext() )
				{
					// Every key in the resource set must name a public property of ClockFace whose
					// type fits the stored value.
					PropertyInfo info = type.GetProperty( enumerat.Key.ToString() );

					info.SetValue( sk, enumerat.Value, null );
				}

				return true;
			}
			return false;
		}
		#endregion		

		#region override method
		public override void RenewResource()
		{
			// Skin numbering starts at 1. For example, with Skin1 and Skin2 present, Skin3 fails
			// and two sets are added.
			int count = 1;

			while(true)
			{
				ResourceSet set = null;
				try
				{
					ResourceManager manager = new ResourceManager( this.GetType().Namespace+".Resources.Skin"+(count++), Assembly.GetExecutingAssembly() );
					set = manager.GetResourceSet( CultureInfo.InvariantCulture, true, true );
				}
				catch
				{
					// The first skin that cannot be loaded ends the scan, so a gap in the
					// numbering hides every later skin.
					break;
				}

				list.Add( set );
			}
		}

		public override void ReloadSkin()
		{
		}
		#endregion
	}
}
