using IxraTor.API;
using IxraTor.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace IxraTor
{
    /// <summary>
    /// The helper browser's WM_COPYDATA layout, for the add-ins' message windows: 4096 UTF-16
    /// characters in a fixed block.
    /// </summary>
    public static class BrowserMessage
    {
        public const int WM_COPYDATA = 0x004A;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CopyDataMessage
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 * 4)]
            public string Message;
        }

        /// <summary>
        /// The text of a WM_COPYDATA's lParam, or null when its size is not the helper's layout.
        /// </summary>
        public static string Read(IntPtr lParam)
        {
            COPYDATASTRUCT cds = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
            if (cds.cbData != Marshal.SizeOf(typeof(CopyDataMessage)))
                return null;
            return ((CopyDataMessage)Marshal.PtrToStructure(cds.lpData, typeof(CopyDataMessage))).Message;
        }

        /// <summary>
        /// The successful result in a helper message; null for "hwnd:&lt;handle&gt;" (kept in
        /// browserHandle), "Close" (cancelled), "close:" (window gone: browserHandle back to zero)
        /// and unsuccessful results.
        /// </summary>
        public static ResultsWithStatusCode<JObject> ParseResult(string message, ref IntPtr browserHandle)
        {
            if (message.StartsWith("hwnd:"))
            {
                browserHandle = new IntPtr(Convert.ToInt64(message.Substring(5)));
                return null;
            }
            if (message.StartsWith("close:"))
            {
                browserHandle = IntPtr.Zero;
                return null;
            }
            if (!message.StartsWith("{"))
                return null;
            ResultsWithStatusCode<JObject> result = JsonConvert.DeserializeObject<ResultsWithStatusCode<JObject>>(message);
            return result.Status == StatusCode.SUCCESS && result.Data != null ? result : null;
        }

        /// <summary>
        /// Sends text to the helper window, in the layout it reads.
        /// </summary>
        public static void Send(IntPtr hWnd, string message)
        {
            CopyDataMessage copyDataMessage = new CopyDataMessage { Message = message };
            int size = Marshal.SizeOf(copyDataMessage);
            IntPtr pointer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(copyDataMessage, pointer, false);
                COPYDATASTRUCT cds = new COPYDATASTRUCT { cbData = size, lpData = pointer };
                SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(pointer);
            }
        }
    }

    /// <summary>
    /// An add-in's hidden window for the helper browser: it keeps the helper window's handle from
    /// its "hwnd:" message and hands each successful result to OnResult.
    /// </summary>
    public abstract class BrowserMessageWindow : Form
    {
        /// <summary>
        /// The helper window's handle, from its "hwnd:" message.
        /// </summary>
        public static IntPtr browserHandle = IntPtr.Zero;

        protected BrowserMessageWindow()
        {
            CreateHandle();
        }

        /// <summary>
        /// Sends text to the helper window, in the layout it reads.
        /// </summary>
        public static void sendMessage(string message)
        {
            BrowserMessage.Send(browserHandle, message);
        }

        protected abstract void OnResult(ResultsWithStatusCode<JObject> result);

        protected override void WndProc(ref Message m)
        {
            string message = m.Msg == BrowserMessage.WM_COPYDATA ? BrowserMessage.Read(m.LParam) : null;
            ResultsWithStatusCode<JObject> result = message == null ? null : BrowserMessage.ParseResult(message, ref browserHandle);
            if (result != null)
            {
                OnResult(result);
            }
            base.WndProc(ref m);
        }
    }
}
