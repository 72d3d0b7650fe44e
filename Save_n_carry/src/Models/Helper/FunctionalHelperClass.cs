/*
 * Runs an action between Stopwatch start and stop. The Func<Task> overload awaits the action
 * inside an async void method, so its caller gets no task back and continues as soon as the action
 * first yields.
 */
using Save_n_carry.Models;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Save_n_carry.Models.Helper
{
    public class FunctionalHelperClass
    {

        public static void LogMs(string MethodName, Action action)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            action();
            
            stopwatch.Stop();

            
        }

        public static async void LogMs(string MethodName, Func<Task> action)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            await action();
            stopwatch.Stop();
        }
    }
}
