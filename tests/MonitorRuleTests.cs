/*
 * Exercises the symbol monitor through TestHost, one scenario per test: each test opens a host
 * over a fresh copy of the sample database, shows a symbol by name, acts on the monitor's controls
 * and checks their text, enabled state, tooltips and error markers. Controls are reached by their
 * field names, and the helper MonitorJobTests supplies the shared symbol names and private-field
 * access. Most input goes through TestHost's key and mouse helpers, so the monitor's own key
 * filters and handlers run as they would for a user.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Vector.CANalyzer;
using Vector.CANalyzer.DataExchange;
using Xunit;

namespace Vector.CANoe.SymbolMonitor.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the monitor's jobs rest on.
    /// </summary>
    public class MonitorRuleTests
    {
        /// <summary>
        /// Returns the text that the monitor's mSymbolToolTip shows for the symbol label, which is
        /// where the monitor explains why a symbol cannot be monitored or edited.
        /// </summary>
        private static string Tooltip(TestHost host)
        {
            return MonitorJobTests.Field<ToolTip>(host.Monitor, "mSymbolToolTip").GetToolTip(host.Get<Label>("mSymbolLabel"));
        }

        [Fact]
        public void SymbolsThatCannotBeEditedGetTheirWarningAndDisabledParts()
        {
            using (TestHost host = new TestHost())
            {
                // A read-only symbol still shows its current value, but its edit panel is
                // disabled.
                host.Show("Vehicle::SoftwareVersion");
                Assert.Contains("The symbol is read-only", Tooltip(host));
                Assert.True(host.Get<Panel>("mCurrenValuePanel").Enabled);
                Assert.False(host.Get<Panel>("mEditPanel").Enabled);
                Assert.Equal("42.000000", host.Box("mDisplayMonitorTextBox").Text);

                // An unsupported value type disables even the current-value panel and the default
                // button.
                host.Show("Vehicle::TirePressures");
                Assert.Contains("This value type is not supported", Tooltip(host));
                Assert.False(host.Get<Panel>("mCurrenValuePanel").Enabled);
                Assert.False(host.Get<Button>("mDefaultButton").Enabled);

                // The tooltip title names the symbol's kind, while the body still carries the
                // unsupported-type warning.
                host.Show("Network::GatewayPort");
                Assert.Equal("Function bus port", MonitorJobTests.Field<ToolTip>(host.Monitor, "mSymbolToolTip").ToolTipTitle);
                Assert.Contains("This value type is not supported", Tooltip(host));

                // A symbol type that is not allowed keeps its name on the label; only the tooltip
                // and the disabled edit panel mark it.
                host.Show("Diagnostics::ResetEcu");
                Assert.Equal("Diagnostics::ResetEcu", host.Get<Label>("mSymbolLabel").Text);
                Assert.Contains("This symbol type is not allowed", Tooltip(host));
                Assert.False(host.Get<Panel>("mEditPanel").Enabled);

                // An unknown name replaces the label text with a placeholder rather than showing
                // the name.
                host.Show("No::Such::Symbol");
                Assert.Equal("No valid symbol selected", host.Get<Label>("mSymbolLabel").Text);
                Assert.False(host.Get<Panel>("mCurrenValuePanel").Enabled);

                // A symbol gone from the database after a reload is undefined.
                host.Show(MonitorJobTests.Engine);
                // Rewrites the database copy without every line that mentions the engine symbol,
                // then reloads it; Pump lets queued UI work from the reload run before the checks.
                File.WriteAllLines(host.DatabasePath, File.ReadAllLines(host.DatabasePath).Where(l => !l.Contains(MonitorJobTests.Engine)));
                host.Service.ReloadDatabase();
                TestHost.Pump();
                Assert.Contains("The symbol is not defined in the database", Tooltip(host));
                Assert.False(host.Get<Panel>("mCurrenValuePanel").Enabled);
                Assert.False(host.Get<Panel>("mEditPanel").Enabled);
            }
        }

        [Fact]
        public void DatabaseDetailsShowDashWhereTheDatabaseHasNothing()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Driver);
                Assert.Equal("-", host.Get<TextBox>("mMinBox").Text);
                Assert.Equal("-", host.Get<TextBox>("mMaxBox").Text);
                Assert.Equal("-", host.Get<TextBox>("mCycleBox").Text);
                Assert.Equal("Alice", host.Get<TextBox>("mDefaultBox").Text);
                // A missing unit is an empty label, not a dash like the other details.
                Assert.Equal("", host.Get<Label>("mCVUnit").Text);
                // Strings get no slider and no arithmetic.
                Assert.False(host.Get<Control>("mMonitorTrackBar").Enabled);
                Assert.False(host.Get<Button>("mMultButton").Enabled);

                // A value table shows the default as its text.
                host.Show(MonitorJobTests.Gear);
                // The maximum stays a plain number while the default is shown as its table text.
                Assert.Equal("Park", host.Get<TextBox>("mDefaultBox").Text);
                Assert.Equal("3", host.Get<TextBox>("mMaxBox").Text);
            }
        }

        [Fact]
        public void EditBoxRefusesKeysThatDoNotFitItsDisplay()
        {
            using (TestHost host = new TestHost())
            {
                TextBox edit = host.Box("mEditMonitorTextBox");

                // Decimal display: digits and sign only.
                host.Show(MonitorJobTests.Engine);
                edit.Text = "";
                // In "-12x.5" the 'x' and '.' keys are refused, so only "-125" lands.
                TestHost.Type(edit, "-12x.5");
                Assert.Equal("-125", edit.Text);

                // Double display: the decimal sign too, but no exponent.
                host.Show(MonitorJobTests.Brake);
                edit.Text = "";
                // The 'E' is refused, leaving "1.5".
                TestHost.Type(edit, "1.5E");
                Assert.Equal("1.5", edit.Text);

                // Text display: any key.
                host.Show(MonitorJobTests.Driver);
                edit.Text = "";
                TestHost.Type(edit, "x.E-1");
                Assert.Equal("x.E-1", edit.Text);
            }
        }

        [Fact]
        public void ScientificDisplayTakesAnExponent()
        {
            using (TestHost host = new TestHost())
            {
                // The display mode is set before Show so that the symbol's first value is already
                // formatted in scientific form.
                host.Get<TextBoxControl>("mEditMonitorTextBox").ValueDisplay = TextBoxControl.ValueInterpretation.Science;
                host.Show(MonitorJobTests.Headlight);
                TextBox edit = host.Box("mEditMonitorTextBox");
                Assert.Equal("0.000000E+000", edit.Text);

                // The edit box keeps the text as typed, while the display box shows the value in
                // its own format.
                host.Send("1E0");
                Assert.Equal("1E0", edit.Text);
                Assert.Equal("1.000000", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void BadInputBringsBackTheLastValue()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Engine);
                // In a decimal display the '-' key is allowed, so "1-2" reaches the box whole; it
                // does not parse, and both boxes go back to 800.
                host.Send("1-2");
                Assert.Equal("800", host.Box("mEditMonitorTextBox").Text);
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);

                host.Show(MonitorJobTests.Brake);
                // A second decimal sign makes the text unparseable, so the edit box reverts to the
                // current value in double format.
                host.Send("1.2.3");
                Assert.Equal("20.500000", host.Box("mEditMonitorTextBox").Text);
            }
        }

        [Fact]
        public void DoubleDisplayReadsACommaAsTheDecimalSign()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Brake);
                TextBox edit = host.Box("mEditMonitorTextBox");
                TestHost.Type(edit, "1");
                // Setting Text directly puts the comma in without going through the key filter;
                // the host runs under the invariant culture, so the comma is not that culture's
                // decimal sign.
                edit.Text = "30,5";
                TestHost.Enter(edit);
                Assert.Equal("30.500000", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void UnsignedValuesKeepAll64Bits()
        {
            using (TestHost host = new TestHost())
            {
                host.Show("Chassis::Odometer::TotalDistance");
                // 18446744073709551615 is 2^64 - 1, the largest unsigned 64-bit value, which does
                // not fit in a signed 64-bit number.
                host.Send("18446744073709551615");
                Assert.Equal("18446744073709551615", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void ArithmeticMarksBadFactorsAndIgnoresEmptyBoxes()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Engine);
                ErrorProvider factorErrors = MonitorJobTests.Field<ErrorProvider>(host.Monitor, "mInvalidFactorProvider");
                ErrorProvider offsetErrors = MonitorJobTests.Field<ErrorProvider>(host.Monitor, "mInvalidOffsetProvider");
                Button mult = host.Get<Button>("mMultButton");
                Button div = host.Get<Button>("mDivButton");
                Button add = host.Get<Button>("mAddButton");

                // "1-" is not a number, so multiplying marks the multiply button and leaves the
                // value alone.
                host.Get<TextBox>("mFactorBox").Text = "1-";
                TestHost.Press(mult);
                Assert.Equal("Invalid value", factorErrors.GetError(mult));

                // Dividing by zero is refused the same way, and the value stays at 800.
                host.Get<TextBox>("mFactorBox").Text = "0";
                TestHost.Press(div);
                Assert.Equal("Invalid value", factorErrors.GetError(div));
                Assert.Equal("800", host.Box("mDisplayMonitorTextBox").Text);

                // A valid step clears the markers.
                TestHost.Press(mult);
                Assert.Equal("", factorErrors.GetError(div));
                Assert.Equal("0", host.Box("mDisplayMonitorTextBox").Text);

                // The test never sets the offset box, so adding gets no offset error and the value
                // stays 0.
                TestHost.Press(add);
                Assert.Equal("", offsetErrors.GetError(add));
                Assert.Equal("0", host.Box("mDisplayMonitorTextBox").Text);

                // The factor box takes only the characters of a number.
                TextBox factor = host.Get<TextBox>("mFactorBox");
                factor.Text = "";
                // The 'x' is refused, leaving "25".
                TestHost.Type(factor, "2x5");
                Assert.Equal("25", factor.Text);
            }
        }

        [Fact]
        public void ArithmeticWrapsIntoTheBitCount()
        {
            using (TestHost host = new TestHost())
            {
                host.Show("Infotainment::MediaFrame::Volume");
                host.Get<TextBox>("mFactorBox").Text = "10";
                TestHost.Press(host.Get<Button>("mMultButton"));
                // 30 * 10 = 300 wraps to 300 & 0xFF in the 8-bit unsigned symbol.
                Assert.Equal("44.000000", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void FloatSliderHasAHundredStepsOverTheRange()
        {
            using (TestHost host = new TestHost())
            {
                // The brake range runs from -40 to 500, a span of 540, so a small step is 540 /
                // 100 = 5.4, a large step is 540 / 20 = 27 and a tick is 540 / 10 = 54.
                host.Show(MonitorJobTests.Brake);
                TrackBarControl slider = host.Get<TrackBarControl>("mMonitorTrackBar");
                Assert.Equal(-40, slider.Minimum);
                Assert.Equal(500, slider.Maximum);
                Assert.Equal(5.4, slider.SmallChange, 9);
                Assert.Equal(27, slider.LargeChange, 9);
                Assert.Equal(54, slider.TickFrequency, 9);
            }
        }

        [Fact]
        public void ValueTableListAddsAnUnknownValueAsANumber()
        {
            using (TestHost host = new TestHost())
            {
                // Changes the default in the gear's database row from 0 to 7, a value that has no
                // text in its value table, and reloads before showing the symbol.
                File.WriteAllText(host.DatabasePath, File.ReadAllText(host.DatabasePath).Replace("| 0 | 3 | | | 0 | Selected gear", "| 0 | 3 | | | 7 | Selected gear"));
                host.Service.ReloadDatabase();
                host.Show(MonitorJobTests.Gear);
                // The list is the first child control of the monitor's combo box control.
                ComboBox list = (ComboBox)host.Get<Control>("mMonitorComboBox").Controls[0];
                // The four named entries come first, and the unknown default is appended as its
                // number.
                Assert.Equal(new[] { "Park", "Reverse", "Neutral", "Drive", "7" }, list.Items.Cast<string>());
                Assert.Equal("7", list.SelectedItem);
                Assert.Equal("7", host.Box("mDisplayMonitorTextBox").Text);
            }
        }

        [Fact]
        public void DropsOfOtherDataOrUnsupportedSymbolsChangeNothing()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Engine);
                // Plain text data is not a symbol, so dragging it over the monitor gets no drop
                // effect; OnDragLeave then ends that drag.
                DragEventArgs text = new DragEventArgs(new DataObject(DataFormats.Text, "x"), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy);
                TestHost.Raise(host.Monitor, "OnDragOver", text);
                Assert.Equal(DragDropEffects.None, text.Effect);
                TestHost.Raise(host.Monitor, "OnDragLeave", EventArgs.Empty);

                // Data for an undefined symbol is offered with no allowed effect; dropping it
                // keeps the engine symbol on the label.
                DragEventArgs unsupported = new DragEventArgs(DragAndDrop.CreateDataObject(new SymbolSelectionItem("No::Such::Symbol")), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.None);
                TestHost.Raise(host.Monitor, "OnDragOver", unsupported);
                TestHost.Raise(host.Monitor, "OnDragDrop", unsupported);
                Assert.Equal(MonitorJobTests.Engine, host.Get<Label>("mSymbolLabel").Text);
            }
        }

        [Fact]
        public void OwnDragDroppedOnTheMonitorIsIgnored()
        {
            using (TestHost host = new TestHost())
            {
                host.Show(MonitorJobTests.Engine);
                TextBox edit = host.Box("mEditMonitorTextBox");
                // A typed value that differs from the current value serves as a marker that the
                // symbol was not shown again.
                edit.Text = "5";
                Control attributes = host.Get<Panel>("mAttributesPanel");

                // Uses the real mouse through xdotool, so this test needs a display and xdotool;
                // it drags from the symbol label onto the attributes panel of the same monitor.
                TestHost.Drag(host.Get<Label>("mSymbolLabel").PointToScreen(new Point(10, 8)), attributes.PointToScreen(new Point(40, 40)));

                // Showing the dropped symbol again would have put the current value back.
                Assert.Equal("5", edit.Text);
            }
        }
    }
}
