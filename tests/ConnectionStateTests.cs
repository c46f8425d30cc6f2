/*
 * Round-trips the connection state request and response. Each is built from fields, compared with
 * a literal frame, recognised, read back and cloned to the same bytes.
 */
using System.Net;
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;
using Xunit;

namespace KnxIp.Tests
{
  public class ConnectionStateTests
  {
    [Fact]
    public void RequestIsWrittenReadAndCopied()
    {
      byte[] frame = { 0x06, 0x10, 0x02, 0x07, 0x00, 0x10, 0x15, 0x00, 0x08, 0x01, 0x7F, 0x00, 0x00, 0x01, 0x0E, 0x57 };
      ConnectionStateRequest request = new ConnectionStateRequest();
      request.Channel = 0x15;
      request.ControlEndPoint.Address = IPAddress.Loopback;
      request.ControlEndPoint.Port = 3671;

      Assert.Equal(frame, Frames.Write(request));
      Assert.True(ConnectionStateRequest.IsOfType(frame));
      ConnectionStateRequest read = new ConnectionStateRequest();
      read.FromByteArray(frame);
      Assert.Equal(0x15, read.Channel);
      Assert.Equal("127.0.0.1:3671", read.ControlEndPoint.ToString());
      Assert.Equal(frame, Frames.Write(read.Clone()));
    }

    [Fact]
    public void ResponseIsWrittenReadAndCopied()
    {
      // 8 bytes: header with type 0x0208 and length 0x08, then channel 0x15 and status 0x21, which
      // is ErrorCodes.ConnectionId.
      byte[] frame = { 0x06, 0x10, 0x02, 0x08, 0x00, 0x08, 0x15, 0x21 };
      ConnectionStateResponse response = new ConnectionStateResponse();
      response.Channel = 0x15;
      response.Status = ErrorCodes.ConnectionId;

      Assert.Equal(frame, Frames.Write(response));
      Assert.True(ConnectionStateResponse.IsOfType(frame));
      ConnectionStateResponse read = new ConnectionStateResponse();
      read.FromByteArray(frame);
      Assert.Equal(0x15, read.Channel);
      Assert.Equal(ErrorCodes.ConnectionId, read.Status);
      Assert.Equal(frame, Frames.Write(read.Clone()));
    }
  }
}
