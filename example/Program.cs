/*
 * Turns a hex string from the command line into a KNXnet/IP message and prints it. With no
 * arguments it first builds a tunnel connect request, prints that request's hex, then decodes it.
 * Decode picks a message type by asking each type's IsOfType in turn. FromByteArray then fills the
 * chosen instance, and its ToString is printed. The exit code is 0 when a type matched and 1 when
 * none did.
 */
using System;
using System.Net;
using CysaTra.KnxIp.KnxIpMessages;
using DordaVex.KnxIp.KnxIpMessages;

namespace KnxIp.Example
{
  /// <summary>
  /// Decodes a KNXnet/IP frame given as hex; with no argument, builds a tunnelling connect request
  /// and decodes that.
  /// </summary>
  public static class Program
  {
    public static int Main(string[] args)
    {
      // Arguments are joined before spaces are removed, so "06 10" given as two arguments or as
      // one gives the same hex.
      String hex = String.Concat(args).Replace(" ", "");
      if (hex.Length == 0)
      {
        ConnectRequest request = new ConnectRequest(ConnectionType.TunnelConnection);
        ((CRITunnel)request.Cri).Layer = KnxLayer.LinkLayer;
        request.ControlEndPoint.Address = IPAddress.Loopback;
        request.ControlEndPoint.Port = 3671;
        request.DataEndPoint.Address = IPAddress.Loopback;
        request.DataEndPoint.Port = 3671;
        // The buffer is sized from TotalLength before writing; for this tunnel request it is 26
        // bytes.
        byte[] frame = new byte[request.TotalLength];
        request.ToByteArray(frame);
        hex = Convert.ToHexString(frame);
        Console.WriteLine(hex);
      }

      byte[] data = Convert.FromHexString(hex);
      Header message = Decode(data);
      if (message == null)
      {
        Console.WriteLine("no KNXnet/IP message takes this frame");
        return 1;
      }
      message.FromByteArray(data);
      Console.WriteLine(message);
      return 0;
    }

    private static Header Decode(byte[] data)
    {
      if (ConnectRequest.IsOfType(data))
      {
        // The connection type given here does not limit what is read, because FromByteArray takes
        // the type from the frame itself.
        return new ConnectRequest(ConnectionType.TunnelConnection);
      }
      if (ConnectionStateRequest.IsOfType(data))
      {
        return new ConnectionStateRequest();
      }
      if (ConnectionStateResponse.IsOfType(data))
      {
        return new ConnectionStateResponse();
      }
      if (DescriptionRequest.IsOfType(data))
      {
        return new DescriptionRequest();
      }
      if (DescriptionResponse.IsOfType(data))
      {
        return new DescriptionResponse();
      }
      if (DeviceConfigAck.IsOfType(data))
      {
        return new DeviceConfigAck();
      }
      // The first IsOfType that accepts the frame wins, so a frame matching no listed type ends
      // here and Main exits with 1.
      return null;
    }
  }
}
