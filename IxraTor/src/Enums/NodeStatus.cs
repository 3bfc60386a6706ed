/*
 * Node change states, numbered 0 (New) through 5 (Edited).
 */
namespace IxraTor.Enums
{
    public enum NodeStatus
    {
        New, Updated, Removed, None, Added, Edited
    }
}
