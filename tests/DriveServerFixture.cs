using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
    internal static class WinFormsStart
    {
        /// <summary>
        /// Mono's WinForms opens its display once, on first use; a test thread does that when the
        /// tests load, before the finalizer thread can (from a timer), where it fails.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Start() => new System.Windows.Forms.Control().Dispose();
    }

    /// <summary>Starts the drive service stand-in on BaseUrl's port with a fresh data folder, and stops it.</summary>
    public class DriveServerFixture : IDisposable
    {
        private readonly Process server;
        /// <summary>The first project a new data folder holds.</summary>
        public static readonly IxraTor.API.Project Tower = new IxraTor.API.Project { ProjectId = 1, ProjectUId = "P-0001", ProjectName = "Tower", NavigateURL = "localhost:44380" };

        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "drive-" + Guid.NewGuid().ToString("N"));

        public DriveServerFixture()
        {
            var dll = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "stubs", "DriveServer", "bin", "Debug", "DriveServer.dll"));
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" \"{DataFolder}\"") { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try { Get("https://localhost:44380/"); return; }
                catch (Exception) { Thread.Sleep(200); }
            }
            throw new Exception("drive service did not start");
        }

        public static string Get(string url)
        {
            using (var client = new HttpClient())
                return client.GetStringAsync(url).Result;
        }

        /// <summary>Signs in as the login page's link does and returns the issued token.</summary>
        public string SignIn() =>
            Regex.Match(Get(IxraTor.API.WebAPI.GetLoginUrl()), @"loginSuccess\(&#39;([0-9a-f]+)&#39;\)").Groups[1].Value;

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }

    [CollectionDefinition("drive")]
    public class DriveCollection : ICollectionFixture<DriveServerFixture> { }
}
