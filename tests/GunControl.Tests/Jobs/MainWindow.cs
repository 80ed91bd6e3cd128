using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.Jobs
{
    /// <summary>
    /// The main window as a user runs it: on a UI thread of its own, the licence agreed to through
    /// its controls and its load waited for. The test clicks (runs a handler on the UI thread, or
    /// starts it there when it opens a dialog), waits for the windows that open and reads them on
    /// that thread; closing it closes the program as the user does.
    /// </summary>
    internal sealed class MainWindow : IDisposable
    {
        private readonly Thread ui;
        private MainForm main;

        public MainWindow()
        {
            ui = new Thread(() => { main = new MainForm(); Application.Run(main); }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (int i = 0; i < 300 && (main == null || !main.IsHandleCreated); i++) Thread.Sleep(100);
            var license = Wait<LicenseAgreementForm>();
            On(() =>
            {
                Field<RadCheckBox>(license, "checkBoxAgree").IsChecked = true;
                Field<RadButton>(license, "buttonContinue").PerformClick();
            });
            Until(() => Field<System.Windows.Forms.Timer>(main, "timer").Enabled);
        }

        public MainForm Main { get { return main; } }

        public T On<T>(Func<T> read) { return (T)main.Invoke(read); }

        public void On(Action act) { main.Invoke(act); }

        /// <summary>Runs a click handler of the owner to its end.</summary>
        public void Click(object owner, string handler) { On(() => Call(owner, handler, owner, EventArgs.Empty)); }

        /// <summary>Starts a click handler of the owner that opens a dialog, and returns.</summary>
        public void Start(object owner, string handler) { Start(() => Call(owner, handler, owner, EventArgs.Empty)); }

        public void Start(Action act) { main.BeginInvoke(act); }

        public void Until(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(90); !On(done); Thread.Sleep(100))
                Assert.True(DateTime.Now < end, "Waited in vain; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
        }

        public T Wait<T>(Func<T, bool> ready = null) where T : Form
        {
            T form = null;
            Until(() => (form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)))) != null);
            return form;
        }

        /// <summary>Answers the message box that opens with the button of that text and returns its message.</summary>
        public string Answer(string button)
        {
            Form box = Wait<Form>(f => f.GetType().Name == "MessageBoxForm");
            return On(() =>
            {
                Field<Button[]>(box, "buttons").First(b => b != null && b.Text == button).PerformClick();
                return Field<string>(box, "msgbox_text");
            });
        }

        /// <summary>Types the text into the input box that opens and clicks OK.</summary>
        public void Type(string text)
        {
            Form box = Wait<Form>(f => f.Controls.OfType<TextBox>().Any());
            On(() =>
            {
                box.Controls.OfType<TextBox>().First().Text = text;
                box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>Closes what a failed test left open (answering Yes or OK), then the program.</summary>
        public void Dispose()
        {
            for (int i = 0; i < 50 && On(() => Application.OpenForms.Count > 1); i++, Thread.Sleep(200))
                Start(() =>
                {
                    Form form = Application.OpenForms.Cast<Form>().Last();
                    if (form.GetType().Name == "MessageBoxForm") Field<Button[]>(form, "buttons").First(b => b != null).PerformClick();
                    else form.Close();
                });
            On(() => main.Close());
            Assert.True(ui.Join(30000), "The main window did not close; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
        }
    }
}
