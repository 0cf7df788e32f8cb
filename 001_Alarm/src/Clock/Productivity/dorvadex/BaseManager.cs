using System;
using System.Collections;

namespace Clock.Productivity.dorvadex
{
	/// <summary>
	/// BaseManager: a list of resources (skins) and the event that tells their users to reload.
	/// </summary>
	public abstract class BaseManager
	{
		protected IList list = new ArrayList();

		public event global::Reminder.WindowHelper.Handler ChangedEvent;

		protected BaseManager()
		{
			RenewResource();
		}

		protected void OnIconChanged()
		{
			ReloadSkin();
			if( ChangedEvent != null )
				ChangedEvent( this, EventArgs.Empty );
		}

		public abstract void RenewResource();

		public abstract void ReloadSkin();
	}
}
