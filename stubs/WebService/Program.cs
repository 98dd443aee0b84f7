// Stand-in for the suite's web service, which can't be had: a small working replacement that
// listens on 127.0.0.1 and keeps what the program sends (users, messages, extended-warranty and
// log records) in one plain data file, from which it also serves the system, version, menu,
// marker and marker-mode records a person writes there. It seeds no users and no eCert credits.
//
//   mono WebService.exe [--url http://127.0.0.1:8731/] [--data WebServiceData.txt]
//
// Wire protocol: an HTTP POST of form fields, "Call" naming the call plus its arguments; the
// answer is form fields too (see Calls.cs). Ends with Ctrl+C or when killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WebService
{
    public static class Program
    {
        public const string szDefaultURL = "http://127.0.0.1:8731/";
        public const string szDefaultDataFile = "WebServiceData.txt";

        public static int Main(string[] args)
        {
            string szURL = szDefaultURL;
            string szDataFile = szDefaultDataFile;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--url")
                {
                    szURL = args[i + 1].EndsWith("/") ? args[i + 1] : args[i + 1] + "/";
                }
                else if (args[i] == "--data")
                {
                    szDataFile = args[i + 1];
                }
            }
            if (args.Length % 2 != 0)
            {
                Console.Error.WriteLine("usage: WebService.exe [--url " + szDefaultURL + "] [--data " + szDefaultDataFile + "]");
                return 2;
            }

            DataFile data = new DataFile(szDataFile);
            if (!File.Exists(szDataFile))
            {
                data.Load();
                data.Save();
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(szURL);
            listener.Start();
            Console.WriteLine("Web service replacement listening on " + szURL + ", data file " + Path.GetFullPath(szDataFile));

            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Serve(context, data);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + ex);
                    try
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                        // the client has gone
                    }
                }
            }
        }

        //===========================================================================
        // Answer one request: read the data file, run the call, write the file back
        // if the call changed it
        //===========================================================================
        private static void Serve(HttpListenerContext context, DataFile data)
        {
            if (context.Request.HttpMethod != "POST")
            {
                context.Response.StatusCode = 405;
                context.Response.Close();
                return;
            }
            string szBody;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                szBody = reader.ReadToEnd();
            }

            data.Load();
            Calls call = new Calls(data, ParseForm(szBody));
            call.Run();
            if (call.mbChanged)
            {
                data.Save();
            }
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + call.Name + " -> " + call.Answer[0].Value);

            StringBuilder answer = new StringBuilder();
            foreach (KeyValuePair<string, string> field in call.Answer)
            {
                if (answer.Length > 0)
                {
                    answer.Append('&');
                }
                answer.Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString());
            context.Response.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static Dictionary<string, List<string>> ParseForm(string szBody)
        {
            Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();
            foreach (string szPair in szBody.Split('&'))
            {
                if (szPair.Length == 0)
                {
                    continue;
                }
                int nEquals = szPair.IndexOf('=');
                string szName = WebUtility.UrlDecode(nEquals < 0 ? szPair : szPair.Substring(0, nEquals));
                string szValue = nEquals < 0 ? string.Empty : WebUtility.UrlDecode(szPair.Substring(nEquals + 1));
                if (!fields.ContainsKey(szName))
                {
                    fields[szName] = new List<string>();
                }
                fields[szName].Add(szValue);
            }
            return fields;
        }
    }
}
