using System;

namespace VelriVia
{
    /// <summary>
    /// Class to hold event arguments that are passed through to the StateChanged event
    /// in a task instance.  This allows the client GUI (or whatever uses this
    /// class) to handle individual states accordingly (for example, updating the
    /// progress bar after each task sub-execution - when TaskState is EXECUTING).
    /// </summary>
    public class TaskStatusEventArgs : EventArgs
    {
        private object taskObject;
        private object eventObject;
        private object userData;
        
        /// <summary>
        /// Gets and sets the Task object instance that is invoking the event.
        /// </summary>
        public object Task
        {
            get { return this.taskObject; }
            set { this.taskObject = value; }
        }

        /// <summary>
        /// Gets and sets the EVENT object instance that is raising the event.
        /// </summary>
        public object TaskEvent
        {
            get { return this.eventObject; }
            set { this.eventObject = value; }
        }
        
        /// <summary>
        /// Gets and sets the user data being sent between task manager
        /// and user interface.
        /// </summary>
        public object UserData
        {
            get { return this.userData; }
            set { this.userData = value; }
        }

        /// <summary>
        /// The TaskStatusEventArgs constructor.
        /// </summary>
        /// <param name="task">The Task leading to the change in state</param>
        /// <param name="ev">The new state</param>
        public TaskStatusEventArgs(object task, object ev)
        {
            this.taskObject = task;
            this.eventObject = ev;
            this.userData = null;
        }
    }
}
