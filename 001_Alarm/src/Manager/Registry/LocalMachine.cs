using Microsoft.Win32;

namespace Manager.Registry
{
	/// <summary> LocalMachine، رجیستری ماشین محلی
	/// </summary>
	public class LocalMachine
	{
		/// <summary> SetString، نوشتن رشته
		/// </summary>
		public static void SetString( string pKey, string pName, string pValue )
		{
			// CreateSubKey opens or creates the key for writing; the handle is not disposed.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( pKey );
			key.SetValue( pName, pValue );
		}

		/// <summary> GetString، خواندن رشته
		/// </summary>
		public static string GetString( string pKey, string pName, string pDefault )
		{
			// Uses CreateSubKey even when only reading, so it may create the key, and it needs
			// write access to HKLM.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( pKey );
			// The cast throws if the value exists but is not a string.
			string value = (string)key.GetValue( pName );
			if ( value != null )
			{
				return value;
			}
			return pDefault;
		}

		/// <summary> DeleteString، حذف رشته
		/// </summary>
		public static void DeleteString( string pKey, string pName )
		{
			// OpenSubKey returns null for a missing key, which holds no value to delete. The false
			// argument ignores a missing value.
			RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( pKey, true );
			if ( key != null )
			{
				key.DeleteValue( pName, false );
				key.Close();
			}
		}
	}
}
