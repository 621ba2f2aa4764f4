/*
 * Names three window operations: minimize, maximize and restore.
 */
namespace BREWTools.UITest.Common
{
    public enum WindowState
    {
        /// <summary>
        /// Value 0, so default(WindowState) is this member.
        /// </summary>
        MinimizeWindow,
        MaximizeWindow,
        RestoreWindow,
    }
}
