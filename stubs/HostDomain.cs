// Stand-in piece shared by the host stand-ins: runs the host in an application domain whose settings
// file is the add-in folder's AutoDeskPlugin.dll.config (Mono reads no other), with the host's own
// assembly answering for its API and the host's folder for what the add-in's lacks. Not the hosts' own code.
using System;
using System.IO;
using System.Reflection;

namespace HostStandIn
{
    public static class HostDomain
    {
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
            var folder = Path.GetDirectoryName(Path.GetFullPath(addIn));
            var setup = new AppDomainSetup { ApplicationBase = folder, ConfigurationFile = Path.Combine(folder, "AutoDeskPlugin.dll.config") };
            AppDomain.CreateDomain("add-in host", null, setup).ExecuteAssembly(host.Location, args);
            return false;
        }
    }
}
