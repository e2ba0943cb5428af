using System;
using System.Collections.Generic;
using VelriVia;

namespace Resources
{
    /// <summary>
    ///     The standard task manager
    /// </summary>
    internal sealed class TaskManager : ITaskManager, IDisposable
    {
        /// <summary>
        ///     Creates an instance of the standard task manager
        /// </summary>
        internal TaskManager()
        {
        }

        #region public area

        /// <summary>
        ///     Called when the state of a task changes
        /// </summary>
        public event TaskStatusDelegate StatusChanged;

        /// <summary>
        ///     Get or set the list of tasks
        /// </summary>
        public List<ITask> TaskList
        {
            get { return m_taskList; }

            set
            {
                lock (m_lock)
                {
                    if (m_isExecuting)
                        throw new Exception(
                            "Tasks may not be changed when the task manager is executing. You must call Cancel() or Pause() before you can change the tasks");
                    m_taskList = value ?? new List<ITask>();
                    m_currentTask = null;
                    m_currentTaskIndex = 0;
                    m_cancelAll = false;
                    m_pause = false;
                    foreach (var task in m_taskList)
                        OnStatusChanged(new TaskStatusEventArgs(TaskState.NotExecuted, task));
                }
            }
        }

        /// <summary>
        ///     The number of tasks in the TaskList before execution was started
        /// </summary>
        public int TaskCount
        {
            get
            {
                int count;
                lock (m_lock)
                {
                    count = m_taskList.Count;
                }
                return count;
            }
        }

        /// <summary>
        ///     If the task manager is currently executing tasks this returns true, false otherwise.
        /// </summary>
        public bool Executing
        {
            get
            {
                bool isexec;
                lock (m_lock)
                {
                    isexec = m_isExecuting;
                }
                return isexec;
            }
        }

        /// <summary>
        ///     Add a task to the execution list, it cannot be added during execution for any task regardless of if it's added
        ///     before, after or to the current executing task.
        /// </summary>
        /// <param name="task">The task to execute</param>
        public int AddTask(ITask task)
        {
            int count;
            lock (m_lock)
            {
                if (m_isExecuting)
                    throw new Exception(
                        "You cannot add tasks when the task manager is executing, to do this you have to call the Cancel() or Pause() method first");
                count = task == null ? -1 : m_taskList.Count;
                if (task != null)
                {
                    m_taskList.Add(task);
                    OnStatusChanged(new TaskStatusEventArgs(TaskState.NotExecuted, task));
                }
            }
            return count;
        }

        /// <summary>
        ///     Execute all the tasks
        /// </summary>
        /// <returns>The number of tasks that ended in error</returns>
        public int Execute()
        {
            return ExecuteInternal(false);
        }

        /// <summary>
        ///     Cancel the whole execution list. Has no effect unless you call Execute again later.
        /// </summary>
        /// <param name="immediate">
        ///     True to cancel execution immediately even if it leaves things in a invalid or even an unstable state, so
        ///     only use it if you need to quit immediately because the program has a bug or similar reason. False to cancel execution
        ///     after the next complete full step, when we are cleanly between tasks.
        /// </param>
        public void Cancel(bool immediate)
        {
            lock (m_lock)
            {
                if (m_isExecuting)
                {
                    if (immediate)
                    {
                        StatusChanged -= HandleTaskStatus;
                        StatusChanged += HandleTaskStatus;
                    }
                    m_cancelAll = true;
                }
            }
        }

        /// <summary>
        ///     Pause the manager after next full step,
        ///     note that this step includes waiting for a download to finish and similar
        /// </summary>
        public void Pause()
        {
            lock (m_lock)
            {
                if (m_isExecuting)
                {
                    StatusChanged -= HandleTaskStatus;
                    StatusChanged += HandleTaskStatus;
                    m_pause = true;
                }
            }
        }

        /// <summary>
        ///     Returns the current executing task. Is not the current task set but will always give you the current
        ///     executing task in a synchronized way as all these calls are. It is not suggested that you try to call this method
        ///     from another thread, doing this will only be more confusing, use a ITaskManager.StatusChanged event handler
        ///     instead.
        /// </summary>
        /// <returns>The currently executing task, or null if nothing is executing at the moment</returns>
        public ITask CurrentTask
        {
            get
            {
                ITask ct;
                lock (m_lock)
                {
                    ct = m_currentTask;
                }
                return ct;
            }
        }

        /// <summary>
        ///     Get the current executing task index, only valid when the task manager is currently executing,
        ///     or when a StatusChanged event is called and you wish to calculate a progress.
        /// </summary>
        public int CurrentTaskIndex
        {
            get
            {
                int taskidx;
                lock (m_lock)
                {
                    taskidx = m_currentTaskIndex;
                }
                return taskidx;
            }
        }

