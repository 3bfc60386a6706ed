/*
 * Drawing kinds; WebAPI sends a member's name, for example "Revit", to the server.
 */
namespace IxraTor.Enums
{
    public enum DrawingType
    {
        BIM,
        Drawings,
        Drawing, Model, Revit
    }
}
