using System;
using System.Xml.Serialization;

namespace Manager.Class
{
	/// <summary> ChangedEventArgs، آرگومان تغییر: what changed
	/// </summary>
	public class ChangedEventArgs : EventArgs
	{
		private object item;

		public ChangedEventArgs( object pItem )
		{
			item = pItem;
		}

		public object Item
		{
			get { return item; }
		}
	}

	/// <summary> State، وضعیت: an object that tells its listeners when it changes; between
	/// BeginEdit and MakeValid the changes are held back
	/// </summary>
	public class State
	{
		private bool isEdit;

		/// <summary> ChangedEvent، رویداد تغییر </summary>
		public event EventHandler ChangedEvent;

		/// <summary> IsEdit، در حال ویرایش </summary>
		[XmlIgnore]
		public bool IsEdit
		{
			get { return isEdit; }
		}

		/// <summary> BeginEdit، آغاز ویرایش </summary>
		public void BeginEdit()
		{
			isEdit = true;
		}

		/// <summary> MakeValid، پایان ویرایش </summary>
		public virtual void MakeValid()
		{
			isEdit = false;
		}

		/// <summary> ItemChanged، تغییر داده شده </summary>
		protected void ItemChanged( object pItem )
		{
			if ( !isEdit && ChangedEvent != null )
			{
				ChangedEvent( this, new ChangedEventArgs( pItem ) );
			}
		}
	}
}
