using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GunControl.Tests.Settings
{
    /// <summary>
    /// Runs a window job on an STA thread of its own and answers the windows it opens, as a user
    /// does: each time the newest open window of that thread is another one than the last
    /// answered, the next answer is given to it (through its own controls) from that thread's
    /// message loop, modal loops included.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Action job, params Action<Form>[] answers)
        {
            Exception failure = null;
            int next = 0;
            Form last = null;
            var ui = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => !f.InvokeRequired && f.Visible);
                    if (form == null || form == last || next == answers.Length) return;
                    last = form;
                    Action<Form> answer = answers[next++];
                    form.BeginInvoke(new Action(() =>
                    {
                        try { answer(form); }
                        catch (Exception ex) { failure = failure ?? ex; form.Close(); }
                    }));
                };
                timer.Start();
                try { job(); }
                catch (Exception ex) { failure = failure ?? ex; }
                timer.Dispose();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(90000), "The window job did not end");
            if (failure != null) throw new Exception(failure.ToString());
            Assert.Equal(answers.Length, next);
        }

        /// <summary>Clicks the button, check box or radio button showing this text, as a mouse click does.</summary>
        public static void Press(Control owner, string text)
        {
            Control control = All(owner).First(c => c is ButtonBase && c.Text.Replace("&", "") == text);
            Click(control);
        }

        public static void Click(Control control)
        {
            Raise(control, "OnClick");
        }

        /// <summary>Raises an event of the control through its On method, e.g. "OnLeave".</summary>
        public static void Raise(Control control, string method)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs a handler of the form, e.g. a menu item's Click handler.</summary>
        public static void Handler(object owner, string name)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        public static string Text(Control owner)
        {
            return string.Join("\n", All(owner).Select(c => c.Text));
        }

        public static Control[] All(Control owner)
        {
            return owner.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }
    }
}
