// Stand-in piece shared by the host stand-ins: runs the host under its own process name, in an
// application domain whose settings file is the add-in folder's AutoDeskPlugin.dll.config (Mono reads
// no other), with the host's own assembly answering for its API and the host's folder for what the
// add-in's lacks. Not the hosts' own code.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace HostStandIn
{
    public static class HostDomain
    {
        [System.Runtime.InteropServices.DllImport("libc")]
        private static extern int link(string existing, string newPath);

        /// <summary>
        /// True when the caller runs in the add-in's domain; otherwise runs the host's Main there
        /// and returns false once it has ended.
        /// </summary>
        public static bool Enter(string addIn, string[] args)
        {
            var host = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            if (AppDomain.CurrentDomain.FriendlyName == "add-in host")
            {
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
                {
                    var name = new AssemblyName(e.Name).Name;
                    var file = Path.Combine(Path.GetDirectoryName(host.Location), name + ".dll");
                    return name == host.GetName().Name ? host : File.Exists(file) ? Assembly.LoadFrom(file) : null;
                };
                return true;
            }
            // Programs look a running host up by its process name, which Mono takes from the runtime's
            // file: the host runs under a link to the runtime that bears the host's name (acad, Revit).
            var runtime = Process.GetCurrentProcess().MainModule.FileName;
            if (Path.GetFileName(runtime) != host.GetName().Name)
            {
                var named = Path.Combine(Path.GetTempPath(), "host-runtime-" + Environment.UserName, host.GetName().Name);
                if (!File.Exists(named))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(named));
                    if (link(runtime, named) != 0)
                        File.Copy(runtime, named);
                }
                var hosted = Process.Start(new ProcessStartInfo(named, string.Join(" ", new[] { host.Location }.Concat(args).Select(a => "\"" + a + "\""))) { UseShellExecute = false });
                hosted.WaitForExit();
                return false;
            }
            var folder = Path.GetDirectoryName(Path.GetFullPath(addIn));
            var setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "AutoDeskPlugin.dll.config") };
            AppDomain.CreateDomain("add-in host", null, setup).ExecuteAssembly(host.Location, args);
            return false;
        }
    }
}
