using System;
using System.Collections.Generic;

namespace VelriVia
{
    /// <summary>
    /// Class to keep track of the current execution state of processing one task.  
    /// Helps support Task execution  asynchronously and coordinate UI behavior during execution of a
    /// long-term processing task.
    /// </summary>
    public interface ITaskManager : IDisposable
    {         
        /// <summary>
        /// The event that is fired after each state notification during the current Task's execution. 
        /// This optional event can be used by the presentation tier (GUI, console, service) to
        /// update the UI or for any other purpose.
        /// </summary>
        event TaskStatusDelegate StatusChanged;

        /// <summary>
        /// The list of Tasks to be processed.
        /// </summary>
        List<ITask> TaskList { get; set; }
        
        /// <summary>
        /// Gets the number of tasks in the list of tasks to be processed.
        /// </summary>
        int TaskCount { get; }
        
        /// <summary>
        /// Indicates whether a task is currently being executed.  The asynchronous nature
        /// of the ITaskManager class comes into play with this property, since other methods
        /// can be called before the execution completes, yet they return immediately.
        /// </summary>
        bool Executing { get; }
        
        /// <summary>
        /// Indicates whether a task is currently being cancelled.
        /// </summary>
        bool Cancelled { get; }
        
        /// <summary>
        /// Indicates whether a task is currently being paused.  Paused state causes 
        /// the current task to remain the current task when Resume() is called.
        /// </summary>
        bool Paused { get; }

        /// <summary>
        /// Adds a task to the task manager's queue for execution.
        /// </summary>
        /// <param name="task">Instance of ITask to execute at execution time.</param>
        /// <returns>The 0-based order number for execution assigned to the task.  -1 if the task
        /// is not able to be added while tasks are executing.</returns>
        int AddTask(ITask task);

        /// <summary>
        /// Executes the tasks in the task manager starting at the first task in the list.
        /// </summary>
        /// <returns>The 0-based order number of the task that is being executed.  
        /// -1 if task manager is busy.</returns>
        int Execute();

        /// <summary>
        /// Resumes execution at the task that is still the current task after a prior Execute or Resume
        /// has placed the task manager in the paused state.
        /// </summary>
        /// <returns>The 0-based order number of the task that is being executed.  
        /// -1 if there are no tasks to resume or task manager is not in paused state.</returns>
        int Resume();
 
        /// <summary>
        /// Cancels execution of the tasks in the task manager by resetting the task
        /// manager back to the first task.
        /// </summary>
        /// <param name="immediate">True if cancellation of the current running task should be immediate,
        /// False to wait for current task to reach a convenient stopping point.</param>
        void Cancel(bool immediate);

        /// <summary>
        /// Pauses execution of the tasks in the task manager by leaving the current
        /// execution task in place.  This method is typically called from an overriden
        /// Task method.
        /// </summary>
        void Pause();

        /// <summary>
        /// Indicates the current task that is or should be executed.
        /// </summary>
        ITask CurrentTask { get;}

        /// <summary>
        /// The 0-based index indicating which task is executing or should be executed.
        /// </summary>
        int CurrentTaskIndex { get; }

        /// <summary>
        /// Returns the task's custom options class instance, if one is defined.
        /// </summary>
        /// <param name="task">Task of interest.</param>
        /// <returns>The object containing the attributes of the task's custom options class.</returns>
        object GetOptions(ITask task);
    }
}
