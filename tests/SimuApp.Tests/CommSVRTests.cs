/*
 * Checks a command round trip through CommSVR, expecting each getter to return its text once and
 * then an empty string.
 */
using System.Threading;
using Xunit;

namespace SimuApp.Tests
{
    public class CommSVRTests
    {
        [Fact]
        public void SendsACommandAndReadsItsEcho()
        {
            CommSVR comm = new CommSVR();
            Assert.True(comm.CommSVRStart("/tmp/ttySIM0"));
            comm.SetCmd("AT");
            Assert.Equal("AT", comm.Get_Display_Send());
            Assert.Equal("", comm.Get_Display_Send());
            // Gives the echo half a second to arrive.
            Thread.Sleep(500);
            Assert.Equal("AT", comm.get_recvdata());
            Assert.Equal("", comm.get_recvdata());
            Assert.Equal("AT", comm.Get_Display_Recv());
            comm.CommSVRStop();
        }
    }
}
