using System; // DateTime
using System.Collections; // IList, ArrayList
using System.Xml.Serialization; // XmlRoot

namespace Manager.Abstract
{

	namespace Task 
	{
		/// <summary> Tasks، وظایف
		/// </summary>
		[XmlRootAttribute( ElementName = "tasks", IsNullable=false) ]
		public class Tasks
		{				
			/// <summary> ReminderTasks، وظایف یاد آوری
			/// </summary>
			private ArrayList reminderTasks;
			/// <summary> HolidayTasks، وظایف تعطیلات
			/// </summary>
			private ArrayList holidayTasks;
			/// <summary> MyDateTasks، وظایف تاریخ من
			/// </summary>
			private ArrayList myDateTasks;

			/// <summary> Reminders، یاد آوری ها
			/// </summary>
			[XmlElement( ElementName = "reminders", Type = typeof( Date.DaysOfWeek ) )]
			public ArrayList Reminders 
			{
				// These plain properties are the XML shape only. Each element name is tied to a
				// single item type, and the real list is kept in List.
				set 
				{
					reminderTasks = value;
				}
				get 
				{
					return reminderTasks;
				}
			}

			/// <summary> Holidays، تعطیلات
			/// </summary>
			[XmlElement( ElementName = "holidays", Type = typeof( Date.Holiday ) )]
			public ArrayList Holidays 
			{
				// Null after deserializing when the file has no holiday elements; List.Set skips
				// null.
				set 
				{
					holidayTasks = value;
				}
				get 
				{
					return holidayTasks;
				}
			}

			/// <summary> MyDates، تاریخ من
			/// </summary>
			[XmlElement( ElementName = "mydates", Type = typeof( MyDateTime ) )]
			public ArrayList MyDates 
			{
				set 
				{
					myDateTasks = value;
				}
				get 
				{
					return myDateTasks;
				}
			}
		}
	}
}
