/*
 * Wraps user32 calls that move the system pointer and send left-button events.
 */
using System.Runtime.InteropServices;

namespace LeapMotionTest
{
    class MouseCursor
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool SetCursorPos(int x, int y);

        [DllImport("User32.Dll", EntryPoint = "mouse_event")]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        /// <summary>
        /// These match the Win32 mouse_event flag values for left and right button press and
        /// release.
        /// </summary>
        public const int MOUSEEVENTF_LEFTDOWN = 0x0002;
        public const int MOUSEEVENTF_LEFTUP = 0x0004;
        public const int MOUSEEVENTF_RIGHTDOWN = 0x0008;
        public const int MOUSEEVENTF_RIGHTUP = 0x0010;
        ///<summary>
        ///移动鼠标 
        ///</summary>
        ///<param name="x"> X坐标</param>
        ///<param name="y"> Y坐标</param>
        public static void MoveCursor(int x, int y)
        {
            SetCursorPos(x, y);
        }

        ///<summary>
        ///模拟鼠标点击 
        ///</summary>
        ///<param name="x"> X坐标</param>
        ///<param name="y"> Y坐标</param>
        public static void MouseClick(uint x, uint y)
        {
            // Both flags go in one call, so press and release are sent together. Without the move
            // or absolute flag, x and y are not used as a position, so the click lands wherever
            // the pointer currently is.
            mouse_event(MOUSEEVENTF_LEFTDOWN | MOUSEEVENTF_LEFTUP, x, y, 0, 0);  //鼠标单击
        }
    }
}
