/*
 * Entry point that reads the launch arguments, picks the start URL and the action, and then runs
 * the browser form as the message loop. args[0] is the host window handle, args[1] the drawing
 * type and args[2] an action name. Later slots hold the user token, project fields and extra
 * values for that action. With no arguments it opens the login page.
 */
using IxraTor;
using CefSharpApp.UI;
using IxraTor.API;
using IxraTor.Enums;
using System;
using System.Windows.Forms;

namespace CefSharpApp
{
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string url = String.Empty;
            if (args.Length > 0)
            {

                // Int32.Parse throws on a non-numeric handle. Any argument at all means args[1]
                // and args[2] must also be present, or indexing throws.
                Global.hostHwnd = new IntPtr(Int32.Parse(args[0]));
                // Any value other than Drawing is taken as Model.
                DrawingType drawingType = args[1] == DrawingType.Drawing.ToString() ? DrawingType.Drawing : DrawingType.Model;


                // args[2] names the step already done: None starts at login, and Login moves on to
                // SelectProject. The other names keep their own action, and an unknown name leaves
                // url empty.
                if (args[2].Trim() == ActionPharse.None.ToString())
                {
                    Global.ActionPharse = ActionPharse.Login;

                    url = WebAPI.GetLoginUrl();
                }
                else if (args[2].Trim() == ActionPharse.Login.ToString())
                {
                    Global.ActionPharse = ActionPharse.SelectProject;
                    url = WebAPI.GetProjectPickerUrl(args[3].Trim()); //user token
                }
                else if (args[2].Trim() == ActionPharse.OpenFile.ToString())
                {
                    Global.ActionPharse = ActionPharse.OpenFile;
                    Project project = new Project();
                    project.ProjectId = Int64.Parse(args[4].Trim());
                    project.ProjectUId = args[5].Trim();
                    project.NavigateURL = args[6].Trim();
                    url = WebAPI.OpenFileUI(args[3].Trim(),/*user token*/ project.ProjectUId, drawingType);
                }
                else if (args[2].Trim() == ActionPharse.SaveAs.ToString())
                {
                    Global.ActionPharse = ActionPharse.SaveAs;
                    Project project = new Project();
                    project.ProjectId = Int64.Parse(args[4].Trim());
                    project.ProjectUId = args[5].Trim();
                    project.NavigateURL = args[6].Trim();
                    url = WebAPI.getSaveAsUI(args[3].Trim(),/*user token*/ project.NavigateURL, project.ProjectUId, args[7].Trim(), args[8].Trim());
                }
                else if (args[2].Trim() == ActionPharse.Extract_2D.ToString())
                {
                    Global.ActionPharse = ActionPharse.Extract_2D;                  
                    url = WebAPI.GenerateSketchUrl(long.Parse(args[4].Trim()), args[5].Trim());

                    // The session id from args[3] and args[5] is needed before the project id
                    // lookup. Both values are later set as cookies by
                    // WebBrowser.initializeBrowser.
                    Global.ProjectSessionId = WebAPI.GetZoneSessionId(args[3].Trim(), args[5].Trim());
                    Global.ZoneProjectId = WebAPI.GetZoneProjectId(Global.ProjectSessionId,args[6].Trim());
                }

                IxraTor.CoreGlobal.WriteLog(args[2].Trim() + ">>" + url);

            }
            else
            {
                // With no arguments, hostHwnd stays zero, so messages are not addressed to any
                // particular host window.
                url = WebAPI.GetLoginUrl();
                IxraTor.CoreGlobal.WriteLog(">>" + url);
            }




            // The form must be built after Global is filled in, since its constructor reads
            // ActionPharse for the size and the zone ids for cookies.
            Global.webBrowser = new CefSharpApp.UI.WebBrowser(url);
            Application.Run(Global.webBrowser);  //main application loop
        }
    }
}
