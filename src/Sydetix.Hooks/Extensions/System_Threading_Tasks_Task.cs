/*
 * Collects the delegates a task's pending continuations will run, read from its continuation
 * object field. The public method returns null when that field is empty or holds the task itself;
 * otherwise it hands the object to a recursive helper. The helper picks a delegate source by the
 * object's runtime type. A list is walked item by item with a recursive call for each, so nested
 * lists flatten into one array. ContinueWithTaskContinuation is tested before the general
 * TaskContinuation case, so it goes to the companion extension.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Sydetix.Hooks.Extensions
{
    public static class System_Threading_Tasks_Task
    {
        /// <summary>
        /// Retrieves a copy of the delegate list of continuations that will launch new <see cref="System.Threading.Tasks.Task"/>
        /// instances upon the completion of this task.
        /// </summary>
        public static Delegate[] GetDelegateContinuationsForDebuggerEx(
            this Task @this)
        {
            object continuationObject = @this.m_continuationObject;
            if (continuationObject == null)
            {
                return default;
            }

            if (continuationObject == @this)
            {
                return default;
            }
            else
            {
                // Otherwise, parse the contents and build up an array of all the delegates involved.
                return GetDelegatesFromContinuationObjectExtended(continuationObject);
            }
        }

        private static Delegate[] GetDelegatesFromContinuationObjectExtended(object continuationObject)
        {
            if (continuationObject == null)
            {
                return null;
            }

            if (continuationObject is Action action)
            {
                return new Delegate[] { AsyncMethodBuilderCore.TryGetStateMachineForDebugger(action) };
            }
            else if (continuationObject is ContinueWithTaskContinuation tc)
            {
                return System_Threading_Tasks_ContinueWithTaskContinuation.GetDelegateContinuationsForDebuggerEx(tc);
            }
            else if (continuationObject is TaskContinuation c)
            {
                return c.GetDelegateContinuationsForDebugger();
            }
            else if (continuationObject is ITaskCompletionAction completionAction)
            {
                // Invoke is wrapped as an Action<Task> so it can sit in the same Delegate array as
                // the other branches.
                return new Delegate[] { new Action<Task>(completionAction.Invoke) };
            }
            else if (continuationObject is Task continuationTask)
            {
                return new Delegate[] { new Action(continuationTask.InnerInvoke) };
            }
            else if (continuationObject is List<object> continuationsList)
            {
                var result = new List<Delegate>();
                // Null items and items of unmatched types yield null and are skipped, so the array
                // may be shorter than the list. An empty list gives an empty array, not null.
                foreach (var item in continuationsList)
                {
                    Delegate[] delegates = GetDelegatesFromContinuationObjectExtended(item);
                    if (delegates != null)
                    {
                        result.AddRange(delegates);
                    }
                }

                return result.ToArray();
            }
            else
            {
                // An unrecognized type yields null, not an empty array.
                return null;
            }
        }
    }
}
