/*
 * Checks the settings dialog, SendForm and MTAPIForm in-process, and runs the built program as a
 * child process. The tests confirm that settings round-trip through the registry, that files reach
 * a per-test handset directory, and that posted window messages update or close the forms. SetUp
 * creates that directory and a timer that records and dismisses every modal dialog, so message
 * boxes never block a test. TearDown removes both. Helpers open a form and click a button, pump
 * messages until a condition holds, and run the program with environment variables before
 * byte-comparing the copies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;

namespace MobileFileWriter.Tests
{
    [TestFixture]
    public class MobileFileWriterTests
    {
        [DllImport("USER32.DLL")]
        static extern int PostMessage(IntPtr handle, uint message, IntPtr wp, IntPtr lp);

        /// <summary>
        /// These are the message ids posted to the forms under test. WM_DEVICECHANGE is the Win32
        /// device-change notification.
        /// </summary>
        const uint WM_MTAPI = 0x8000;
        const uint WM_DEVICECHANGE = 0x0219;

        string handset;
        Timer timer;
        List<string> boxes;

        [SetUp]
        public void SetUp()
        {
            // A GUID-named directory keeps runs apart. Run hands it to the program through
            // MTAPI_HANDSET, and AssertArrived looks for copies there.
            handset = Path.Combine(Path.GetTempPath(), "handset-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(handset);
            // Message boxes are modal: each one that opens is counted and closed.
            boxes = new List<string>();
            // A Forms timer ticks on this thread only while messages are pumped. A modal box's own
            // loop does that pumping, so the tick can close the box and let the blocked call
            // return.
            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Closing a form removes it from OpenForms, so the loop walks a copy instead of
                // the live collection.
                Form[] forms = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
                foreach (Form f in forms)
                {
                    if (f.Modal)
                    {
                        boxes.Add(f.Text);
                        f.Close();
                    }
                }
            };
            timer.Start();
        }

        [TearDown]
        public void TearDown()
        {
            timer.Dispose();
            Directory.Delete(handset, true);
        }

        // Opens the settings window as Program does, types the values and presses a button.
        static SettingForm Settings(string secNum, string trPd, string width, string height, string button)
        {
            // Lookup by name works because the designer adds each box directly to the form under
            // these names. PerformClick runs the handler synchronously, so valid input on OK saves
            // and closes, and the returned form is already disposed.
            SettingForm form = new SettingForm();
            form.Show();
            form.Controls["tbSecNum"].Text = secNum;
            form.Controls["tbTrPd"].Text = trPd;
            form.Controls["tbWidth"].Text = width;
            form.Controls["tbHeight"].Text = height;
            ((Button)form.Controls[button]).PerformClick();
            return form;
        }

        static string[] Shown()
        {
            // The constructor alone reloads the registry values, so the form never needs to be
            // shown.
            using (SettingForm form = new SettingForm())
            {
                return new string[] { form.Controls["tbSecNum"].Text, form.Controls["tbTrPd"].Text,
                    form.Controls["tbWidth"].Text, form.Controls["tbHeight"].Text };
            }
        }

        // Pumps the window messages until done() holds or the time runs out.
        static bool Pump(int ms, Func<bool> done)
        {
            // done() is checked once more after the loop, so a change in the last moment still
            // counts. Passing () => false simply pumps for the full time.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        // Runs the built program as a user does, with file paths, and waits for it to close.
        string Run(string secNum, params string[] files)
        {
            // Each path is quoted so a name with spaces stays one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + typeof(SendForm).Assembly.Location + "\" \"" + string.Join("\" \"", files) + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            start.EnvironmentVariables["MTAPI_HANDSET"] = handset;
            // The variable is removed first so that a null secNum leaves it unset instead of
            // inherited.
            start.EnvironmentVariables.Remove("MTAPI_SECNUM");
            if (secNum != null)
                start.EnvironmentVariables["MTAPI_SECNUM"] = secNum;
            using (Process program = Process.Start(start))
            {
                // Stderr is read asynchronously before waiting, because a child writing to a full
                // pipe could block and never exit.
                System.Threading.Tasks.Task<string> stderr = program.StandardError.ReadToEndAsync();
                if (!program.WaitForExit(60000))
                {
                    program.Kill();
                    Assert.Fail("the program did not close by itself");
                }
                return stderr.Result;
            }
        }

        string TempFile(string name, int size)
        {
            byte[] data = new byte[size];
            // Seeding with the size makes the contents repeatable; for example, 5000 gives the
            // same bytes on every run.
            new Random(size).NextBytes(data);
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, data);
            return path;
        }

        void AssertArrived(string path)
        {
            // The copy is found by file name alone, so two sources with the same name would
            // collide.
            string sent = Path.Combine(handset, Path.GetFileName(path));
            Assert.IsTrue(File.Exists(sent), sent);
            Assert.AreEqual(File.ReadAllBytes(path), File.ReadAllBytes(sent));
        }

        [Test]
        public void SettingsConfirmedWithOkAreShownAgainAndCancelStoresNothing()
        {
            string[] saved = { "0012", "3", "240", "320" };
            Assert.IsTrue(Settings("0012", "3", "240", "320", "btnOK").IsDisposed);
            Assert.AreEqual(saved, Shown());
            new SendForm().Dispose();

            // Cancel closes without writing, so the values saved just before remain.
            Assert.IsTrue(Settings("9999", "1", "1", "1", "btnCancel").IsDisposed);
            Assert.AreEqual(saved, Shown());

            // "x" fails to parse, so one error box appears and the timer closes it. Nothing is
            // written, and the dialog stays open.
            SettingForm form = Settings("9999", "x", "1", "1", "btnOK");
            Assert.AreEqual(1, boxes.Count);
            Assert.IsFalse(form.IsDisposed);
            form.Close();
            Assert.AreEqual(saved, Shown());
        }

        [Test]
        public void SendsTheFilesAndCloses()
        {
            string first = TempFile("first.bin", 5000), second = TempFile("second.txt", 10);
            Run(null, first, second);
            AssertArrived(first);
            AssertArrived(second);
        }

        [Test]
        public void SavedPinKeepsItsDigitsAndEmptyPinFallsBackTo1234()
        {
            string file = TempFile("pin.bin", 100);
            Settings("0012", "3", "240", "320", "btnOK");
            // The child's stderr must echo the width, height and option saved just before, which
            // shows it read this registry key.
            StringAssert.Contains("width 240, height 320, size 0, flag 3", Run("0012", file));
            AssertArrived(file);

            // Deleting the first copy makes the second AssertArrived prove a fresh delivery.
            File.Delete(Path.Combine(handset, "pin.bin"));
            // An empty PIN is saved here, and a run given "1234" must still deliver the file.
            Settings("", "0", "0", "0", "btnOK");
            Run("1234", file);
            AssertArrived(file);
        }

        [Test]
        public void SendFormShowsProgressIgnoresUnknownNoticesAndClosesOnUnknownErrors()
        {
            SendForm form = new SendForm();
            Label status = (Label)form.Controls["lStatus"];
            ProgressBar bar = (ProgressBar)form.Controls["pbProgress"];

            // PostMessage only queues the notice. Pump runs it and waits until the status label
            // leaves its empty start.
            PostMessage(form.Handle, WM_MTAPI, (IntPtr)0x1001, (IntPtr)0x00640019);
            Assert.IsTrue(Pump(5000, () => status.Text != ""));
            Assert.AreEqual("1ファイル目：25/100", status.Text);
            Assert.AreEqual(100, bar.Maximum);
            Assert.AreEqual(25, bar.Value);

            // An unrecognised notice must change nothing, open no box and leave the form open. The
            // fixed 300 ms pump gives any handler time to run.
            PostMessage(form.Handle, WM_MTAPI, (IntPtr)0x1500, (IntPtr)0x00640032);
            Pump(300, () => false);
            Assert.AreEqual("1ファイル目：25/100", status.Text);
            Assert.IsFalse(form.IsDisposed);
            Assert.AreEqual(0, boxes.Count);

            // This notice must close the form after exactly one box titled "MobileFileWriter",
            // which the timer dismisses.
            PostMessage(form.Handle, WM_MTAPI, (IntPtr)0x0009, IntPtr.Zero);
            Assert.IsTrue(Pump(5000, () => form.IsDisposed));
            Assert.AreEqual(new string[] { "MobileFileWriter" }, boxes.ToArray());
        }

        [Test]
        public void DeviceChangeArrivalAndRemovalRaiseDeviceChangedEvent()
        {
            using (MTAPIForm form = new MTAPIForm())
            {
                int raised = 0;
                form.DeviceChangedEvent += delegate { raised++; };
                // The first two wParam values must each raise the event once. The third is checked
                // after a fixed wait to show it raises nothing.
                PostMessage(form.Handle, WM_DEVICECHANGE, (IntPtr)0x8000, IntPtr.Zero);
                Assert.IsTrue(Pump(5000, () => raised == 1));
                PostMessage(form.Handle, WM_DEVICECHANGE, (IntPtr)0x8004, IntPtr.Zero);
                Assert.IsTrue(Pump(5000, () => raised == 2));
                PostMessage(form.Handle, WM_DEVICECHANGE, (IntPtr)0x0007, IntPtr.Zero);
                Pump(300, () => false);
                Assert.AreEqual(2, raised);
            }
        }
    }
}
