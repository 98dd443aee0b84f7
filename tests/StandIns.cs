/*
 * Runs helper executables under mono on a free loopback port and points the program's registry
 * settings at them. FreePort finds a port; SetSetting writes through the program's registry
 * object, or deletes the value when given null. Device records the previous DevicePort value, sets
 * the new port, starts Device.exe with a state file and waits up to about ten seconds for the USB
 * interface to connect. Stop kills the process; StopAndRestore also puts the recorded value back,
 * deleting it if there was none.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using NUnit.Framework;

namespace Tests
{
    //==============================================================================
    // Starts the stand-ins in stubs/ for a test on a free local port and points
    // the program's registry setting at it; Stop puts the setting back
    //==============================================================================
    public class StandIn
    {
        private Process mProcess;
        /// <summary>
        /// Filled by Point and read by StopAndRestore; a null previous value means the setting is
        /// deleted on restore.
        /// </summary>
        private string mszSetting;
        private object mPreviousValue;
        public int Port;

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system choose a free port; the listener is
            // stopped at once so the caller can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return nPort;
        }

        // Through the program's own (locked) registry access while its threads may run
        public static void SetSetting(string szName, object value)
        {
            if (value != null)
            {
                // Calls the program's SetValue by name through ValtaVanTests.Call, storing the
                // value's string form.
                ValtaVanTests.Call(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance, "SetValue", szName, value.ToString());
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                // Passing false means a missing value raises no exception.
                key.DeleteValue(szName, false);
            }
        }

        //===========================================================================
        // The device stand-in with a state file (a fresh unit when it doesn't exist)
        //===========================================================================
        public static StandIn Device(string szStateFile, string szExtraArguments = "")
        {
            StandIn device = new StandIn();
            device.Port = FreePort();
            // The setting points at the port before the process starts, so the connection check
            // below looks there.
            device.Point("DevicePort", device.Port.ToString());
            device.Start("Device.exe", "--port " + device.Port + " --state \"" + szStateFile + "\" " + szExtraArguments);
            for (int i = 0; i < 100 && !CALVERENCommon.USBInterface.USBInterface.GetConnected(); i++)
            {
                Thread.Sleep(100);
            }
            return device;
        }

        private void Point(string szSetting, string szValue)
        {
            mszSetting = szSetting;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                mPreviousValue = key.GetValue(szSetting);
            }
            SetSetting(szSetting, szValue);
        }

        private void Start(string szExe, string szArguments)
        {
            string szPath = Path.Combine(TestContext.CurrentContext.TestDirectory, szExe);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + szPath + "\" " + szArguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            mProcess = Process.Start(start);
            mProcess.OutputDataReceived += delegate { };
            mProcess.BeginOutputReadLine();
        }

        //===========================================================================
        // Stop the stand-in (the unit is unplugged); the setting stays until Restore
        //===========================================================================
        public void Stop()
        {
            if (mProcess != null && !mProcess.HasExited)
            {
                mProcess.Kill();
                // Waits for the exit so the process is gone before the caller continues.
                mProcess.WaitForExit();
            }
        }

        public void StopAndRestore()
        {
            Stop();
            SetSetting(mszSetting, mPreviousValue);
        }
    }
}
