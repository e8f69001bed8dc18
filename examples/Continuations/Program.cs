/*
 * Gives a task that never completes on its own two pending continuations, one from ContinueWith
 * and one from an await, so the extension has entries to list.
 */
using System;
using System.Threading.Tasks;
using Sydetix.Hooks.Extensions;

namespace Continuations
{
    // Prints the delegates of a pending task's continuations, then completes the task.
    internal static class Program
    {
        private static void Main()
        {
            var source = new TaskCompletionSource();
            source.Task.ContinueWith(t => { });
            // The discard leaves the call unawaited, so Main carries on while AwaitAsync stays
            // suspended on the task.
            _ = AwaitAsync(source.Task);
            foreach (var continuation in source.Task.GetDelegateContinuationsForDebuggerEx())
            {
                Console.WriteLine($"{continuation.Method.DeclaringType} {continuation.Method.Name}");
            }

            // Completing only after the listing matters, since a finished task, as the tests show,
            // reports no continuations.
            source.SetResult();
        }

        private static async Task AwaitAsync(Task task)
        {
            await task;
        }
    }
}
