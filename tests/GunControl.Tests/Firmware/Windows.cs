using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Firmware
{
    /// <summary>
    /// Runs a job of the program's windows on a UI thread of its own and, from the test's thread,
    /// answers each window it opens: a message box is closed and its text kept; any other window is
    /// handed to answer (with the texts so far) until answer returns true.
    /// </summary>
    internal static class Windows
    {
        public static List<string> Run(Action job, Func<Form, IList<string>, bool> answer)
        {
            var messages = new List<string>();
            var answered = new HashSet<Form>();
            Exception failure = null;
            var ui = new Thread(() => { try { job(); } catch (Exception e) { failure = e; } }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!ui.Join(100))
            {
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                Assert.True(DateTime.Now < end, "Still open: " + string.Join(", ", forms.Select(f => f.GetType().Name)));
                foreach (Form form in forms.Where(f => f.IsHandleCreated && f.Visible && !answered.Contains(f)))
                    form.Invoke(new Action(() =>
                    {
                        if (form.GetType().Name != "MessageBoxForm")
                        {
                            if (answer(form, messages)) answered.Add(form);
                            return;
                        }
                        messages.Add(Field<string>(form, "msgbox_text"));
                        answered.Add(form);
                        form.Close();
                    }));
            }
            Assert.Null(failure);
            return messages;
        }
    }
}
