using System;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.DeviceInstallation;

namespace ValtaVan.ConnectionManager
{
    public class USBConnectionThread
    {
        private ManualResetEvent _eventStop;                                    // event handle 
        private ManualResetEvent _eventStopped;                                 // event handle 
        private ValtaVanForm _ValtaVanForm;                                 // form that this thread manipulates
        private ConnectionStatus _lastUSBConnectedState;                        // current state of the USB device

        //-------------------------------------------------------------------------------------------
        // For this thread to function it is passed 2 event handles 
        // A manual reset event is set by the main thread when the main thread wants to stop this thread
        // This thread is required to respond to the main thread request by setting a 2nd event handle
        //-------------------------------------------------------------------------------------------
        public USBConnectionThread(ManualResetEvent eventStop, ManualResetEvent eventStopped, ValtaVanForm form)
        {
            _eventStop = eventStop;
            _eventStopped = eventStopped;
            _ValtaVanForm = form;
            _lastUSBConnectedState = ConnectionStatus.Disconnected;           // has to start in defined state        
        }

        //-------------------------------------------------------------------------------------------
        // Main function of thread - called from the .Net thread scheduler
        //-------------------------------------------------------------------------------------------
        public void Run()
        {
            try
            {  
                CALVERENCommon.USBInterface.USBInterface.New();
                CALVERENCommon.USBInterface.USBInterface.Initialise();
                while (!CheckForStopEvent())
                {
                    //-------------------------------------------
                    // check for change in USB state
                    //-------------------------------------------
                    bool bConnected = CALVERENCommon.USBInterface.USBInterface.GetConnected();
                    ConnectionStatus sharedState = ConnectionStatusData.USBConnectionStatus;
                    if (bConnected)
                    {
                        _lastUSBConnectedState = ConnectionStatus.Connected;
                        if (sharedState != _lastUSBConnectedState)
                        {
                            ConnectionStatusData.USBConnectionStatus = ConnectionStatus.Connected;
                            _ValtaVanForm.Invoke(new MethodInvoker(delegate
                            {
                                _ValtaVanForm.UpdateUSBConnectionStatus();
                            }));
                        }
                    }
                    else
                    {
                        _lastUSBConnectedState = ConnectionStatus.Disconnected;
                        if (sharedState != _lastUSBConnectedState)
                        {
                            ConnectionStatusData.USBConnectionStatus = ConnectionStatus.Disconnected;
                            _ValtaVanForm.Invoke(new MethodInvoker(delegate
                            {
                                _ValtaVanForm.UpdateUSBConnectionStatus();
                            }));
                        }
                    }

                    Thread.Sleep(1000); // 1 second sleep before re-checking states
                }
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("USBConnectionThread.Run", e);
            }
        }

        private Boolean CheckForUsbPortDevice(String guidString)
        {
            Guid gClass;
            try
            {
                gClass = new Guid(guidString);

                using (DeviceDriverList list = new DeviceDriverList(gClass, null, IntPtr.Zero,
                        Digcf.Present | Digcf.AllClasses))
                {
                    foreach (DeviceInfoData item in list.EnumDeviceInfo())
                    {
                        if (String.Compare(item.SetupClass.ToString(), guidString, true) == 0)
                        {
                            return true;
                            // found at least one match
                        }
                    }
                }

                return false;// no matches

            }
            catch (Exception ex)
            {
                // possible invalid guid
                ExceptionLog.Instance.Write("USBConnectionThread.CheckForUsbPortDevice", ex);
                return false;
            }
        }
        private bool Check_ConnectionStatus_WMI()
        {
            try
            {
                System.Management.ManagementObjectSearcher _searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_USBControllerDevice");
                int iNumberOfDevices = _searcher.Get().Count;

                if (iNumberOfDevices > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("USBConnectionThread.Check_ConnectionStatus", ex);
                return false;
            }
        }
        private bool CheckForStopEvent()
        {
            //---------------------------------------------------------------
            // The thread test whether the main thread is requesting it stops
            // if so then signal back and return from the run function
            //---------------------------------------------------------------
            try
            {
                if (_eventStop.WaitOne(0, true))
                {
                    _eventStopped.Set();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                ExceptionLog.Instance.Write("USBConnectionThread.CheckForStopEvent", e);
                return false;
            }
        }
    }
}
