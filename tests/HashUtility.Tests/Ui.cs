using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace HashUtility.Tests
{
    /// <summary>
    /// One STA thread with a message loop runs every UI step, as Main runs the window. Another thread
    /// answers each modal dialog (message boxes, file dialogs, About, Tips) so no test hangs: with
    /// FileAnswer set it types that path into a file dialog and presses its accept button.
    /// </summary>
    static class Ui
    {
        static Form host;
        static readonly object Lock = new object();
        public static readonly List<Form> Answered = new List<Form>();
        public static DialogResult Answer = DialogResult.OK;
        public static string FileAnswer;

        // Not a static constructor: the UI thread reads this class's fields and would wait for it.
        static Form Host()
        {
            lock (Lock)
            {
                if (host != null)
                    return host;
                Form created = null;
                Exception failed = null;
                var ready = new ManualResetEventSlim();
                var thread = new Thread(() =>
                {
                    try
                    {
                        created = new Form();
                        IntPtr handle = created.Handle;
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                    ready.Set();
                    if (failed == null)
                        Application.Run();
                }) { IsBackground = true };
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                if (!ready.Wait(TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("the UI thread did not start");
                if (failed != null)
                    throw new InvalidOperationException("the UI thread did not start", failed);
                host = created;
                new Thread(AnswerDialogs) { IsBackground = true }.Start();
                return host;
            }
        }

        public static T Run<T>(Func<T> step) => (T)Host().Invoke(step);

        public static void Run(Action step) => Host().Invoke(step);

        // The open forms are read on the UI thread; each modal dialog is answered on the thread that
        // shows it (a worker shows VerifyCode's message box).
        static void AnswerDialogs()
        {
            var firstSeen = new Dictionary<Form, DateTime>();
            while (true)
            {
                Thread.Sleep(100);
                host.BeginInvoke(new Action(() =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    {
                        // Mono's file dialog deadlocks when it is closed while it still lists its folder.
                        if (!firstSeen.ContainsKey(form))
                            firstSeen[form] = DateTime.Now;
                        else if (DateTime.Now - firstSeen[form] > TimeSpan.FromMilliseconds(500))
                        {
                            firstSeen.Remove(form);
                            form.BeginInvoke(new Action(() => { if (form.Modal && form.Visible) AnswerDialog(form); }));
                        }
                    }
                }));
            }
        }

        static void AnswerDialog(Form form)
        {
            Answered.Add(form);
            var combo = All(form).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            var accept = All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open" || b.Text == "OK");
            if (combo != null && FileAnswer != null)
                combo.Text = FileAnswer;
            if (accept != null && Answer == DialogResult.OK)
                accept.PerformClick();
            else
                form.DialogResult = Answer;
        }

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        // Private members of the forms, read and called on the UI thread.
        public static T Get<T>(object form, string field) =>
            Run(() => (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));

        public static object Call(object form, string method, params object[] args) =>
            Run(() => form.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Single(m => m.Name == method && m.GetParameters().Length == args.Length
                    && m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a) || p.ParameterType.IsByRef).All(ok => ok))
                .Invoke(form, args));

        public static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

        public static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !Run(done); i++)
                Thread.Sleep(100);
            if (!Run(done))
                throw new TimeoutException("the window did not get there");
        }
    }
}
