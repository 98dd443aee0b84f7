/*
 * Drives the main window and the message classes against a device started by StandIn.Device from a
 * state file, and asserts what each call returns. PumpUntil runs the Windows Forms message loop
 * until a condition holds or a timeout passes, and LanmeTixTests uses it too for its waits. Each
 * test starts its device before a try and stops it in finally, so the device is stopped even when
 * an assertion throws. The fault test starts a device once, edits the state file, and starts a
 * second device from the edited file.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using CALVERENCommon.CommonData;
using ValtaVan;
using ValtaVan.CALVERENData;
using ValtaVan.CALVERENMessage;
using ValtaVan.ConnectionManager;

namespace Tests
{
    //==============================================================================
    // The unit: the plug/unplug watch of the main window and the message classes
    // against the device stand-in
    //==============================================================================
    [TestFixture]
    public class DeviceTests
    {
        /// <summary>
        /// Checks the condition every 20 ms while Application.DoEvents pumps window messages, so
        /// timers and events on the calling UI thread keep running during the wait. It checks once
        /// more after the loop, so a condition that turns true at the deadline still counts. With
        /// the default of 10000 ms, a failing wait costs about ten seconds.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int iTimeout = 10000)
        {
            // The deadline is fixed once from the wall clock, so time spent in DoEvents counts
            // against it as well as the sleeps.
            DateTime deadline = DateTime.Now.AddMilliseconds(iTimeout);
            while (!condition() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        [Test]
        public void MainWindowFollowsPlugAndUnplugAndEndsItsThreadsOnClose()
        {
            StandIn device = StandIn.Device(Setup.DataFolder + "plug-state.txt");
            try
            {
                ValtaVanForm form = new ValtaVanForm();
                // once up, the window asks over itself who signs in; nobody does here
                bool bAsked = false;
                // A Windows Forms timer ticks on the UI thread, so it runs inside Show and
                // PumpUntil and can look through Application.OpenForms without any cross-thread
                // access.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    foreach (Form login in Application.OpenForms)
                    {
                        if (login is ValtaVan.LoginForm.LoginForm && login.Visible)
                        {
                            // The login must be owned by the main window. The timer stops at the
                            // first visible login it finds, so only that one is checked and
                            // closed.
                            bAsked = login.Owner == form;
                            timer.Stop();
                            login.Close();
                            break;
                        }
                    }
                };
                timer.Start();
                form.Show();
                Assert.IsTrue(PumpUntil(() => bAsked), "the login over the main window");
                // The status label is read through ValtaVanTests.Field after the login is gone,
                // and its text must then follow the device: first connected, and after Stop, not
                // connected.
                ToolStripStatusLabel label = (ToolStripStatusLabel)ValtaVanTests.Field(form, "mUSBStatusLabel");
                Assert.IsTrue(PumpUntil(() => label.Text == "PCM connected"));

                // Stop leaves the restore to the finally block.
                device.Stop();
                Assert.IsTrue(PumpUntil(() => label.Text == "PCM not connected"));

                // The thread references are taken before Close so they can be checked afterwards.
                // No wait follows Close, so both threads must already have ended by the time it
                // returns.
                Thread usbThread = (Thread)ValtaVanTests.Field(form, "mUSBConnectionThread");
                Thread internetThread = (Thread)ValtaVanTests.Field(form, "mInternetConnectionThread");
                form.Close();
                Assert.IsFalse(usbThread.IsAlive);
                Assert.IsFalse(internetThread.IsAlive);
            }
            finally
            {
                // Runs even when an assertion throws.
                device.StopAndRestore();
            }
        }

        [Test]
        public void MessageClassesRoundTripThroughTheUnit()
        {
            StandIn device = StandIn.Device(Setup.DataFolder + "message-state.txt");
            try
            {
                uint uValue = 0;
                // Every message call returns 0 on success. A single byte written at 0x0581 must
                // read back as 0x5A.
                Assert.AreEqual(0, EepromMessage.Write(0x0581, 0x5A));
                Assert.AreEqual(0, EepromMessage.Read(0x0581, ref uValue));
                Assert.AreEqual(0x5A, uValue);
                // Five bytes 1 to 5 go to 0x0900. ReadUInt32 takes the first four in little-endian
                // order, so 01 02 03 04 gives 0x04030201, and a single read at 0x0904 gives the
                // fifth byte, 5.
                Assert.AreEqual(0, EepromMessage.Write(0x0900, new byte[] { 1, 2, 3, 4, 5 }, 5));
                Assert.AreEqual(0, EepromMessage.ReadUInt32(0x0900, ref uValue));
                Assert.AreEqual(0x04030201, uValue);
                Assert.AreEqual(0, EepromMessage.Read(0x0904, ref uValue));
                Assert.AreEqual(5, uValue);

                // Both date fields must come back unchanged into a fresh EcertData, which shows
                // they went through the device and not through the written object.
                EcertData written = new EcertData();
                written.CalibrationValidToDate = 1900000000;
                written.DispatchDate = 1800000000;
                Assert.AreEqual(0, CommonMessage.WriteCalSafe(written));
                EcertData read = new EcertData();
                Assert.AreEqual(0, CommonMessage.ReadCalSafe(ref read));
                Assert.AreEqual(1900000000u, read.CalibrationValidToDate);
                Assert.AreEqual(1800000000u, read.DispatchDate);

                TimeDate clock = new TimeDate();
                Assert.AreEqual(0, CommonMessage.ReadRTC(ref clock));
                // Only the year is compared with the host clock, so the test does not depend on
                // the exact time the device reports.
                Assert.AreEqual(DateTime.Now.Year, clock.Year);
                Assert.AreEqual(0, CommonMessage.CheckRTC());

                Assert.AreEqual(0, new CodecMessage().Control(1));
                EmmcMessage emmc = new EmmcMessage();
                Assert.AreEqual(0, emmc.Initialise());
                Assert.AreEqual(0, emmc.EraseSectors(0x3A0000, 22));
                Assert.AreEqual(5, new CancelMessage().Send());
            }
            finally
            {
                device.StopAndRestore();
            }
        }

        [Test]
        public void StoppedClockAndLowBatteryAreReported()
        {
            // The first device is started and stopped before the file is read. If a line is
            // absent, Replace leaves the text unchanged, and the asserts below then fail rather
            // than the edit.
            string szState = Setup.DataFolder + "fault-state.txt";
            StandIn fresh = StandIn.Device(szState);
            fresh.Stop();
            System.IO.File.WriteAllText(szState, System.IO.File.ReadAllText(szState)
                .Replace("rtc_running=1", "rtc_running=0").Replace("battery_mv=4200", "battery_mv=3000"));
            StandIn device = StandIn.Device(szState);
            try
            {
                int iError = 0;
                // The low battery shows up as a false result while iError stays 0, so no error
                // code is reported for it.
                Assert.IsFalse(CALVERENCommon.USBInterface.USBMessage.BatteryTest(false, ref iError));
                Assert.AreEqual(0, iError);
                Assert.AreEqual(CommonMessage.ReturnRTCStopped, CommonMessage.CheckRTC());
            }
            finally
            {
                // The edited device is stopped first and the first device restores after it, so
                // the restore happens only once both have stopped.
                device.Stop();
                fresh.StopAndRestore();
            }
        }
    }
}
