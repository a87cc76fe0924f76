using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.Panels.Common;
using Vector.CANalyzer.ValueObjects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Vector.CANoe.SymbolMonitor.Tests
{
    /// <summary>
    /// Joins the monitor as the example does: stand-in application and symbol service over a copy
    /// of the sample database, the monitor from SymbolMonitorManager in a shown window.
    /// </summary>
    sealed class TestHost : IDisposable
    {
        public readonly string DatabasePath = Path.GetTempFileName();
        public readonly HostApplication Application;
        public readonly SymbolService Service;
        public readonly SymbolMonitor Monitor;
        public readonly Form Window = new Form();

        public TestHost()
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.db"), DatabasePath, true);
            SymbolDatabase database = new SymbolDatabase(DatabasePath);
            Application = new HostApplication(database);
            Service = new SymbolService(database);
            ServiceContainer.Instance().SymbolService = Service;
            Monitor = (SymbolMonitor)SymbolMonitorManager.GetSymbolMonitor(Application);
            Window.ClientSize = Monitor.SymbolMonitorSize;
            Monitor.View.Dock = DockStyle.Fill;
            Window.Controls.Add(Monitor.View);
            Window.Show();
            Pump();
        }

        public void Show(string name)
        {
            Monitor.UpdateSymbolSelection(new SymbolID(Application, new SymbolSelectionItem(name)));
            Pump();
        }

        /// <summary>
        /// Types a new value into the edit box and sends it with Enter.
        /// </summary>
        public void Send(string text)
        {
            TextBox edit = Box("mEditMonitorTextBox");
            edit.Text = "";
            Type(edit, text);
            Enter(edit);
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Monitor.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The text box inside a TextBoxControl of the monitor.
        /// </summary>
        public TextBox Box(string controlName)
        {
            return (TextBox)Get<Control>(controlName).Controls[0];
        }

        public static void Pump(int milliseconds = 0)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                System.Windows.Forms.Application.DoEvents();
            }
            while (DateTime.Now < end);
        }

        /// <summary>
        /// Raises a control's event as WinForms does, through its protected On... method.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            MethodInfo m = control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null);
            m.Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Presses and releases the mouse on a control, holding it down for the given time.
        /// </summary>
        public static void Press(Control control, int milliseconds = 0)
        {
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Pump(milliseconds);
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        }

        /// <summary>
        /// Drags with the real mouse, from one screen point to another, while events are pumped.
        /// </summary>
        public static void Drag(System.Drawing.Point from, System.Drawing.Point to)
        {
            XDoTool(string.Format("mousemove {0} {1} sleep 0.3 mousedown 1 sleep 0.3 mousemove {2} {3} sleep 0.3 mousemove {4} {5} sleep 0.3 mouseup 1",
                from.X, from.Y, to.X, to.Y, to.X + 4, to.Y + 4));
        }

        /// <summary>
        /// Runs xdotool on the display, with real mouse and key events, while events are pumped.
        /// </summary>
        public static void XDoTool(string arguments)
        {
            using (System.Diagnostics.Process xdotool = System.Diagnostics.Process.Start("xdotool", arguments))
            {
                while (!xdotool.HasExited)
                {
                    Pump(50);
                }
                Pump(300);
            }
        }

        /// <summary>
        /// Types text into a box key by key; a character lands where the key press is not handled.
        /// </summary>
        public static void Type(TextBox box, string text)
        {
            foreach (char c in text)
            {
                Keys key = char.IsDigit(c) ? Keys.D0 + (c - '0')
                    : char.IsLetter(c) ? Keys.A + (char.ToUpper(c) - 'A') | (char.IsUpper(c) ? Keys.Shift : Keys.None)
                    : c == '.' ? Keys.OemPeriod : c == ',' ? Keys.Oemcomma : c == '-' ? Keys.OemMinus : Keys.Space;
                Raise(box, "OnKeyDown", new KeyEventArgs(key));
                KeyPressEventArgs press = new KeyPressEventArgs(c);
                Raise(box, "OnKeyPress", press);
                if (!press.Handled)
                {
                    box.SelectedText = c.ToString();
                }
            }
        }

        public static void Enter(TextBox box)
        {
            Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
        }

        public void Dispose()
        {
            Monitor.OnClosing();
            Monitor.Deinitialize();
            Window.Dispose();
            File.Delete(DatabasePath);
        }
    }
}
