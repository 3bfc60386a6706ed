namespace CefSharpApp.UI
{
    /// <summary>
    /// Modifier keys of RegisterHotKey, with their Windows values.
    /// </summary>
    public enum Keymodifier
    {
        Control = 0x0002
    }
}
