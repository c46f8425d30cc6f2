using System;
using System.Net;

namespace CysaTra.KnxIp.KnxIpMessages
{
  /// <summary>
  /// IPv4 host protocol address information, 8 bytes: length, host protocol code, address, port.
  /// </summary>
  public class HpaIv4
  {
    public byte HostProtocolCode = 0x01; // UDP
    public IPAddress Address = IPAddress.Any;
    public ushort Port;

    public override String ToString()
    {
      return String.Format("{0}:{1}", Address, Port);
    }

    public void FromByteArray(byte[] data, int index)
    {
      HostProtocolCode = data[index + 1];                          // byte 1: host protocol code
      byte[] address = new byte[4];
      Array.Copy(data, index + 2, address, 0, 4);                  // byte 2-5: IPv4 address
      Address = new IPAddress(address);
      Port = Header.MakeUShort(data, index + 6);                   // byte 6,7: port
    }

    public void ToByteArray(byte[] data, int index)
    {
      data[index] = 8;                                             // byte 0: structure length
      data[index + 1] = HostProtocolCode;                          // byte 1: host protocol code
      Array.Copy(Address.GetAddressBytes(), 0, data, index + 2, 4); // byte 2-5: IPv4 address
      Header.SetUShort(Port, data, index + 6);                     // byte 6,7: port
    }
  }
}
