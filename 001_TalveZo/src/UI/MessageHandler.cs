using IxraTor.API;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TalveZo.CADCommands;

namespace TalveZo.UI
{
    /// <summary>
    /// Hidden window that receives the helper browser's WM_COPYDATA results and hands each to the
    /// command class written for it; it also owns the add-in's dialogs.
    /// </summary>
    public class MessageHandler : Form
    {
        internal const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// The helper window's handle, from its "hwnd:" message.
        /// </summary>
        public static IntPtr browserHandle = IntPtr.Zero;

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        internal struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        /// <summary>
        /// The helper's fixed layout: 4096 UTF-16 characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct MyStruct
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024 * 4)]
            public string Message;
        }

        public MessageHandler()
        {
            CreateHandle();
        }

        /// <summary>
        /// Sends text to the helper window, in the layout it reads.
        /// </summary>
        public static void sendMessage(string message)
        {
            MyStruct myStruct = new MyStruct { Message = message };
            int size = Marshal.SizeOf(myStruct);
            IntPtr pointer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(myStruct, pointer, false);
                COPYDATASTRUCT cds = new COPYDATASTRUCT { cbData = size, lpData = pointer };
                SendMessage(browserHandle, WM_COPYDATA, IntPtr.Zero, ref cds);
            }
            finally
            {
                Marshal.FreeHGlobal(pointer);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                if (cds.cbData == Marshal.SizeOf(typeof(MyStruct)))
                {
                    OnResult(((MyStruct)Marshal.PtrToStructure(cds.lpData, typeof(MyStruct))).Message);
                }
            }
            base.WndProc(ref m);
        }

        private static void OnResult(string message)
        {
            if (message.StartsWith("hwnd:"))
            {
                browserHandle = new IntPtr(Convert.ToInt64(message.Substring(5)));
                return;
            }
            if (!message.StartsWith("{"))
            {
                // "Close" (cancelled) and "close:" (window gone) carry no result.
                return;
            }
            ResultsWithStatusCode<JObject> result = JsonConvert.DeserializeObject<ResultsWithStatusCode<JObject>>(message);
            if (result.Status != IxraTor.Enums.StatusCode.SUCCESS || result.Data == null)
            {
                return;
            }
            switch (result.Message)
            {
                case "Login":
                    ClsLoginLogout.onLogInSuccess(result.Data.ToObject<Login>().TokenId);
                    break;
                case "SelectProject":
                    ClsSelectProject.onProjectSelection(result.Data.ToObject<Project>());
                    break;
                case "OpenFile":
                    ClsOpenFile.onAfterFileSelection(result.Data.ToObject<ItemDetails>());
                    break;
                case "SaveAs":
                    FileSaveAs saveAs = result.Data.ToObject<FileSaveAs>();
                    ClsSaveAs.onSaveAsResult(saveAs.folderId, saveAs.fileName);
                    break;
            }
        }
    }
}
