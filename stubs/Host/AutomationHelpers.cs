// Stand-in for the host program: its automation helpers. The real host is not available here.
using System;
using System.Threading;

namespace torneTec.Common.Automation
{
    /// <summary>
    /// Marks the calls of the current thread as automation calls while it is alive.
    /// </summary>
    public sealed class AutomationFlag : IDisposable
    {
        [ThreadStatic]
        private static bool s_IsAutomated;

        private readonly bool m_PreviousValue;
        private bool m_Disposed;

        public AutomationFlag(bool isAutomated)
        {
            m_PreviousValue = s_IsAutomated;
            s_IsAutomated = isAutomated;
        }

        /// <summary>
        /// True while an AutomationFlag(true) is alive on this thread.
        /// </summary>
        public static bool IsAutomated
        {
            get { return s_IsAutomated; }
        }

        /// <summary>
        /// Restores the value that was in force before this flag.
        /// </summary>
        public void Dispose()
        {
            if (!m_Disposed)
            {
                s_IsAutomated = m_PreviousValue;
                m_Disposed = true;
            }
        }
    }

    /// <summary>
    /// Runs calls on the thread that created it, through the synchronization context it found
    /// there.
    /// </summary>
    public class STAInvoker
    {
        public delegate T STACallWrapper<T>();

        public delegate void STACallWrapperVoid();

        private readonly Thread m_Thread;
        private readonly SynchronizationContext m_Context;

        public STAInvoker()
        {
            m_Thread = Thread.CurrentThread;
            m_Context = SynchronizationContext.Current;
        }

        /// <summary>
        /// True on any thread other than the one that created the invoker.
        /// </summary>
        public bool InvokeRequired
        {
            get { return Thread.CurrentThread != m_Thread; }
        }

        /// <summary>
        /// Runs the delegate on the creating thread and returns its result.
        /// </summary>
        public T Call<T>(STACallWrapper<T> callee)
        {
            T result = default(T);
            Call(delegate { result = callee(); });
            return result;
        }

        /// <summary>
        /// Runs the delegate on the creating thread.
        /// </summary>
        public void Call(STACallWrapperVoid callee)
        {
            if (!InvokeRequired)
            {
                callee();
                return;
            }
            if (m_Context == null)
            {
                throw new InvalidOperationException("The creating thread has no synchronization context.");
            }
            Exception error = null;
            m_Context.Send(delegate
            {
                try
                {
                    callee();
                }
                catch (Exception e)
                {
                    error = e;
                }
            }, null);
            if (error != null)
            {
                throw error;
            }
        }
    }
}
