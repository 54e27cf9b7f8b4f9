/*
 * Opens the window on a session read from "<first argument>.json", by default session.json in the
 * working directory, or on a new session when no such file exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var code = args.Length > 0 ? args[0] : "session";
            var file = code + ".json";
            var session = File.Exists(file)
                ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(file))
                : new AppSession(code, code, new AppSettings());
            Application.Run(new FrmDrariDex(session));
        }
    }
}
