using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Stands where a host window stands: receives the helper's WM_COPYDATA (delivered from the
    /// spool as in every windowed process) and keeps each message's size and text.
    /// </summary>
    public class HostWindow : Form
    {
        public readonly List<(int Size, string Text)> Received = new List<(int, string)>();

        public HostWindow()
        {
            CreateHandle();
            Environment.SetEnvironmentVariable("USER32_SPOOL", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "spool-" + Guid.NewGuid().ToString("N")));
        }

        public List<string> Texts()
        {
            Win32.CopyDataSpool.Deliver();
            return Received.Select(r => r.Text).ToList();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x004A)
            {
                int size = Marshal.ReadInt32(m.LParam, IntPtr.Size);
                Received.Add((size, Marshal.PtrToStringUni(Marshal.ReadIntPtr(m.LParam, IntPtr.Size * 2))));
            }
            base.WndProc(ref m);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int[] copyData);

        /// <summary>Sends text in a COPYDATASTRUCT of the given byte size, as another program might.</summary>
        public static void Send(IntPtr target, string text, int size)
        {
            var data = Marshal.AllocHGlobal(size);
            try
            {
                var bytes = new byte[size];
                System.Text.Encoding.Unicode.GetBytes(text).Take(size).ToArray().CopyTo(bytes, 0);
                Marshal.Copy(bytes, 0, data, size);
                long pointer = data.ToInt64();
                SendMessage(target, 0x004A, IntPtr.Zero, new[] { 0, 0, size, 0, (int)pointer, (int)(pointer >> 32) });
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>
        /// Answers every modal dialog as a user would: notes its title and presses the button with
        /// the given text (OK on message boxes), or closes it.
        /// </summary>
        public static IDisposable AnswerDialogs(List<string> seen, string press = "OK")
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    seen.Add(dialog.Text);
                    var button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == press || b.Text == "OK");
                    if (button != null)
                        button.PerformClick();
                    else
                        dialog.Close();
                }
            };
            timer.Start();
            return timer;
        }
    }
}
