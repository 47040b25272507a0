using System;
using System.Windows;

namespace LorlaDor
{
    public static class JThreading
    {
        /// <summary>
        /// Runs the action on the window's thread and returns when it is done.
        /// </summary>
        public static void StartSafeThread(Window window, Action action)
        {
            window.Dispatcher.Invoke(action);
        }
    }
}
