// Stand-in piece for Windows' message delivery, used by each stand-in that lives in a process
// with windows: polls the spool folder that libuser32.so's SendMessage(WM_COPYDATA) writes to and
// hands each message for one of this process's windows to its WndProc, on the UI thread, with a
// COPYDATASTRUCT in this process's memory. Not the operating system's own code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Win32
{
    public static class CopyDataSpool
    {
        private const int WM_COPYDATA = 0x004A;
        private static Timer timer;

        public static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("USER32_SPOOL");
                return string.IsNullOrEmpty(root) ? "/tmp/user32-spool" : root;
            }
        }

        /// <summary>Starts polling; call once on the UI thread.</summary>
        public static void Start()
        {
            if (timer != null)
                return;
            timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => Deliver();
            timer.Start();
        }

        public static void Deliver()
        {
            if (!Directory.Exists(Root))
                return;
            foreach (var dir in Directory.GetDirectories(Root))
            {
                // SendMessage returns only once the window has the message; one that no window took
                // in time had no receiver, and must not reach a later window given the same handle.
                foreach (var stale in Directory.GetFiles(dir, "*.msg").Where(f => File.GetLastWriteTimeUtc(f) < DateTime.UtcNow.AddSeconds(-10)))
                    File.Delete(stale);
                if (!long.TryParse(Path.GetFileName(dir), out var handle) || handle == 0)
                    continue;
                var hwnd = new IntPtr(handle);
                var control = Control.FromHandle(hwnd);
                object target = control ?? (object)NativeWindow.FromHandle(hwnd);
                if (target == null)
                    continue;
                foreach (var file in Directory.GetFiles(dir, "*.msg").OrderBy(f => f))
                {
                    var bytes = File.ReadAllBytes(file);
                    File.Delete(file);
                    Dispatch(target, hwnd, bytes);
                }
            }
        }

        private static void Dispatch(object target, IntPtr hwnd, byte[] bytes)
        {
            long wParam = BitConverter.ToInt64(bytes, 0);
            long dwData = BitConverter.ToInt64(bytes, 8);
            int cbData = BitConverter.ToInt32(bytes, 16);
            IntPtr data = Marshal.AllocHGlobal(Math.Max(cbData, 1));
            IntPtr cds = Marshal.AllocHGlobal(IntPtr.Size * 3);
            try
            {
                Marshal.Copy(bytes, 20, data, cbData);
                Marshal.WriteIntPtr(cds, 0, new IntPtr(dwData));
                Marshal.WriteInt32(cds, IntPtr.Size, cbData);
                Marshal.WriteIntPtr(cds, IntPtr.Size * 2, data);
                var message = Message.Create(hwnd, WM_COPYDATA, new IntPtr(wParam), cds);
                var wndProc = target.GetType().GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
                wndProc.Invoke(target, new object[] { message });
            }
            finally
            {
                Marshal.FreeHGlobal(cds);
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
