/*
 * Tests of the symbol monitor, each run against a fresh TestHost in a using block. A test shows a
 * symbol by its qualified name, finds the monitor's controls by their names, drives them with
 * raised events, clicks, drags or real keystrokes, and checks the texts they show. Values the
 * monitor sends go through SymbolService.TxValueChanged, which copies the new raw and physical
 * value to every control registered for that symbol, so the display box shows what the service
 * hands back. The symbol-name constants and the Field helper are internal and shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Vector.CANalyzer.Panels.Common;
using Xunit;

namespace Vector.CANoe.SymbolMonitor.Tests
{
    /// <summary>
    /// One test a job of the monitor, joined as the example joins it.
    /// </summary>
    public class MonitorJobTests
    {
        /// <summary>
        /// Symbol names that the test database has to hold; the asserts below fix their details,
        /// such as EngineSpeed being a 16-bit Int32 in rpm from 0 to 8000 with an initial value of
        /// 800, and GearSelector carrying a four-entry value table.
        /// </summary>
        internal const string Engine = "Powertrain::EngineData::EngineSpeed";
        internal const string Brake = "Chassis::BrakeData::BrakeTemperature";
        internal const string Gear = "Vehicle::GearSelector";
        internal const string Driver = "Vehicle::DriverName";
        /// <summary>
        /// Unqualified, unlike the others; this symbol has no initial value in the database, so the
        /// monitor shows "-" as its default.
        /// </summary>
        internal const string Headlight = "EnvHeadlightSwitch";

        /// <summary>
        /// Reads a private instance field by name through reflection, so a test can check
        /// components that have no public accessor. GetField looks only at the runtime type; if no
        /// field has that name it returns null and GetValue throws a NullReferenceException.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void HostOpensTheMonitorLaidOutAndLabelled()
        {
            using (TestHost host = new TestHost())
            {
                Assert.Same(host.Monitor, SymbolMonitorManager.GetSymbolMonitor(host.Application));
                Assert.Equal("Symbol Monitor", host.Monitor.Caption);
                Assert.Same(host.Monitor, host.Monitor.View);
                Size size = host.Monitor.SymbolMonitorSize;
                // The maximum size is the normal size with its width doubled and its height kept,
                // so the window can only grow sideways.
                Assert.Equal(new Size(2 * size.Width, size.Height), host.Monitor.SymbolMonitorMaximumSize);
                Size minimum = host.Monitor.SymbolMonitorMinimumSize;
                Assert.InRange(minimum.Width, 1, size.Width);
                Assert.InRange(minimum.Height, 1, size.Height);

                Dictionary<string, string> texts = new Dictionary<string, string>
                {
                    { "labelValue", "Current value:" }, { "labelEdit", "New value:" }, { "label1", "Factor:" }, { "label2", "Offset:" },
                    { "mMultButton", "*" }, { "mDivButton", "/" }, { "mAddButton", "+" }, { "mSubButton", "-" },
                    { "mDefaultButton", "Default" }, { "mCommitButton", "Commit" }, { "mExplicitCommit", "Explicit commit" },
                    { "label4", "Database attributes" }, { "min", "Minimum:" }, { "max", "Maximum:" }, { "label7", "Cycle time:" },
                    { "label3", "Default value:" }, { "label5", "Description:" }, { "mHelpButton", "Help" }, { "mCloseButton", "Close" }
                };
                foreach (KeyValuePair<string, string> pair in texts)
                {
                    Control control = host.Get<Control>(pair.Key);
                    Assert.Equal(pair.Value, control.Text);
                    // Each labelled control has to sit wholly inside its parent's client area.
                    Assert.True(control.Parent.ClientRectangle.Contains(control.Bounds), pair.Key + " lies outside its panel");
                }
                // Controls that are visible together do not overlap.
                foreach (Control parent in new Control[] { host.Monitor, host.Get<Panel>("mCurrenValuePanel"), host.Get<Panel>("mEditPanel"), host.Get<Panel>("mAttributesPanel"), host.Get<Panel>("mButtonPanel") })
                {
                    // Only visible controls are compared, so hidden alternatives such as the
                    // value-table list can share space with the edit box. Each pair is checked in
                    // both orders.
                    List<Control> visible = parent.Controls.Cast<Control>().Where(c => c.Visible).ToList();
                    foreach (Control a in visible)
                    {
                        foreach (Control b in visible.Where(b => b != a))
                        {
                            Assert.False(a.Bounds.IntersectsWith(b.Bounds), a.Name + " overlaps " + b.Name);
                        }
                    }
                }
            }
        }

        [Fact]
        public void ShowsTheSymbolTheHostHandsOver()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);

                Assert.Equal(Engine, host.Get<Label>("mSymbolLabel").Text);
                Assert.NotNull(host.Get<PictureBox>("mSymbolImage").Image);
                ToolTip toolTip = Field<ToolTip>(host.Monitor, "mSymbolToolTip");
                Assert.Equal("Signal", toolTip.ToolTipTitle);
                // The tooltip gives the name, a line break, then the .NET type and the bit count
                // from the database.
                Assert.Equal(Engine + "\r\nInt32, 16 bit", toolTip.GetToolTip(host.Get<Label>("mSymbolLabel")));
                Assert.Equal("rpm", host.Get<Label>("mCVUnit").Text);
                Assert.Equal("0", host.Get<TextBox>("mMinBox").Text);
                Assert.Equal("8000", host.Get<TextBox>("mMaxBox").Text);
                Assert.Equal("100 ms", host.Get<TextBox>("mCycleBox").Text);
                Assert.Equal("800", host.Get<TextBox>("mDefaultBox").Text);
                Assert.Equal("Engine speed", host.Get<Label>("mDescription").Text);
                // The display box shows the initial value 800, since SymbolService starts a
                // symbol's value from the database's initial value the first time it is used.
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);
                Assert.True(host.Get<Control>("mEditMonitorTextBox").Visible);
                Assert.False(host.Get<Control>("mMonitorComboBox").Visible);
                Assert.True(host.Get<Control>("mMonitorTrackBar").Enabled);
                Assert.True(host.Get<Panel>("mEditPanel").Enabled);
            }
        }

        [Fact]
        public void TakesTheFirstSupportedSymbolOfADrop()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                // The first item has no entry in the database, so SymbolService.GetSymbol returns
                // null for it; Gear is the first symbol the monitor can take, and Driver, coming
                // later, is ignored.
                DataObject data = DragAndDrop.CreateDataObject(new SymbolSelectionItem("No::Such::Symbol"), new SymbolSelectionItem(Gear), new SymbolSelectionItem(Driver));
                DragEventArgs e = new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
                TestHost.Raise(host.Monitor, "OnDragOver", e);
                // OnDragOver has to offer Copy for a drop that holds symbol items, or no real drag
                // could be dropped here.
                Assert.Equal(DragDropEffects.Copy, e.Effect);
                TestHost.Raise(host.Monitor, "OnDragDrop", e);
                // Pump runs before the label is checked, so the test also passes if the drop's
                // effect only reaches the label through queued window work.
                TestHost.Pump();

                Assert.Equal(Gear, host.Get<Label>("mSymbolLabel").Text);
                Assert.True(host.Get<Control>("mMonitorComboBox").Visible);
            }
        }

        [Fact]
        public void DragsTheShownSymbolOut()
        {
            using (TestHost host = new TestHost())
            using (Form target = new Form { AllowDrop = true, StartPosition = FormStartPosition.Manual, Location = new Point(700, 100), Size = new Size(200, 200) })
            {
                host.Show(Engine);
                List<string> dropped = new List<string>();
                target.DragOver += (s, e) => e.Effect = DragDropEffects.Copy;
                target.DragDrop += (s, e) => dropped.AddRange(((SymbolSelectionItem[])e.Data.GetData(DragAndDrop.SymbolFormat)).Select(i => i.SymbolName));
                target.Show();
                // The target gets time to show before the drag, so its screen position is valid
                // when the drag reaches it.
                TestHost.Pump(200);

                TestHost.Drag(host.Get<Label>("mSymbolLabel").PointToScreen(new Point(10, 8)), target.PointToScreen(new Point(50, 50)));

                // Exactly one item, the shown symbol, has to arrive.
                Assert.Equal(new[] { Engine }, dropped);
            }
        }

        [Fact]
        public void SendsATypedValue()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                host.Send("1234");
                Assert.Equal("1234", host.Box("mDisplayMonitorTextBox").Text);
                TextBox edit = host.Box("mEditMonitorTextBox");

                host.Show(Brake);
                edit.Text = "";
                // The edit box is cleared and typed into, and the value is sent when focus leaves
                // it; the float symbol comes back shown with six decimals.
                TestHost.Type(edit, "25.5");
                TestHost.Raise(edit, "OnLostFocus", EventArgs.Empty);
                Assert.Equal("25.500000", host.Box("mDisplayMonitorTextBox").Text);

                host.Show(Driver);
                // A string symbol goes through the same path; SymbolService.Transfer copies
                // strings unchanged.
                host.Send("Bob");
                Assert.Equal("Bob", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void ExplicitCommitHoldsEditsForTheCommitButton()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                // With nothing edited yet, Commit has nothing to send.
                Assert.False(host.Get<Button>("mCommitButton").Enabled);
                host.Get<CheckBox>("mExplicitCommit").Checked = true;
                Assert.True(host.Monitor.ExplicitCommit);
                host.Send("1000");
                // With explicit commit the sent value is held back, so the display keeps the old
                // 800.
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);

                // Resizing the window keeps the edit that waits for the commit.
                host.Window.Width += 40;
                TestHost.Pump();
                // Commit sends the held 1000, so the resize has to leave the pending edit in
                // place.
                host.Get<Button>("mCommitButton").PerformClick();
                Assert.Equal("1000", host.Box("mDisplayMonitorTextBox").Text);

                host.Show(Gear);
                ComboBox list = (ComboBox)host.Get<Control>("mMonitorComboBox").Controls[0];
                // Index 3 is Drive in the Park, Reverse, Neutral, Drive order; the display stays
                // at Park until Commit sends it.
                list.SelectedIndex = 3;
                TestHost.Raise(list, "OnSelectionChangeCommitted", EventArgs.Empty);
                Assert.Equal("Park", host.Box("mDisplayMonitorTextBox").Text);
                host.Get<Button>("mCommitButton").PerformClick();
                Assert.Equal("Drive", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void SliderTakesItsScaleFromTheDatabaseAndFollowsTheEditBox()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                TrackBarControl slider = host.Get<TrackBarControl>("mMonitorTrackBar");
                Assert.Equal(0, slider.Minimum);
                // The slider's range comes from the database's minimum 0 and maximum 8000; its
                // tick frequency of 800 is a tenth of that range.
                Assert.Equal(8000, slider.Maximum);
                Assert.Equal(2, slider.SmallChange);
                Assert.Equal(10, slider.LargeChange);
                Assert.Equal(800, slider.TickFrequency);

                FloatTrackBar bar = ((TrackBarControlInternal)slider.Controls[0]).TrackBar;
                // Moving the slider to 3000 has to update both the display and the edit box.
                bar.Value = bar.ConvertValueToTrackBarInt(3000);
                Assert.Equal("3000", host.Box("mDisplayMonitorTextBox").Text);
                Assert.Equal("3000", host.Box("mEditMonitorTextBox").Text);

                host.Send("500");
                // Sending through the edit box moves the slider back the other way.
                Assert.Equal(500, bar.ConvertValueFromTrackBarInt());

                // The end of the 64-bit unsigned range lies beyond what the symbol holds: the
                // edit box leaves it and still moves the slider afterwards.
                host.Show("Chassis::Odometer::TotalDistance");
                bar.Value = bar.Maximum;
                host.Send("4611686018427387904");
                // 4611686018427387904 is 2 to the power 62, a quarter of the 64-bit unsigned span,
                // so a slider that maps that span linearly from zero lands at a quarter of its
                // maximum. SymbolService keeps all 64 bits of an unscaled integer, because
                // Transfer copies such values as they are.
                Assert.Equal(bar.Maximum / 4, bar.Value);
            }
        }

        [Fact]
        public void ValueTableListSendsThePickedValue()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Gear);
                ComboBox list = (ComboBox)host.Get<Control>("mMonitorComboBox").Controls[0];
                // The list entries come from the symbol's value table, and the initial value 0
                // shows as Park.
                Assert.Equal(new[] { "Park", "Reverse", "Neutral", "Drive" }, list.Items.Cast<string>());
                Assert.Equal("Park", host.Box("mDisplayMonitorTextBox").Text);

                list.SelectedIndex = 2;
                TestHost.Raise(list, "OnSelectionChangeCommitted", EventArgs.Empty);
                Assert.Equal("Neutral", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void ArithmeticButtonsStepTheValue()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                TextBox display = host.Box("mDisplayMonitorTextBox");
                host.Get<TextBox>("mFactorBox").Text = "2";
                host.Get<TextBox>("mOffsetBox").Text = "100";

                TestHost.Press(host.Get<Button>("mMultButton"));
                // With factor 2, multiply gives 800 * 2 = 1600 and divide gives 1600 / 2 = 800.
                Assert.Equal("1600", display.Text);
                TestHost.Press(host.Get<Button>("mDivButton"));
                Assert.Equal("800", display.Text);
                TestHost.Press(host.Get<Button>("mAddButton"));
                Assert.Equal("900", display.Text);
                Button sub = host.Get<Button>("mSubButton");
                // A Space key down and up on the minus button has to act like a click: 900 - 100 =
                // 800.
                TestHost.Raise(sub, "OnKeyDown", new KeyEventArgs(Keys.Space));
                TestHost.Raise(sub, "OnKeyUp", new KeyEventArgs(Keys.Space));
                Assert.Equal("800", display.Text);

                // Held down, the step repeats every 200 ms until the button is released.
                TestHost.Press(host.Get<Button>("mAddButton"), 500);
                // A 500 ms hold from 800 in steps of 100 every 200 ms has to end between 1000 and
                // 1200, which allows for timer jitter.
                int held = int.Parse(display.Text);
                Assert.InRange(held, 1000, 1200);
                TestHost.Pump(450);
                // Once the button is up, a further 450 ms with messages running must not add
                // another step.
                Assert.Equal(held.ToString(), display.Text);
            }
        }

        [Fact]
        public void DefaultButtonSetsTheDatabaseDefault()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                host.Send("1234");
                TestHost.Press(host.Get<Button>("mDefaultButton"));
                // Default sends the database's initial value 800 again, overwriting the 1234 sent
                // before.
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);

                host.Show(Headlight);
                Assert.Equal("-", host.Get<TextBox>("mDefaultBox").Text);
                // Without a database default the Default button is disabled. SymbolService still
                // starts the value at 0, since it reads a missing initial value as "0" for
                // non-string symbols.
                Assert.False(host.Get<Button>("mDefaultButton").Enabled);
            }
        }

        [Fact]
        public void HelpAndCloseReachTheHost()
        {
            using (TestHost host = new TestHost())
            {
                int helps = 0;
                int closes = 0;
                host.Application.HelpShown += (s, e) => helps++;
                host.Monitor.CloseButtonPressed += (s, e) => closes++;

                host.Get<Button>("mHelpButton").PerformClick();
                TestHost.Raise(host.Monitor, "OnHelpRequested", new HelpEventArgs(Point.Empty));
                // Both the Help button and the help request (F1) have to reach the host, and each
                // counts once.
                Assert.Equal(2, helps);
                Assert.Equal(13980u, host.Application.LastHelpTopic);

                host.Get<Button>("mCloseButton").PerformClick();
                Assert.Equal(1, closes);
            }
        }

        [Fact]
        public void DatabaseReconnectRefreshesTheSymbol()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                // The maximum field of the Engine line changes from 8000 to 9000 in the database
                // file, matched through the "min | max | unit" fields of the line format.
                File.WriteAllText(host.DatabasePath, File.ReadAllText(host.DatabasePath).Replace("| 0 | 8000 | rpm |", "| 0 | 9000 | rpm |"));
                host.Service.ReloadDatabase();
                TestHost.Pump();
                // ReloadDatabase raises the disconnect event, reads the file again, clears the
                // cached values and raises the reconnect event, so the monitor shows the new
                // maximum while the value starts again from its initial 800.
                Assert.Equal("9000", host.Get<TextBox>("mMaxBox").Text);
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);
                Assert.True(host.Get<Panel>("mEditPanel").Enabled);

                host.Application.RenameSymbol(Engine, "Powertrain::EngineData::MotorSpeed");
                // The host renames the symbol and the label has to follow the new name.
                Assert.Equal("Powertrain::EngineData::MotorSpeed", host.Get<Label>("mSymbolLabel").Text);
            }
        }

        [Fact]
        public void PendingStateMarksTheEditBox()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                ErrorProvider pending = Field<ErrorProvider>(host.Monitor, "mPendingStateProvider");
                Control edit = host.Get<Control>("mEditMonitorTextBox");

                ((IPanel)host.Monitor).SetPendingState((ISymbolControl)edit, true);
                Assert.Equal("The value is not on the bus", pending.GetError(edit));
                ((IPanel)host.Monitor).SetPendingState((ISymbolControl)edit, false);
                // An empty string is how ErrorProvider reports that no mark is set.
                Assert.Equal("", pending.GetError(edit));
            }
        }

        [Fact]
        public void TabMovesThroughTheControlsAndWraps()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(Engine);
                Point edit = host.Box("mEditMonitorTextBox").PointToScreen(new Point(5, 5));
                // Real input through xdotool: a click into the edit box and two Tabs, with pauses
                // between them so each key takes effect. The focus moves over one control to reach
                // the factor box.
                TestHost.XDoTool(string.Format("mousemove {0} {1} click 1 sleep 0.2 key Tab sleep 0.2 key Tab", edit.X, edit.Y));
                Assert.Equal("mFactorBox", host.Monitor.ActiveControl.Name);

                TestHost.XDoTool("key shift+Tab sleep 0.2 key shift+Tab sleep 0.2 key shift+Tab");
                // Three Shift+Tabs go back past the edit box and wrap to the Close button, the
                // last stop in the tab order.
                Assert.Equal("mCloseButton", host.Monitor.ActiveControl.Name);

                TestHost.XDoTool("key Tab");
                // Tab from the last stop wraps forward to the first, the edit box.
                Assert.Equal("mEditMonitorTextBox", host.Monitor.ActiveControl.Name);
            }
        }

        [Fact]
        public void HostClosesTheMonitor()
        {
            // No using block here, because the test closes the monitor itself and has to check it
            // after the host is disposed.
            TestHost host = new TestHost();
            host.Show(Engine);
            TextBoxControl edit = host.Get<TextBoxControl>("mEditMonitorTextBox");
            SymbolMonitor closed = host.Monitor;

            host.Monitor.OnClosing();
            host.Monitor.Deinitialize();
            // Deinitialize has to take the runtime symbol away from each symbol control.
            Assert.Null(edit.RuntimeSymbol);
            host.Dispose();

            Assert.True(closed.IsDisposed);
            ISymbolMonitor next = SymbolMonitorManager.GetSymbolMonitor(host.Application);
            // After the old monitor is disposed, the manager hands out a new one rather than the
            // disposed instance.
            Assert.NotSame(closed, next);
            // The new monitor belongs to no host in this test, so the test disposes its view
            // itself.
            next.View.Dispose();
        }
    }
}
