/*
 * Names the stages of a user action flow as an enum, with explicit values up to 6.
 */
namespace IxraTor.Enums
{
    /// <summary>
    /// Stage of the user action flow.
    /// </summary>
    public enum ActionPharse
    {
        FirstCall = 0,
        LoginTokenId = 1,
        OpenFile = 2, 
        SaveAs=3,
        OpenIQSketch = 4,
        ExportPDF = 5,
        ActionSelectedProject = 6,
        /// <summary>
        /// These continue implicitly from 7, so None is 7 and ProjectChange is 17; inserting a
        /// member earlier shifts every later value.
        /// </summary>
        None, Login, SelectProject, SelectFile, IQSketch, Extract_2D, Select2DOptions, ReLogin, InitContent, Save, ProjectChange
      
    }
}
