/*
 * Makes buttons and radio buttons click themselves when the pointer rests on them, so no physical
 * click is needed. AdvancedCursors loads cursor files through the user32 LoadCursorFromFile call
 * and caches one Cursor per file name. On mouse enter, each control records the time, arms a flag
 * and shows the loaded cursor. The first qualifying mouse event at least 1.2 seconds after entry
 * then calls PerformClick once, disarms the flag and restores the default cursor. For the radio
 * button, that event can be a move, a leave or a hover; for the button, it can only be a move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing; 

namespace LeapMotionTest
{
    public class AdvancedCursors
    {
       
        [DllImport("User32.dll", EntryPoint = "LoadCursorFromFile")]
        static extern IntPtr LoadCursorFromFile(string str);

        // A Cursor made from a handle does not own it, so each file's cursor is loaded once and
        // reused.
        static readonly Dictionary<string, Cursor> cursors = new Dictionary<string, Cursor>();

        /// <summary>
        /// A cached cursor is returned straight away. Otherwise the file is loaded, and a zero
        /// handle means the load failed, so an ApplicationException is thrown. Only successful
        /// loads are cached, so a failing file name is retried on every call.
        /// </summary>
        public static Cursor Create  (string filename)
        {
            Cursor cursor;
            if (cursors.TryGetValue(filename, out cursor))
                return cursor;
            IntPtr hCurs = AdvancedCursors.LoadCursorFromFile(filename);
            if (!IntPtr.Zero.Equals(hCurs))
                return cursors[filename] = new Cursor(hCurs);
            throw new ApplicationException(
               "Could not create cursor from file " + filename); 
        }
    }
    /// <summary>
    /// Checks for a dwell click from three events, so the click can fire even when the pointer
    /// leaves the control or stops moving.
    /// </summary>
    public class RadioButtonLeapMotion : RadioButton
    {
        /// <summary>
        /// Time of the most recent mouse enter, which starts the 1.2 second dwell.
        /// </summary>
        private DateTime btnEnterDate;
        /// <summary>
        /// Set on enter and cleared after the click, so each entry produces at most one click.
        /// </summary>
        private bool btnEnterFlag;

        public RadioButtonLeapMotion()
            : base()
        {
            ForeColor = Color.Blue;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            btnEnterDate = DateTime.Now;
            btnEnterFlag = true;
            // An exception from Create is not caught here, so a missing cursor file surfaces from
            // the mouse-enter handler.
            this.Cursor = LeapMotionTest.AdvancedCursors.Create("cur1021.ani");//用自定义的光标文件名要是你本地的文件 
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Enter at t=0 and leave at t=1.5 s: the click fires as the pointer leaves. Leave at
            // t=0.8 s: nothing happens, and the next enter resets the time anyway.
            if ((DateTime.Now - btnEnterDate).TotalSeconds >= 1.2 && btnEnterFlag)
            {
                btnEnterDate = DateTime.Now;
                btnEnterFlag = false;
                PerformClick(); //模拟触发鼠标点击
                this.Cursor = System.Windows.Forms.Cursors.Default;

            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((DateTime.Now - btnEnterDate).TotalSeconds >= 1.2 && btnEnterFlag)
            {
                btnEnterDate = DateTime.Now;
                btnEnterFlag = false;
                PerformClick(); //模拟触发鼠标点击
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Hover is raised after the pointer has rested for a while, so a still pointer can still
        /// trigger the click here once 1.2 s have passed.
        /// </summary>
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
            if ((DateTime.Now - btnEnterDate).TotalSeconds >= 1.2 && btnEnterFlag)
            {
                btnEnterDate = DateTime.Now;
                btnEnterFlag = false;
                PerformClick(); //模拟触发鼠标点击
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }

    public class ButtonLeapMotion : Button
    {
        private DateTime btnEnterDate;
        private bool btnEnterFlag;

        public ButtonLeapMotion()
            : base()
        {
            ForeColor = Color.Blue;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            btnEnterDate = DateTime.Now;
            btnEnterFlag = true;
            this.Cursor = LeapMotionTest.AdvancedCursors.Create("cur1021.ani");//用自定义的光标文件名要是你本地的文件 
        }


        /// <summary>
        /// Leaving only runs the base handler and keeps the flag armed, so for this button the
        /// click comes only from a mouse move after the 1.2 s dwell.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if ((DateTime.Now - btnEnterDate).TotalSeconds >= 1.2 && btnEnterFlag)
            {
                btnEnterDate = DateTime.Now;
                btnEnterFlag = false;
                PerformClick(); //模拟触发鼠标点击
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
