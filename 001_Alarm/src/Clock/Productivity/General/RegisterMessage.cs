/*
 * Hidden window control, shared through the lazily created instance from Control(), that receives
 * MCI notify messages and raises PlaySuccessful with the message's LParam for each notification
 * whose WParam is not the failure code. All other messages go to the base handler.
 */
using System;


namespace Clock.Productivity.General
{
	#region Componet Registred Messages
	public class RegisterMessage : System.Windows.Forms.Control
	{
		private const int MM_MCINOTIFY = 0x3B9;
		private const int MCI_NOTIFY_FAILURE = 0x8;

		public RegisterMessage()
		{
			Hide();
		}

		public event System.Media.PlaySoundPlayerTask.MethodInvoker PlaySuccessful;
		protected static RegisterMessage rm;

		public static RegisterMessage Control()
		{
			if(rm == null)
			{
				rm = new RegisterMessage();
			}

			return rm;
		}
		
		#region override method
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{				
			if( m.Msg == MM_MCINOTIFY && (int)m.WParam != MCI_NOTIFY_FAILURE )
			{
				try
				{
					// Exceptions thrown while raising the event are written to the console, so the
					// message is still treated as handled.
					PlaySuccessful( this, (int)m.LParam );
				}
				catch(Exception e)
				{
					Console.Out.WriteLine(e.Message);
				}
			}
			else
				base.WndProc(ref m);
		
		}
		#endregion
	}
	#endregion
}
