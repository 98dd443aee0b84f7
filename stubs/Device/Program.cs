// Stand-in for the USB locator/PCM unit, answering its command protocol over TCP on 127.0.0.1.
// "Plugged in" means this program is listening. It serves one client at a time and waits for the
// next when the client goes; it shows one line per command (command, name, status).
//
//   mono Device.exe [--port 5750] [--state device-state.txt] [--serial PCM-700123] [--product 1]
//
// --serial and --product are used only when the state file is made (a fresh unit). Ends with
// Ctrl+C or when killed.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Device
{
    public static class Program
    {
        public const int nDefaultPort = 5750;
        public const string szDefaultSerial = "PCM-700123";

        public static int Main(string[] args)
        {
            int nPort = nDefaultPort;
            string szStateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device-state.txt");
            string szSerial = szDefaultSerial;
            uint u32Product = 1;
            bool bUsage = args.Length % 2 != 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": nPort = int.Parse(args[i + 1]); break;
                    case "--state": szStateFile = args[i + 1]; break;
                    case "--serial": szSerial = args[i + 1]; break;
                    case "--product": u32Product = uint.Parse(args[i + 1]); break;
                    default: bUsage = true; break;
                }
            }
            if (bUsage)
            {
                Console.Error.WriteLine("usage: Device.exe [--port 5750] [--state FILE] [--serial " + szDefaultSerial + "] [--product 1]");
                return 2;
            }

            DeviceState state = new DeviceState(szStateFile);
            if (File.Exists(szStateFile))
            {
                state.Load();
            }
            else
            {
                state.Seed(szSerial, u32Product);
                state.Save();
                Console.WriteLine("New unit " + szSerial + ", product " + u32Product);
            }
            Unit unit = new Unit(state);

            TcpListener listener = new TcpListener(IPAddress.Loopback, nPort);
            listener.Start();
            Console.WriteLine("Device stand-in listening on 127.0.0.1:" + nPort + ", state file " + Path.GetFullPath(szStateFile));
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.NoDelay = true;
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " client connected");
                    unit.Serve(client.GetStream());
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " client gone");
                }
            }
        }
    }
}
