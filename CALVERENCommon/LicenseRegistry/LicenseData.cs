using System;

namespace CALVERENCommon.LicenseRegistry
{
    //==============================================================================
    // The program's licensed features. A licence is a value (License) under
    // HKEY_CURRENT_USER\Software\CALVEREN that the supplier installs; it can only
    // be checked with the supplier's key, which is not part of this program, so
    // no licence is accepted here and no feature is licensed: the features that
    // need one (eCert validation) are refused.
    //==============================================================================
    public static class LicenseData
    {
        [Flags]
        public enum Feature
        {
            None = 0,
            Calibration = 1
        }

        public static Feature LicensedFeatures
        {
            get
            {
                try
                {
                    using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(CALVERENRegistry.CALVERENRegistry.szKeyPath))
                    {
                        if (key != null && key.GetValue("License") != null)
                        {
                            ExceptionLog.ExceptionLog.Instance.Write("LicenseData.LicensedFeatures: the installed licence can't be checked here and is not accepted");
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("LicenseData.LicensedFeatures", ex);
                }
                return Feature.None;
            }
        }
    }
}
