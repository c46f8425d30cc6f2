/*
 * Round-trips a device configuration ack. The frame is a 6-byte header with type 0x0311 and length
 * 0x0A, then a connection header of length 4, channel 7, sequence 3 and status 0.
 */
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;
using Xunit;

namespace KnxIp.Tests
{
  public class DeviceConfigAckTests
  {
    [Fact]
    public void AckIsWrittenAndRead()
    {
      byte[] frame = { 0x06, 0x10, 0x03, 0x11, 0x00, 0x0A, 0x04, 0x07, 0x03, 0x00 };
      DeviceConfigAck ack = new DeviceConfigAck();
      ack.ConHeader.ChannelId = 7;
      ack.ConHeader.SequenceCounter = 3;

      Assert.Equal(frame, Frames.Write(ack));
      Assert.True(DeviceConfigAck.IsOfType(frame));
      DeviceConfigAck read = new DeviceConfigAck();
      read.FromByteArray(frame);
      Assert.Equal(7, read.ConHeader.ChannelId);
      Assert.Equal(3, read.ConHeader.SequenceCounter);
      // Status was never set, so it is written as 0 and read back as NoError.
      Assert.Equal(ErrorCodes.NoError, read.ConHeader.Status);
    }
  }
}
