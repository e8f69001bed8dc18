using System;
using System.Threading.Tasks;

namespace Sydetix.Hooks.Extensions
{
    public static class System_Threading_Tasks_ContinueWithTaskContinuation
    {
        /// <summary>
        /// Gets the delegates that identify the current continuation task's continuations for the debugger.
        /// This returns null if the continuation has no task.
        /// </summary>
        public static Delegate[] GetDelegateContinuationsForDebuggerEx(this ContinueWithTaskContinuation @this)
        {
            Task task = @this.m_task;
            if (task == null)
            {
                return null;
            }

            // A delegate held by the continuation task is returned unchanged.
            if (task.m_action is Delegate action)
            {
                return new Delegate[] { action };
            }

            // Otherwise InnerInvoke stands in, so a task always gives one delegate.
            return new Delegate[] { new Action(task.InnerInvoke) };
        }
    }
}
