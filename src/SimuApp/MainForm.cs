/*
 * Builds a window that opens the port named in the text box through CommSVR, sends typed commands
 * to it, and polls it on a timer. The open button toggles the port, and the send button forwards
 * the command text only while the port is open. Each timer tick appends sent and received text to
 * the log and shows the latest reply in the label.
 */
using System;
using System.Windows.Forms;

namespace SimuApp
{
    class MainForm : Form
    {
        private CommSVR Comm = new CommSVR();
        private TextBox PortBox = new TextBox();
        private TextBox CmdBox = new TextBox();
        private TextBox LogBox = new TextBox();
        private Button OpenButton = new Button();
        private Button SendButton = new Button();
        private Label AckLabel = new Label();
        private Timer ShowTimer = new Timer();
        private bool PortOpen;

        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }

        public MainForm()
        {
            FlowLayoutPanel top = new FlowLayoutPanel();
            top.Dock = DockStyle.Top;
            top.Controls.AddRange(new Control[] { PortBox, OpenButton, CmdBox, SendButton, AckLabel });
            LogBox.Multiline = true;
            LogBox.Dock = DockStyle.Fill;
            Controls.Add(LogBox);
            Controls.Add(top);
            OpenButton.Text = "打开串口";
            SendButton.Text = "发送";

            OpenButton.Click += delegate
            {
                if (PortOpen)
                    Comm.CommSVRStop();
                // If the port was open, it was just stopped and the flag becomes false. If it was
                // closed, the flag takes the result of CommSVRStart, so a failed start leaves the
                // form closed.
                PortOpen = !PortOpen && Comm.CommSVRStart(PortBox.Text);
                OpenButton.Text = PortOpen ? "关闭串口" : "打开串口";
            };
            SendButton.Click += delegate
            {
                if (PortOpen)
                    Comm.SetCmd(CmdBox.Text);
            };
            ShowTimer.Tick += delegate
            {
                AppendLine("发送: ", Comm.Get_Display_Send());
                AppendLine("接收: ", Comm.Get_Display_Recv());
                string ack = Comm.get_recvdata();
                // An empty reply keeps the previous acknowledgement on screen.
                if (ack.Length > 0)
                    AckLabel.Text = ack;
            };
            ShowTimer.Start();
            // Stops the port when the window closes, whether or not it was opened.
            FormClosed += delegate { Comm.CommSVRStop(); };
        }

        private void AppendLine(string head, string data)
        {
            // Empty poll results are skipped, so idle ticks add no blank log lines.
            if (data.Length > 0)
                LogBox.AppendText(head + data + Environment.NewLine);
        }
    }
}
