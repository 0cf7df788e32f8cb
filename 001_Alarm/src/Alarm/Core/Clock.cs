/*
 * Holds one 12-hour time reading as an hour, a minute and an AM/PM marker. The constructor fills
 * it from the system clock through Update, and Update can be called again later to refresh it.
 * Setters take ints or numeric strings and store them unchecked. Equals matches two readings on
 * all three fields, so times are compared to the minute.
 */
using System;

namespace Alarm.Core
{
	public class Clock
	{
		#region Class Variables
		private int hour;
		private int minute;
		private string amOrPm;
		#endregion
		
		#region Constructors
		public Clock()
		{
			this.Update();
		}
		#endregion
		
		public int GetHour()
		{
			return this.hour;
		}
		
		public string GetHourAsStr()
		{
			return Convert.ToString(this.hour);
		}
		
		public int GetMinute()
		{
			return this.minute;
		}
		
		public string GetMinuteAsStr()
		{
			string str= Convert.ToString(this.minute);
			if (str.Length == 1)
			{
				// Pads single-digit minutes, so 7 becomes "07" and ToString gives "9:07 AM"; the
				// hour is never padded.
				return "0" + str;
			}
			return str;
		}
		
		public string GetAmPm()
		{
			return this.amOrPm;
		}
		
		public void SetHour(int hr)
		{
			this.hour = hr;
		}
		
		public void SetHour(string hr)
		{
			// Convert.ToInt32 throws FormatException on non-numeric text and returns 0 for null.
			this.hour = Convert.ToInt32(hr);
		}
		
		public void SetMinute(int min)
		{
			this.minute = min;
		}
		
		public void SetMinute(string min)
		{
			this.minute = Convert.ToInt32(min);
		}
		
		public void SetAmPm(string newAmPm)
		{
			this.amOrPm = newAmPm;
		}
		
		public bool Equals(Clock cl2)
		{
			// The marker is compared by string value, so "PM" must match exactly.
			return this.GetMinute() == cl2.GetMinute() && this.GetHour() == cl2.GetHour() && this.GetAmPm() == cl2.GetAmPm();
		}
		
		//Sets the current time.
		public void Update()
		{
			// One reading for hour and minute, so an update at the turn of an hour can't mix them.
			DateTime now = DateTime.Now;
			// Hours 13 to 23 lose 12 (15 gives 3 PM), 12 stays 12 PM, 0 becomes 12 AM, and 1 to 11
			// are unchanged AM.
			if(now.Hour >= 12)
			{
				if(now.Hour != 12)
				{
					this.SetHour(now.Hour - 12);
				}
				else
				{
					this.SetHour(now.Hour);
				}
				this.SetAmPm("PM");
			}
			else
			{
				if(now.Hour == 0)
				{
					this.SetHour(12);
				}
				else
				{
					this.SetHour(now.Hour);
				}
				this.SetAmPm("AM");
			}
			this.SetMinute(now.Minute);
		}
		
		public override string ToString()
		{
			return GetHourAsStr() +
				":" +
				GetMinuteAsStr() + 
				" " +
				GetAmPm();
		}
	}
}
