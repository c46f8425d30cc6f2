/*
 * Checks that connect requests are written, recognised, read and cloned byte for byte. When
 * reading, the connection type comes from the frame, not from the constructor. An unsupported type
 * fails both when building and when reading. The second class checks the small tunnel and
 * management blocks on their own.
 */
using System;
using System.Net;
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;
using Xunit;

namespace KnxIp.Tests
{
  public class ConnectRequestTests
  {
    private static readonly byte[] TunnelFrame =
    {
      0x06, 0x10, 0x02, 0x05, 0x00, 0x1A,
      0x08, 0x01, 0x7F, 0x00, 0x00, 0x01, 0x0E, 0x57,
      0x08, 0x01, 0x7F, 0x00, 0x00, 0x01, 0x0E, 0x57,
      0x04, 0x04, 0x02, 0x00
    };

    [Fact]
    public void TunnelRequestIsWrittenReadAndCopied()
    {
      ConnectRequest request = new ConnectRequest(ConnectionType.TunnelConnection);
      ((CRITunnel)request.Cri).Layer = KnxLayer.LinkLayer;
      request.ControlEndPoint.Address = IPAddress.Loopback;
      request.ControlEndPoint.Port = 3671;
      request.DataEndPoint.Address = IPAddress.Loopback;
      request.DataEndPoint.Port = 3671;

      Assert.Equal(TunnelFrame, Frames.Write(request));
      Assert.True(ConnectRequest.IsOfType(TunnelFrame));
      // Read into a request built for another connection type, so the matching round trip shows
      // that the frame decides the type.
      ConnectRequest read = new ConnectRequest(ConnectionType.DeviceMgmtConnection);
      read.FromByteArray(TunnelFrame);
      ConnectRequest copy = read.Clone();
      Assert.Equal(TunnelFrame, Frames.Write(copy));
      Assert.Equal(request.ToString(), copy.ToString());
    }

    [Fact]
    public void ManagementRequestIs24BytesAndReadsBackWithCRIMgmt()
    {
      byte[] data = Frames.Write(new ConnectRequest(ConnectionType.DeviceMgmtConnection));

      // 24 = 6-byte header + two 8-byte endpoints + a 2-byte final block holding length 0x02 and
      // type 0x03.
      Assert.Equal(24, data.Length);
      Assert.Equal(24, Header.MakeUShort(data, 4));
      Assert.Equal(0x02, data[22]);
      Assert.Equal(0x03, data[23]);
      Assert.True(ConnectRequest.IsOfType(data));
      ConnectRequest read = new ConnectRequest(ConnectionType.TunnelConnection);
      read.FromByteArray(data);
      Assert.IsType<CRIMgmt>(read.Cri);
    }

    [Fact]
    public void UnsupportedConnectionTypeThrows()
    {
      Assert.Throws<NotImplementedException>(() => new ConnectRequest(ConnectionType.RemLogConnection));
      byte[] data = Frames.Write(new ConnectRequest(ConnectionType.DeviceMgmtConnection));
      data[23] = (byte)ConnectionType.RemLogConnection;
      // Byte 23 holds the connection type, so reading a frame that carries the unsupported type
      // throws just as the constructor does.
      Assert.Throws<NotImplementedException>(() => new ConnectRequest(ConnectionType.TunnelConnection).FromByteArray(data));
    }
  }

  public class CRDTests
  {
    [Fact]
    public void TunnelBlockIsReadAndWritten()
    {
      // Length 4, type 0x04 and address 0x1105, which prints as 1.1.5: area 0x1105>>12 = 1, line
      // (>>8)&0x0F = 1, device &0xFF = 5.
      byte[] block = { 0x04, 0x04, 0x11, 0x05 };
      CRDTunnel read = new CRDTunnel();
      read.FromByteArray(block, 0);
      Assert.Equal("1.1.5", read.KnxAddress.ToString());
      byte[] written = new byte[4];
      read.ToByteArray(written, 0);
      Assert.Equal(block, written);

      CRDTunnel built = new CRDTunnel();
      built.KnxAddress = new IndividualAddress(0x1105);
      // The buffer is reused, but all four bytes are written again, so the earlier contents cannot
      // hide a difference.
      built.ToByteArray(written, 0);
      Assert.Equal(block, written);
    }

    [Fact]
    public void ManagementBlockIsWrittenAndRecognised()
    {
      byte[] written = new byte[2];
      new CRDMgmt().ToByteArray(written, 0);
      Assert.True(CRDMgmt.IsOfType(written, 0));
      // A block starting 04 04, like the tunnel block above, is not taken as a management block.
      Assert.False(CRDMgmt.IsOfType(new byte[] { 0x04, 0x04 }, 0));
    }
  }
}
