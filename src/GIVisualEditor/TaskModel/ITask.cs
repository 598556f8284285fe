using System.Collections.Specialized;

namespace GIVisualEditor.TaskModel
{
    /// <summary>
    /// Executors are obtained by task name through TaskFactory.GetTaskExecutor.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Execute a task based on "Context" of excution
        /// </summary>
        void Execute(NameValueCollection oContext);
    }

}
