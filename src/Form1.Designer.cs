namespace LeapMotionTest
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSketch = new System.Windows.Forms.Panel();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.labelHandRight = new System.Windows.Forms.Label();
            this.labelHandLeft = new System.Windows.Forms.Label();
            this.radioButtonThumbAndIndex = new LeapMotionTest.RadioButtonLeapMotion();
            this.radioButtonFocusAndSketch = new LeapMotionTest.RadioButtonLeapMotion();
            this.buttonExit = new LeapMotionTest.ButtonLeapMotion();
            this.SuspendLayout();
            // 
            // panelSketch
            // 
            this.panelSketch.BackColor = System.Drawing.Color.White;
            this.panelSketch.Location = new System.Drawing.Point(12, 12);
            this.panelSketch.Name = "panelSketch";
            this.panelSketch.Size = new System.Drawing.Size(600, 400);
            this.panelSketch.TabIndex = 0;
            this.panelSketch.Paint += new System.Windows.Forms.PaintEventHandler(this.panelSketch_Paint);
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Location = new System.Drawing.Point(12, 424);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.ReadOnly = true;
            this.textBoxStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxStatus.Size = new System.Drawing.Size(776, 124);
            this.textBoxStatus.TabIndex = 1;
            // 
            // labelHandRight
            // 
            this.labelHandRight.Location = new System.Drawing.Point(624, 140);
            this.labelHandRight.Name = "labelHandRight";
            this.labelHandRight.Size = new System.Drawing.Size(164, 40);
            this.labelHandRight.TabIndex = 2;
            // 
            // labelHandLeft
            // 
            this.labelHandLeft.Location = new System.Drawing.Point(624, 190);
            this.labelHandLeft.Name = "labelHandLeft";
            this.labelHandLeft.Size = new System.Drawing.Size(164, 40);
            this.labelHandLeft.TabIndex = 3;
            // 
            // radioButtonThumbAndIndex
            // 
            this.radioButtonThumbAndIndex.Location = new System.Drawing.Point(624, 12);
            this.radioButtonThumbAndIndex.Name = "radioButtonThumbAndIndex";
            this.radioButtonThumbAndIndex.Size = new System.Drawing.Size(164, 30);
            this.radioButtonThumbAndIndex.TabIndex = 4;
            this.radioButtonThumbAndIndex.Text = "Thumb and index";
            this.radioButtonThumbAndIndex.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // radioButtonFocusAndSketch
            // 
            this.radioButtonFocusAndSketch.Checked = true;
            this.radioButtonFocusAndSketch.Location = new System.Drawing.Point(624, 48);
            this.radioButtonFocusAndSketch.Name = "radioButtonFocusAndSketch";
            this.radioButtonFocusAndSketch.Size = new System.Drawing.Size(164, 30);
            this.radioButtonFocusAndSketch.TabIndex = 5;
            this.radioButtonFocusAndSketch.TabStop = true;
            this.radioButtonFocusAndSketch.Text = "Focus and sketch";
            this.radioButtonFocusAndSketch.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(624, 90);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(164, 40);
            this.buttonExit.TabIndex = 6;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(800, 560);
            this.Controls.Add(this.panelSketch);
            this.Controls.Add(this.textBoxStatus);
            this.Controls.Add(this.labelHandRight);
            this.Controls.Add(this.labelHandLeft);
            this.Controls.Add(this.radioButtonThumbAndIndex);
            this.Controls.Add(this.radioButtonFocusAndSketch);
            this.Controls.Add(this.buttonExit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LeapMotionTest";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Move += new System.EventHandler(this.Form1_Move);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Panel panelSketch;
        internal System.Windows.Forms.TextBox textBoxStatus;
        internal System.Windows.Forms.Label labelHandRight;
        internal System.Windows.Forms.Label labelHandLeft;
        internal LeapMotionTest.RadioButtonLeapMotion radioButtonThumbAndIndex;
        internal LeapMotionTest.RadioButtonLeapMotion radioButtonFocusAndSketch;
        internal LeapMotionTest.ButtonLeapMotion buttonExit;
    }
}
