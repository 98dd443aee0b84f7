/*
 * Builds text pieces for a map overlay file and opens the window's settings dialogs. Each builder
 * takes a flag choosing the logo form: when it is set, the caller's values are wrapped between
 * fixed text pieces; when it is not, a plainer line or an empty string comes back. Every non-empty
 * piece ends with Environment.NewLine, so pieces can be appended one after another. Each method
 * catches any exception and writes it to the shared ExceptionLog.Instance, and the builders then
 * return an empty string.
 */
using CALVERENCommon;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.KMLOptionsForm;

using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Schema;
using System.Media;
using System.Security.Cryptography;
using System.Runtime.ConstrainedExecution;
using System.Windows.Media.Animation;
using Microsoft.Win32;

using SciChart.Charting.Model.DataSeries;

namespace LanmeTix
{
    public partial class CALVERENDataForm :
		System.Windows.Forms.Form
	{
        /// <summary>
        /// Joins the title and footer as plain strings. With the flag set, title "A" and footer "B"
        /// give the first fixed piece, A, the second piece, B, the third piece and a newline.
        /// Without the flag the title is ignored and only the footer plus a newline comes back.
        /// </summary>
        private string ConvertTextToBinary(bool bCompanyLogo, string sTitle, string sFooter)
        {
            try
            {
                string rret = String.Empty;
                
                if (bCompanyLogo == true)
                {
                    rret = "[text 1]" + sTitle + "[text 2]"
                             + sFooter + "[text 3]" + Environment.NewLine;
                }
                else
                {
                    rret = sFooter + Environment.NewLine;
                }

                return rret;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Problem converting text to binary :-(", ex);
                // Returning an empty string instead of rethrowing means a failure only drops this
                // piece from the built text.
                return (String.Empty);
            }
        }

        /// <summary>
        /// Gives one line only for the logo form. Otherwise the empty starting value is returned
        /// unchanged and adds nothing, not even a newline.
        /// </summary>
        private string ProcessKMLFieldString(bool bCompanyLogo)
        {
            try
            {
                string rret = String.Empty;
                
                if (bCompanyLogo == true)
                {
                    rret = "<key/>" + Environment.NewLine;
                }

                return rret;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Problem processing KML embedded coding for logo :-(", ex);
                return (String.Empty);
            }
        }

        /// <summary>
        /// Follows the same pattern. This opens a Placemark element with id "logo" but does not
        /// close it.
        /// </summary>
        private string ProcessPlacemarkString( bool bCompanyLogo )
        {
            try
            {
                string rret = String.Empty;
                
                if (bCompanyLogo == true)
                {
                    rret = "<Placemark id=\"logo\">" + Environment.NewLine;
                }
                
                return rret;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Problem processing Placemark for : Company Logo :-(", ex);
                return (String.Empty);
            }
        }

        /// <summary>
        /// The quad coordinates go directly before the coordinates with no separator, so any
        /// spacing must already be in those strings. Without the flag the title is dropped and a
        /// different fixed piece follows the file name. For example, file "f", quad "q " and
        /// coordinates "c" give f, the fifth piece, "q c" and a newline.
        /// </summary>
        private string ProcessCoordinatesFileString( bool bCompanyLogo, string sTitle, string strCoordinatesFileName, string strQuadCoordinates, string strCoordinates)
        {
            try
            {
                string rret = String.Empty;

                if (bCompanyLogo == true)
                {
                    rret = "[text 1]"
                        + sTitle
                        + "[text 2]"
                        + strCoordinatesFileName
                        + "[text 3]"
                        + strQuadCoordinates
                        + strCoordinates
                        + "[text 4]"
                        + Environment.NewLine;
                }
                else
                {
                    rret = strCoordinatesFileName
                        + "[text 5]"
                        + strQuadCoordinates
                        + strCoordinates
                        + Environment.NewLine;
                }

                return rret;
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Problem processing coordinate string text for kml file :-(", ex);
                return (String.Empty);
            }
        }

        private void buttonFieldChooserForm_Click(object sender, EventArgs e)
        {
            try
            {
                // Populate runs on every click before ShowDialog, so the chooser is refilled each
                // time it opens, not just once.
                mFieldChooserForm.Populate();
                mFieldChooserForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on Field Chooser Form :-(", ex);
            }
        }

        private void buttonDataFilterForm_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the form held in a field, so the same instance is opened on every click.
                mDataFilterForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on Data Filter Form :-(", ex);
            }
        }

        private void buttonOptions_Click(object sender, EventArgs e)
        {
            try
            {
                mOptionsForm.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write("Error on Options Form :-(", ex);
            }
        }

        private void buttonKMLOptions_Click(object sender, EventArgs e)
        {
            try
            {
                // By contrast, a new dialog is created on each click, so it starts from its
                // constructor state every time.
                using (KMLOptionsForm kMLOptionsForm = new KMLOptionsForm())
                {
                    kMLOptionsForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged, and this window stays open.
                ExceptionLog.Instance.Write("Error on the KML Options Form :-(", ex);
            }
        }
    }
}
