/*
 * Checks that GetDelegateContinuationsForDebuggerEx lists the delegate behind each continuation of
 * a pending task in registration order, and gives null when none are pending.
 */
using System;
using System.Threading.Tasks;
using Sydetix.Hooks.Extensions;
using Xunit;

namespace Sydetix.Hooks.Tests
{
    public class TaskContinuationsTests
    {
        [Fact]
        public void ListsContinueWithActionsInOrder()
        {
            var task = new TaskCompletionSource().Task;
            Action<Task> first = t => { }, second = t => { };
            task.ContinueWith(first);
            task.ContinueWith(second);
            // Assert.Equal compares element by element, so registration order is checked as well.
            Assert.Equal(new Delegate[] { first, second }, task.GetDelegateContinuationsForDebuggerEx());
        }

        [Fact]
        public void ReturnsNullWithoutPendingContinuations()
        {
            Assert.Null(new TaskCompletionSource().Task.GetDelegateContinuationsForDebuggerEx());
            // Both an untouched task and a completed one give null, not an empty array.
            Assert.Null(Task.CompletedTask.GetDelegateContinuationsForDebuggerEx());
        }

        [Fact]
        public void ListsAwaitsInOrder()
        {
            var task = new TaskCompletionSource().Task;
            Action action = () => { };
            // UnsafeOnCompleted registers the raw action, so the first entry is that same
            // delegate.
            task.ConfigureAwait(false).GetAwaiter().UnsafeOnCompleted(action);
            Assert.Same(action, task.GetDelegateContinuationsForDebuggerEx()[0]);

            async Task Await(bool onContext) => await task.ConfigureAwait(onContext);
            _ = Await(true);
            // An await that keeps the context appears as the state machine's MoveNext.
            Assert.Equal("MoveNext", task.GetDelegateContinuationsForDebuggerEx()[1].Method.Name);
            // With ConfigureAwait(false) the delegate's target is the Task the async call returns.
            Assert.Same(Await(false), task.GetDelegateContinuationsForDebuggerEx()[2].Target);
        }

        [Fact]
        public void ListsCompletionActionOfWhenAll()
        {
            var task = new TaskCompletionSource().Task;
            var all = Task.WhenAll(task, new TaskCompletionSource().Task);
            // The one continuation WhenAll puts on an input has the combined task as its target.
            Assert.Same(all, Assert.Single(task.GetDelegateContinuationsForDebuggerEx()).Target);
        }
    }
}
