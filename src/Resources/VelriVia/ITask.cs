using System;

namespace VelriVia
{
    // Declare a task status delegate event
    public delegate void TaskStatusDelegate(TaskStatusEventArgs args);

    // Define the state of the task at the time of execution
    public enum TaskState : int
    {
        [Resources.Note("Initial")]
        INITIAL,
        [Resources.Note("Started")]
        STARTED,
        [Resources.Note("Executing")]
        EXECUTING,
        [Resources.Note("Paused")]
        PAUSED,
        [Resources.Note("Cancelled")]
        CANCELLED,
        [Resources.Note("Complete")]
        COMPLETE,
        [Resources.Note("Failed")]
        FAILED,
        [Resources.Note("Failed with retryable error")]
        FAILED_RETRY
    };
    public enum TaskAction : int
    {
        [Resources.Note("Continue task")]
        CONTINUE,
        [Resources.Note("Cancel task")]
        CANCEL,
        [Resources.Note("Pause task")]
        PAUSE
    }

    /// <summary>
    /// Interface class for a standard Task, which is extremely useful
    /// for a controlled, asynchronous, cancellable execution of a long-running
    /// operation.
    /// See IElvavelMessage.cs in the Client subdirectory for information regarding
    /// parent interfaces that are essential to implementing eDelivery messages.
    /// See ITaskManager.cs for information for the execution manager class
    /// that is key to controlling the processing and execution of tasks
    /// to prevent multi-threading.
    /// </summary>
    public interface ITask
    {
        #region Interface to the task manager

        /// <summary>
        /// The event that is fired after each state notification during the Task's execution. 
        /// This optional event can be used by the presentation tier (GUI, console, service) to
        /// update the UI or for any other purpose.
        /// </summary>
        event TaskStatusDelegate StatusChanged;

        /// <summary>
        /// The current state of the task execution.
        /// </summary>
        TaskState State { get; }

        /// <summary>
        /// Whether the current task can be paused after execution.
        /// </summary>
        bool CanPause { get; }

        /// <summary>
        /// Whether the current task can be cancelled (abruptly terminated) after execution.
        /// </summary>
        bool CanCancel { get; }

        /// <summary>
        /// Whether the current task has additional options that need to be configured.
        /// </summary>
        bool HasOptions { get; }

        /// <summary>
        /// Whether this task must complete and not be cancelled by any cancellation or abort event due to a
        /// GUI application layer or other client task execution layer.  For example, setting this to
        /// true with a login task would prevent the GUI client from being closed without the login task
        /// or any other task executions that depend on that task main being completed ever finishing.
        /// Unless you know what you're doing, however, leave this to false.  By default, all tasks
        /// are cancellable.
        /// </summary>
        bool MustComplete { get; set; }

        /// <summary>
        /// User data to support the task manager.
        /// </summary>
        object UserData { get; set; }

        /// <summary>
        /// Most recent exception that occurred during task execution.
        /// </summary>
        Exception TaskException { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the available options for the task.  Not all tasks may have options.
        /// </summary>
        /// <returns>A reference to the task's options instance.</returns>
        object CreateOptions();

        /// <summary>
        /// Executes the desired functionality of the task.
        /// </summary>
        /// <returns>The ending processing state of the task.</returns> 
        TaskState Execute();

        #endregion
    }
}
