using System;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using NUnit.Framework.Interfaces;

[assembly: Tests.FinalizeBetweenTests]

namespace Tests
{
    //==============================================================================
    // Mono's libgdiplus is not safe when the finalizer thread frees the fonts of
    // forms a test left behind while the next test draws (a native double free
    // that kills the test host): those finalizers run between the tests
    //==============================================================================
    [AttributeUsage(AttributeTargets.Assembly)]
    public class FinalizeBetweenTestsAttribute : Attribute, ITestAction
    {
        public ActionTargets Targets { get { return ActionTargets.Test; } }

        public void BeforeTest(ITest test)
        {
        }

        public void AfterTest(ITest test)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    //==============================================================================
    // Points the suite's data folder at a fresh temporary folder for the test run
    // and puts the user's own setting back afterwards
    //==============================================================================
    [SetUpFixture]
    public class Setup
    {
        public static string DataFolder;
        private object mPreviousDataFolder;

        [OneTimeSetUp]
        public void PointDataFolderAtTemp()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "CALVERENTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(DataFolder);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                mPreviousDataFolder = key.GetValue("DataFolder");
                key.SetValue("DataFolder", DataFolder);
            }
        }

        [OneTimeTearDown]
        public void RestoreDataFolder()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.szKeyPath))
            {
                if (mPreviousDataFolder == null)
                    key.DeleteValue("DataFolder", false);
                else
                    key.SetValue("DataFolder", mPreviousDataFolder);
            }
        }
    }
}
