/*
 * Runs work through a task manager; Status and Error are set-only.
 */
namespace Resources {
    internal interface ITaskRunner
{
    VelriVia.TaskState Run(VelriVia.ITaskManager taskManager);
    VelriVia.TaskState Status { set; }
    System.Exception Error { set; }
    void Cancel();
}
}
