/*
 * Checks the main window's message pad and log file, and the About box's version list. Field and
 * Call reach private members by name and are used by the other fixtures as well. Shown renders a
 * date as the pages do, so the asserts follow the registry's date format.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ValtaVan;
using ValtaVan.SystemMessageData;

namespace Tests
{
    //==============================================================================
    // ValtaVan's main window, message pad and About box
    //==============================================================================
    [TestFixture]
    public class ValtaVanTests
    {
        public static object Field(object owner, string szName)
        {
            // GetField returns null for an unknown name, so a wrong or renamed name ends in a
            // NullReferenceException here.
            return owner.GetType().GetField(szName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string szName, params object[] args)
        {
            // An unknown name ends in a NullReferenceException, an overloaded name makes GetMethod
            // throw AmbiguousMatchException, and an exception from the method itself comes wrapped
            // in TargetInvocationException.
            return owner.GetType().GetMethod(szName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        // A date as the pages show it: in the registry's date format (by default the culture's order)
        public static string Shown(byte day, byte month, short year)
        {
            return new CALVERENCommon.CommonData.Date(day, month, year).ConvertDateToString(CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.GetDateFormat());
        }

        [Test]
        public void MessagePadAndLogFileShowWhatSytemMessageDataWrites()
        {
            using (ValtaVanForm form = new ValtaVanForm())
            {
                // The text and the divider go through the shared instance; the form's pad shows
                // both, and both are written to the log file.
                SytemMessageData.Instance.Text("Unit read", SytemMessageData.Message.Warning);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Warning);

                RichTextBox pad = (RichTextBox)Field(form, "mMessagePad");
                // The divider follows the text on the next line.
                StringAssert.Contains("Unit read" + Environment.NewLine + "--------------------------------", pad.Text);
                string szLog = File.ReadAllText(Setup.DataFolder + "SystemMessageLog.sml");
                StringAssert.Contains("Unit read", szLog);
                StringAssert.Contains("--------------------------------", szLog);
            }
        }

        [Test]
        public void AboutListsEachVersionFileAndSurvivesAMalformedOne()
        {
            string szFolder = Setup.DataFolder + "about" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(szFolder + "sub");
            File.WriteAllText(szFolder + "sub" + Path.DirectorySeparatorChar + "Locator.version",
                "Product=Locator\nMajor=1\nMinor=2\nDate=2026-03-04\nDescription=Firmware\n");
            // Major is not a number, so this file is malformed.
            File.WriteAllText(szFolder + "Broken.version", "Product=Broken\nMajor=one\n");
            try
            {
                using (ValtaVan.AboutForm.AboutForm about = new ValtaVan.AboutForm.AboutForm())
                {
                    Call(about, "LoadDetailsFromBuildFiles");
                    ListView list = (ListView)Field(about, "lst_VersionDetails");
                    ListViewItem locator = null;
                    foreach (ListViewItem item in list.Items)
                    {
                        if (item.Text == "Locator")
                            locator = item;
                        Assert.AreNotEqual("Broken", item.Text, "a malformed file is not taken in part");
                    }
                    Assert.IsNotNull(locator);
                    // The version is Major and Minor joined by a dot, and the Date line is shown
                    // in the registry's date format.
                    Assert.AreEqual("1.2", locator.SubItems[1].Text);
                    Assert.AreEqual(Shown(4, 3, 2026), locator.SubItems[2].Text);
                    Assert.AreEqual("Firmware", locator.SubItems[3].Text);
                }
            }
            finally
            {
                // The folder is removed even when an assert fails.
                Directory.Delete(szFolder, true);
            }
        }
    }
}
