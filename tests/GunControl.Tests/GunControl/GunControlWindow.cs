using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Talvevex.Communication;
using Xunit;
using Panel = StandIns.Panel;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.GunControl
{
    /// <summary>
    /// Gun Control opened by the main window's own button on a UI thread of its own, over the
    /// panel stand-in on a port of its own, with a tool string saved in the job folder. The test's
    /// thread clicks its controls and, while it waits, answers the windows that open: message
    /// boxes (their texts are kept), and any other window through OnWindow.
    /// </summary>
    public sealed class GunControlWindow : IDisposable
    {
        public readonly Panel Panel;
        public readonly List<string> Messages = new List<string>();
        /// <summary>The button a message box is answered with (null: OK or Yes).</summary>
        public Func<string, string> Answer = text => null;
        /// <summary>Handles a window the test expects; false fails the test.</summary>
        public Func<Form, bool> OnWindow = form => false;
        public MainForm Main;
        public GunControlForm Form;
        private readonly Thread ui;
        private volatile bool closed;
        private string failure;

        public GunControlWindow(string[] switches, params ToolNode[] tools)
        {
            string link = "/dev/ttyUSB9" + new Random().Next(100000, 999999);
            Panel = Panel.Load(switches);
            Panel.Start(link);
            var settings = Program.ControlFire.AppSettings.Data;
            settings.ComPort = link;
            // The settings the job's steps read, as they start (other tests change them).
            settings.IsTemperatureInCelsius = settings.IsArmTimerExtended = settings.IsWarriorDepthEnabled = settings.IsWarriorStopDepthEnabled = false;
            Sequence.IsSlowSpeedEnabled = Program.IsOnTheFlyEnabled = false;
            var toolString = Program.ControlFire.ActiveString;
            toolString.Clear();
            foreach (ToolNode tool in tools) toolString.Tools.Add(tool);
            toolString.UpdateToolsPositions();
            toolString.Save(Path.Combine(Program.ControlFire.AppSettings.Data.JobFolderPath, "Job" + link.Substring(12) + ".gsi"));
            ui = new Thread(() =>
            {
                var main = new MainForm();
                IntPtr handle = main.Handle;
                Call(main, "buttonGunControl_Click", null, EventArgs.Empty);
                Form = Field<GunControlForm>(main, "gunControlForm");
                Main = main;
                // Mono's quit message of a second UI thread would be lost, so the loop is its own.
                while (!closed)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            for (int i = 0; i < 100 && Main == null; i++) Thread.Sleep(100);
            WaitFor(() => State == FormState.Option2);
        }

        public FormState State => Ui(() => Field<FormState>(Form, "formState"));

        public T Ui<T>(Func<T> read)
        {
            T value = default(T);
            Main.Invoke(new Action(() => value = read()));
            return value;
        }

        /// <summary>Clicks a control of Gun Control (a round button as the mouse does) without
        /// waiting for the windows the click opens.</summary>
        public void Click(string control)
        {
            Main.BeginInvoke(new Action(() =>
            {
                object c = Field<object>(Form, control);
                if (c is RoundButton) Call(c, "OnClick", EventArgs.Empty);
                else ((Button)c).PerformClick();
            }));
        }

        /// <summary>Right-clicks the tree node of the tool at index as the mouse does.</summary>
        public void RightClick(int index)
        {
            Main.BeginInvoke(new Action(() =>
            {
                var tree = Field<TreeView>(Field<ToolStringControl>(Form, "toolStringControl"), "treeView");
                var bounds = tree.Nodes[index + 1].Bounds;
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0));
            }));
        }

        public void Do(Action action)
        {
            Main.BeginInvoke(action);
        }

        public void WaitFor(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 10; i++)
            {
                Thread.Sleep(100);
                if (Ui(() => { AnswerWindows(); return failure == null && condition(); })) return;
                Assert.True(failure == null, failure);
            }
            Assert.True(false, "Timed out in state " + State + ". Messages: " + string.Join(" | ", Messages));
        }

        private void AnswerWindows()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != Main && f != Form && f.Visible && !f.InvokeRequired).ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    string text = Field<string>(form, "msgbox_text");
                    Messages.Add(text);
                    Button[] buttons = Field<Button[]>(form, "buttons");
                    string answer = Answer(text);
                    buttons.First(b => b != null && (answer ?? "OK Yes").Split(' ').Contains(b.Text.Replace("&", ""))).PerformClick();
                }
                else if (!OnWindow(form))
                {
                    failure = failure ?? "Unexpected window: " + form.GetType().Name + " " + form.Text;
                    form.Close();
                }
            }
        }

        public void Dispose()
        {
            try
            {
                Main.Invoke(new Action(() =>
                {
                    Form.Dispose();
                    Main.Dispose();
                    closed = true;
                }));
                ui.Join(10000);
            }
            finally
            {
                Program.ControlFire.CloseCaptureShootingDataPort();
                Panel.Dispose();
            }
        }
    }
}
