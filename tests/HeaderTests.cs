/*
 * Checks the tests that run before any message is read: the protocol version byte and each type's
 * frame length.
 */
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;
using Xunit;

namespace KnxIp.Tests
{
  public class HeaderTests
  {
    [Fact]
    public void IsValidHeaderRefusesAnotherProtocolVersion()
    {
      // Frames.Empty writes 0x06 and 0x10 first, so the frame passes until byte 1 becomes 0x20.
      byte[] frame = Frames.Empty(0x0208, 8);
      Assert.True(Header.IsValidHeader(frame));
      frame[1] = 0x20;
      Assert.False(Header.IsValidHeader(frame));
    }

    [Fact]
    public void IsOfTypeRefusesAFrameOfTheWrongLength()
    {
      // Each frame has a valid header and the right type code but an unmatched length. The connect
      // request's 25 lies between 24 and 26, and the state frames' 17 and 9 are one past 16 and 8.
      // The description request's 13 is one short of 14, the response's 65 lies between 62 and 68,
      // and the ack's 11 is one past 10.
      Assert.False(ConnectRequest.IsOfType(Frames.Empty(0x0205, 25)));
      Assert.False(ConnectionStateRequest.IsOfType(Frames.Empty(0x0207, 17)));
      Assert.False(ConnectionStateResponse.IsOfType(Frames.Empty(0x0208, 9)));
      Assert.False(DescriptionRequest.IsOfType(Frames.Empty(0x0203, 13)));
      Assert.False(DescriptionResponse.IsOfType(Frames.Empty(0x0204, 65)));
      Assert.False(DeviceConfigAck.IsOfType(Frames.Empty(0x0311, 11)));
    }
  }
}
