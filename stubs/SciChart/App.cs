// Stand-in for SciChartExport.App, the WPF chart program 005_LanmeTix hands its battery series to
// (through Application.Properties "Current" and "Voltage"/"TotalVoltage"). That program is not in the
// repository: this is an empty WPF application with no window. It compiles against the .NET
// Framework reference assemblies; WPF is not there under mono, so it does not run here.
namespace SciChartExport
{
    public class App : System.Windows.Application
    {
    }
}
