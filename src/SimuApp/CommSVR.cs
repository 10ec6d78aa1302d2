using System;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;

namespace SimuApp
{
    class CommSVR
    {
        private SerialPort ComPort = new SerialPort();
        /// <summary>
        /// Received text is appended to both recv_str and ack_str, so get_recvdata and
        /// Get_Display_Recv each drain their own copy without emptying the other's.
        /// </summary>
        private string recv_str = "";
        private string send_str = "";
        private string ack_str = "";
        private bool PortState = false;
        private Thread RecvThread;

        public string get_recvdata()
        {
            // Locking on this matches the lock taken around CommRecv in CommRun, so a
            // read-and-clear cannot interleave with an append from the receive thread.
            lock (this)
            {
                string getstr = ack_str;
                ack_str = "";

                return getstr;
            }
        }

        public string Get_Display_Recv()
        {
            lock (this)
            {
                string getstr = recv_str;
                recv_str = "";

                return getstr;
            }
        }

        public string Get_Display_Send()
        {
            string getstr = send_str;
            send_str = "";

            return getstr;
        }

        void CommRecv()
        {
            int iRecvCount;
            string inputstr = "";
            //遍历获取数组，然后转换为string
            iRecvCount = ComPort.BytesToRead;
            if (iRecvCount > 0)
            {
                // Only the bytes available at this moment are read. Each byte becomes the char
                // with the same code, so 0x41 gives 'A' and 0xFF gives U+00FF.
                byte[] rcvdata = new byte[iRecvCount];
                ComPort.Read(rcvdata, 0, iRecvCount);
                for (int i = 0; i < iRecvCount; i++)
                {
                    inputstr = inputstr + Convert.ToChar(rcvdata[i]);
                }
                recv_str += inputstr;
                ack_str += inputstr;
            }
        }


        public void SetCmd(string cmd)
        {
            send_str = cmd;

            if (send_str.Length > 0)
            {
                char[] sendpotdata = send_str.ToCharArray(); //ToCharArray()先转换为char

                // The chars are encoded through the port's Encoding setting, which this class
                // never changes.
                ComPort.Write(sendpotdata, 0, sendpotdata.Length); //发送
            }
        }

        void CommRun()
        {
            // Polls every 100 ms until CommSVRStop clears PortState.
            while (this.PortState)
            {
                lock (this)
                    CommRecv();
                Thread.Sleep(100);
            }
        }

        public bool CommSVRStart(string portname)
        {
            ComPort.PortName = portname;
            ComPort.BaudRate = 115200;

            try
            {
                ComPort.Open();
            }
            catch (Exception)
            {
                // When the open fails, no thread is started and the caller gets false.
                MessageBox.Show("串口已被占用！");
                return false;
            }

            // PortState must be true before the thread starts, or CommRun's loop would exit at
            // once.
            PortState = true;
            RecvThread = new Thread(CommRun);
            RecvThread.Start();

            return true;
        }

        public void CommSVRStop()
        {
            this.PortState = false;
            // Join waits for the current poll to finish before Close, so CommRecv never reads from
            // a closed port. The ?. covers Stop being called without a successful start.
            this.RecvThread?.Join();
            this.ComPort.Close();

        }
    }
}
