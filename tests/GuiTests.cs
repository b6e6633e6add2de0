/*
 * xUnit tests that drive the Windows Forms client through its private state. Field reads a private
 * field by name, Raise calls a protected On* method so a test can imitate user input, and Pump
 * runs the message loop until a condition holds or a timeout passes. The tests check the start-up
 * log line and pop-up, where the pop-up is placed and how it queues messages, the close button's
 * images, and how the log viewer hides. Parallel runs are turned off for the whole assembly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

using PortablePersonality.Client.TrayClient;

// Windows Forms wants one thread at a time; these tests need DISPLAY set.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PortablePersonality.Client.Tests
{
    public class GuiTests
    {
        /// <summary>
        /// Finds only private instance fields declared on the runtime type. A wrong name makes
        /// GetField return null, so GetValue throws; a wrong T throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T) owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)
                                      .GetValue(owner);
        }

        /// <summary>
        /// Looks the method up on Control, but Invoke still dispatches virtually, so a subclass
        /// override of, for example, OnClick runs.
        /// </summary>
        private static void Raise(Control control, string onEvent, EventArgs e)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(control, new object[] { e });
        }

        // Pumps the messages that the pop-up's wait thread invokes on this thread.
        private static void Pump(int milliseconds, Func<bool> done)
        {
            // Checks done before each pass and stops at the timeout even if done never becomes
            // true; callers assert afterwards where the result matters.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        [Fact]
        public void StartLogsTheHostAndShowsItInThePopUp()
        {
            MainGui main = new MainGui();
            // Show raises Load, so the log line and the pop-up already exist when the asserts run.
            main.Show();
            try
            {
                string line = "Local service host " + Environment.MachineName + " at 127.0.0.1:9000";
                ListBox logs = Field<ListBox>(Field<LogViewer>(main, "m_logViewer"), "m_listBoxLogs");
                Assert.Equal(new object[] { line }, logs.Items.Cast<object>());

                // Reached through two private fields: MainGui.m_trayMessage, then
                // TrayMessage.m_form.
                TrayMessageForm popUp = Field<TrayMessageForm>(Field<TrayMessage>(main, "m_trayMessage"), "m_form");
                Assert.True(popUp.Visible);
                Assert.Equal(line, popUp.Message);
                // No assertion follows; this only lets the five-second pop-up finish so that it
                // does not outlive the test.
                Pump(10000, () => !popUp.Visible);
            }
            finally
            {
                main.Close();
            }
        }

        [Fact]
        public void PopUpSlidesUpBottomRightDropsASecondMessageAndHidesAfterItsTime()
        {
            TrayMessage tray = new TrayMessage();
            TrayMessageForm popUp = Field<TrayMessageForm>(tray, "m_form");

            tray.DisplayTrayMsg("first", 300);
            // Sent while "first" is still showing; the asserts below expect the first message to
            // remain.
            tray.DisplayTrayMsg("second", 300);

            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Assert.True(popUp.Visible);
            Assert.Equal("first", popUp.Message);
            // Expects the right edge 5 pixels inside the working area and the bottom within 2
            // pixels of the working area's bottom edge.
            Assert.Equal(area.Right - 5, popUp.Right);
            Assert.InRange(area.Bottom - popUp.Bottom, 0, 2);
            Assert.True(popUp.Height >= 143);

            // With a display time of 300, waiting up to 5000 ms leaves room for the slide
            // animation before the hide is asserted.
            Pump(5000, () => !popUp.Visible);
            Assert.False(popUp.Visible);
        }

        [Fact]
        public void CloseButtonSwapsItsImageAndHidesThePopUp()
        {
            TrayMessage tray = new TrayMessage();
            TrayMessageForm popUp = Field<TrayMessageForm>(tray, "m_form");
            PictureBox closeBtn = Field<PictureBox>(popUp, "closeBtn");
            tray.DisplayTrayMsg("message", 300);
            Assert.True(popUp.ClientRectangle.Contains(closeBtn.Bounds));

            // Samples pixel (6,6) of each image the button shows; the hover and pressed images
            // must be fully opaque and must differ from each other and from the neutral image.
            Color neutral = ((Bitmap) closeBtn.Image).GetPixel(6, 6);
            Raise(closeBtn, "OnMouseEnter", EventArgs.Empty);
            Color hover = ((Bitmap) closeBtn.Image).GetPixel(6, 6);
            Raise(closeBtn, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 6, 6, 0));
            Color down = ((Bitmap) closeBtn.Image).GetPixel(6, 6);
            Assert.Equal(255, hover.A);
            Assert.Equal(255, down.A);
            Assert.NotEqual(neutral, hover);
            Assert.NotEqual(hover, down);

            Raise(closeBtn, "OnClick", EventArgs.Empty);
            Assert.False(popUp.Visible);
            // Always runs the full second, because the condition is false, so pending invokes from
            // the pop-up's wait thread drain before the next test.
            Pump(1000, () => false);
        }

        [Fact]
        public void AMessageAfterAnEarlyCloseIsShownOnceTheFirstOnesTimeEnds()
        {
            // Written on the thread and read after Join, which makes the write visible here.
            bool shown = false;
            // The pop-up's own thread, so that a deadlock fails the join instead of the run.
            Thread ui = new Thread(() =>
            {
                TrayMessage tray = new TrayMessage();
                TrayMessageForm popUp = Field<TrayMessageForm>(tray, "m_form");
                tray.DisplayTrayMsg("first", 300);
                Pump(100, () => false);
                Raise(Field<PictureBox>(popUp, "closeBtn"), "OnClick", EventArgs.Empty);

                // The test expects that, once this call returns, "second" is already showing,
                // after the first message's time has run out. If it never returns, Join times out
                // and the test fails instead of hanging.
                tray.DisplayTrayMsg("second", 300);
                shown = popUp.Visible && popUp.Message == "second";
                Pump(5000, () => !popUp.Visible);
            });
            // Background, so a stuck thread cannot keep the test process alive.
            ui.IsBackground = true;
            ui.Start();
            Assert.True(ui.Join(10000));
            Assert.True(shown);
        }

        [Fact]
        public void LogViewerHidesOnAUserCloseKeepsItsLinesAndReturnsToTheTaskbar()
        {
            LogViewer viewer = new LogViewer();
            viewer.AddLog("one");
            viewer.AddLog("two");
            viewer.Show();

            // Close is expected only to hide the viewer and remove it from the taskbar, not to
            // dispose it; the next Show puts it back in the taskbar.
            viewer.Close();
            Assert.False(viewer.Visible);
            Assert.False(viewer.IsDisposed);
            Assert.False(viewer.ShowInTaskbar);

            viewer.Show();
            Assert.True(viewer.ShowInTaskbar);
            ListBox logs = Field<ListBox>(viewer, "m_listBoxLogs");
            Assert.Equal(new object[] { "one", "two" }, logs.Items.Cast<object>());
            // Needed because Close did not dispose the viewer.
            viewer.Dispose();
        }
    }
}
