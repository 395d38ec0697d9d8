using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BackEnd.Tests
{
    /// <summary>
    /// A thread of its own that runs the window's message loop, so a test can start an action
    /// that opens a modal dialog and answer that dialog from the test's own thread.
    /// </summary>
    public sealed class UiThread : IDisposable
    {
        private readonly Control m_objInvoker;

        public UiThread()
        {
            ManualResetEventSlim objReady = new ManualResetEventSlim();
            Control objInvoker = null;
            Thread objThread = new Thread(() =>
            {
                objInvoker = new Control();
                objInvoker.CreateControl();
                objReady.Set();
                Application.Run();
            }) { IsBackground = true };
            objThread.SetApartmentState(ApartmentState.STA);
            objThread.Start();
            objReady.Wait();
            m_objInvoker = objInvoker;
        }

        public T Run<T>(Func<T> p_func)
        {
            return (T)m_objInvoker.Invoke(p_func);
        }

        public void Run(Action p_action)
        {
            m_objInvoker.Invoke(p_action);
        }

        /// <summary>
        /// Starts p_action on the UI thread without waiting for it.
        /// </summary>
        public Task Start(Action p_action)
        {
            TaskCompletionSource<bool> objDone = new TaskCompletionSource<bool>();
            m_objInvoker.BeginInvoke((Action)(() =>
            {
                try { p_action(); objDone.SetResult(true); }
                catch (Exception ex) { objDone.SetException(ex); }
            }));
            return objDone.Task;
        }

        /// <summary>
        /// Waits for the dialog titled p_strTitle, presses its p_strButton and returns the text it
        /// showed.
        /// </summary>
        public string Answer(string p_strTitle, string p_strButton)
        {
            Stopwatch objWatch = Stopwatch.StartNew();
            while (objWatch.Elapsed < TimeSpan.FromSeconds(30))
            {
                string strText = Run(() =>
                {
                    Form objDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == p_strTitle && f.Controls.ContainsKey("pnl_Body"));
                    if (objDialog == null)
                        return null;
                    Control objBody = objDialog.Controls["pnl_Body"];
                    objBody.Controls.OfType<Button>().First(b => b.Text == p_strButton).PerformClick();
                    return string.Join("\n", objBody.Controls.Cast<Control>().Where(c => !(c is Button)).Select(c => c.Text));
                });
                if (strText != null)
                    return strText;
                Thread.Sleep(100);
            }
            throw new TimeoutException("No dialog titled " + p_strTitle);
        }

        public void Dispose()
        {
            m_objInvoker.BeginInvoke((Action)Application.ExitThread);
        }
    }
}