        /// <summary>
        ///     Get the options used to create the task, only needed if you have your own task types because this class will save
        ///     a copy of all options that after being executed it created internal tasks with. Obviously you don't want your own
        ///     types created so this method will let you check if this task manager has performed a task in with the option you
        ///     needed to use.
        /// </summary>
        /// <param name="task">The task to get the options from</param>
        /// <returns></returns>
        public object GetOptions(ITask task)
        {
            if (!m_dictsu_IOptions.ContainsKey(task.GetType()))
            {
                if (!task.WasSuccessfullyExecuted)
                    return null;
                m_dictsu_IOptions.Add(task.GetType(), task.Options);
            }
            return m_dictsu_IOptions[task.GetType()];
        }

        /// <summary>
        ///     Raises the StatusChanged event
        /// </summary>
        /// <param name="taskstat">The status of the task</param>
        public void OnStatusChanged(TaskStatusEventArgs taskstat)
        {
            if (StatusChanged != null)
                StatusChanged(taskstat);
        }

        #endregion public area

        #region private area

        internal void HandleTaskStatus(TaskStatusEventArgs taskstat)
        {
            if (m_cancelAll)
            {
                taskstat.Action = TaskAction.Cancel;
                return;
            }
            if (m_pause)
            {
                taskstat.Action = TaskAction.Pause;
            }
        }

        private int ExecuteInternal(bool possibleloop)
        {
            lock (m_lock)
            {
                if (m_isExecuting)
                    throw new Exception("You cannot change the manager state when it is executing.");
                m_cancelAll = false;
                m_pause = false;
                if (!possibleloop)
                {
                    m_currentTaskIndex = 0;
                }
                if (m_taskList.Count == 0)
                {
                    return 0;
                }
                m_isExecuting = true;
            }
            try
            {
                var status = TaskState.NotExecuted;
                while (m_currentTaskIndex < m_taskList.Count)
                {
                    m_currentTask = m_taskList[m_currentTaskIndex];
                    if ((m_currentTask.GetState() == TaskState.Executed))
                    {
                        m_currentTaskIndex += 1;
                        continue;
                    }
                    var taskRunner = m_currentTask as ITaskRunner;
                    try
                    {
                        if (taskRunner != null)
                        {
                            taskRunner.Error = null;
                            status = taskRunner.Run(this);
                            taskRunner.Status = status;
                        }
                        else
                        {
                            status = m_currentTask.GetState();
                        }
                    }
                    catch (Exception e)
                    {
                        if (taskRunner != null)
                        {
                            taskRunner.Error = e;
                            taskRunner.Status = TaskState.Error;
                        }
                        status = TaskState.Error;
                    }
                    if (m_cancelAll || m_pause)
                    {
                        StatusChanged -= HandleTaskStatus;
                        var nextIndex = m_currentTaskIndex + 1;
                        if (status == TaskState.Executed)
                        {
                            if (nextIndex >= m_taskList.Count)
                            {
                                m_cancelAll = false;
                                m_pause = false;
                            }
                        }
                    }
                    else if (status == TaskState.Paused)
                    {
                        m_pause = true;
                    }
                    if (m_cancelAll || m_pause ||
                        (status == TaskState.Error || status == TaskState.Cancelled) &&
                        !(m_currentTask is IContinueOnError))
                        break;
                    m_currentTaskIndex += 1;
                }
            }
            finally
            {
                lock (m_lock)
                {
                    m_currentTask = null;
                    m_isExecuting = false;
                }
            }
            var ret = 0;
            foreach (var task in m_taskList)
                if (task.GetState() == TaskState.Error)
                    ret += 1;
            return ret;
        }

        private void cleanup(bool disposing)
        {
            if (m_isDisposed) return;
            if (disposing)
            {
                foreach (var q in m_dictsu_IOptions)
                    if (q.Value as IDisposable != null)
                        ((IDisposable) q.Value).Dispose();
                m_dictsu_IOptions.Clear();
                foreach (var q in m_taskList)
                    if (q as IDisposable != null)
                        ((IDisposable) q).Dispose();
                m_taskList.Clear();
            }
            m_isDisposed = true;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     Unregister events and dispose objects to help garbage collection
        /// </summary>
        public void Dispose()
        {
            cleanup(true);
        }

        private bool m_cancelAll;
        private ITask m_currentTask;
        private int m_currentTaskIndex;
        private Dictionary<Type, object> m_dictsu_IOptions = new Dictionary<Type, object>();
        private bool m_isDisposed;
        private bool m_isExecuting;
        private object m_lock = new object();
        private bool m_pause;
        private List<ITask> m_taskList = new List<ITask>();

        #endregion private area
    }
}
