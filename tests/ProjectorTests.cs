/*
 * Drives FormProjectorControl through its handlers in order (refresh, connect, apply, start,
 * stop), reading both the form's log box and console output. The second test clicks connect, apply
 * and start with nothing listed. It checks that the device stays disconnected and nothing reaches
 * the console, while the log box still records the apply and start steps.
 */
using System.Windows.Forms;
using Pelvenex.HW;
using TestPelvenexLib;
using Xunit;

namespace Tests
{
    public class ProjectorTests
    {
        [Fact]
        public void RefreshConnectApplyStartStop()
        {
            using (FormProjectorControl form = new FormProjectorControl())
            {
                RichTextBox log = TestUtil.Get<RichTextBox>(form, "logView");
                ComboBox list = TestUtil.Get<ComboBox>(form, "cbbProjectorList");
                ProjectorDevice device = TestUtil.Get<ProjectorDevice>(form, "m_prj");

                TestUtil.Click(form, "btRefresh_Click");
                Assert.Contains("Detected 1 projectors", log.Text);
                Assert.Equal(1, list.Items.Count);
                // The listing line must contain the device name followed by "@" and the text shown
                // in the combo box.
                Assert.Contains(" + DMD4500 stand-in@" + list.Text, log.Text);

                // A non-default exposure is set before connecting to show that connecting resets
                // it to 16667 us.
                device.Exposure = 1234;
                string connect = TestUtil.Capture(() => TestUtil.Click(form, "btConnect_Click"));
                Assert.Contains("Connected", log.Text);
                Assert.Contains("Projector reset: exposure 16667 us", connect);
                // After connecting, the property grid edits the device object itself.
                Assert.Same(device, TestUtil.Get<PropertyGrid>(form, "propertyGrid1").SelectedObject);

                // The changed exposure must be reported by both apply and start.
                device.Exposure = 8000;
                Assert.Contains("applied: exposure 8000 us", TestUtil.Capture(() => TestUtil.Click(form, "btApplyParams_Click")));
                Assert.Contains("running: True (exposure 8000 us", TestUtil.Capture(() => TestUtil.Click(form, "btStartSequence_Click")));
                Assert.Contains("running: False", TestUtil.Capture(() => TestUtil.Click(form, "btStopSequence_Click")));
            }
        }

        [Fact]
        public void NothingListedOrConnectedLeavesTheDeviceAlone()
        {
            using (FormProjectorControl form = new FormProjectorControl())
            {
                string output = TestUtil.Capture(() =>
                {
                    TestUtil.Click(form, "btConnect_Click");
                    TestUtil.Click(form, "btApplyParams_Click");
                    TestUtil.Click(form, "btStartSequence_Click");
                });
                Assert.Equal("", output);
                Assert.False(TestUtil.Get<ProjectorDevice>(form, "m_prj").IsConnected);
                // Connect adds nothing to the log box when nothing is listed. Apply and start
                // still write their two lines each, with \n line ends.
                Assert.Equal("Applying changes...\nDone!\nStarting pattern sequence..\nDone!\n", TestUtil.Get<RichTextBox>(form, "logView").Text);
            }
        }
    }
}
