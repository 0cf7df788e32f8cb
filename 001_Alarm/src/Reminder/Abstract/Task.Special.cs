/*
 * Two Task subclasses that change how a task reacts to state changes. HolidayTask takes its date
 * from a OnceTask and records the day it was last shown, so Isvalid reports it only while that
 * recorded day is earlier than the task's date. Closing a HolidayTask sets it to Passive instead
 * of ending it. ReminderTask closes to Delete unless its date source is a WhenIdleTask, and it
 * calls LastShow(null) after every state change. All other states are passed through to the base
 * Task.
 */
using System;
using System.Xml.Serialization;

namespace Reminder.Abstract
{
    //-------------------
    #region class HolidayTask
    //-------------------

    [XmlType(TypeName = "holidaytask")]
    public class HolidayTask : Task
    {
        //---------------------------
        #region HolidayTask Interface
        //---------------------------

        public HolidayTask()
            : this("")
        {
        }

        /// <summary>
        /// Each shorter constructor supplies one default and chains down to the four-argument one:
        /// an empty message, a new OnceTask, a new Iteration, then the Active state.
        /// </summary>
        public HolidayTask(String message)
            : this(message, new OnceTask())
        {
        }

        public HolidayTask(String message, OnceTask datetime)
            : this(message, datetime, new Iteration())
        {
        }

        public HolidayTask(String message, OnceTask datetime, IIteration iteration)
            : this(message, datetime, iteration, eTaskState.Active)
        {
        }

        #endregion "HolidayTask Interface"
        //-----------------

        private DateTime _LastShow = DateTime.MinValue;

        //-----------------------
        #region HolidayTask Logic
        //-----------------------

        public HolidayTask(String message, OnceTask datetime, IIteration iteration, eTaskState state)
            : base(message, datetime, iteration, state)
        {
        }

        /// <summary>
        /// Serialized as "lastshow" so the guard in Isvalid survives saving and reloading; it
        /// starts at DateTime.MinValue, so a new task passes that check.
        /// </summary>
        [XmlElement(ElementName = "lastshow")]
        public DateTime LastShow { get { return _LastShow; } set { _LastShow = value; } }

        public override bool Isvalid(DateTime now)
        {
            // A rejection from the base Task always wins; the date guard only narrows it further.
            if (base.Isvalid(now) == false)
                return false;

            // Strict less-than: after a show on a given day, _LastShow equals that day's midnight,
            // so this stays false until _DT.Date falls on a later day.
            return (_LastShow < _DT.Date.Date);
        }
        protected override void _Changestate(eTaskState to)
        {
            // Recording the day here is what makes Isvalid return false for the rest of that day.
            if (to == eTaskState.Show)
                _LastShow = _DT.Date.Date;

            // Close becomes Passive, so the task is kept rather than removed.
            if (to == eTaskState.Close)
                base._Changestate(eTaskState.Passive); // never delete a HolidayTask
            else
                base._Changestate(to);
        }

        public override string ToString()
        {
            return "HolidayTask - Message:" + _Message + " Date:" + _DT + " State:" + _State;
        }

        #endregion "HolidayTask Logic"
        //-----------------
    } // end of class HolidayTask

    #endregion "class HolidayTask"
    //--------------------------


    //-----------------------
    #region class ReminderTask
    //-----------------------

    [XmlType(TypeName = "remindertask")]
    public class ReminderTask : Task
    {
        //-------------------------------
        #region ReminderTask Interface
        //-------------------------------

        public ReminderTask()
            : this("")
        {
        }

        /// <summary>
        /// Same default chain as HolidayTask, except the date source is a plain BaseTask.
        /// </summary>
        public ReminderTask(String message)
            : this(message, new BaseTask())
        {
        }

        public ReminderTask(String message, BaseTask datetime)
            : this(message, datetime, new Iteration())
        {
        }

        public ReminderTask(String message, BaseTask datetime, IIteration iteration)
            : this(message, datetime, iteration, eTaskState.Active)
        {
        }
        #endregion "ReminderTask Interface"
        //---------------------------------

        //-------------------------
        #region ReminderTask Logic
        //-------------------------

        public ReminderTask(String message, BaseTask datetime, IIteration iteration, eTaskState state)
            : base(message, datetime, iteration, state)
        {
        }

        protected override void _Changestate(eTaskState to)
        {
            if (to == eTaskState.Close)
            {
                // An idle-triggered reminder goes back to Passive so it can fire again; any other
                // date source is deleted on close.
                if (_DT is WhenIdleTask) // if WhenIdleTask is closed --> should start again
                    base._Changestate(eTaskState.Passive);
                else
                    base._Changestate(eTaskState.Delete);
            }
            else
                base._Changestate(to);

            // Runs after every transition, Close included.
            this.LastShow(null);
        }

        public override string ToString()
        {
            return "ReminderTask - Message:" + _Message + " Date:" + _DT + " State:" + _State;
        }

        #endregion "ReminderTask Logic"
        //---------------------------------
    } // end of class ReminderTask

    #endregion "class ReminderTask"
    //---------------------------
}
