using System;
using System.Net;
using System.Text;

namespace CysaTra.KnxIp.KnxIpMessages
{
  /// <summary>
  /// Device information block of a description response, 54 bytes; numbers are big-endian and the
  /// friendly name is ISO 8859-1, zero-padded.
  /// </summary>
  public class DeviceInfoDescription
  {
    public byte KnxMedium;
    public byte DeviceStatus;
    public IndividualAddress KnxAddress = new IndividualAddress(0);
    public ushort ProjectInstallationId;
    public byte[] SerialNumber = new byte[6];
    public IPAddress MulticastAddress = IPAddress.Any;
    public byte[] MacAddress = new byte[6];
    public String FriendlyName = "";

    public int TotalLength { get { return 54; } }

    public void FromByteArray(byte[] data, int index)
    {
      KnxMedium = data[index + 2];                                        // byte 2: KNX medium
      DeviceStatus = data[index + 3];                                     // byte 3: device status
      KnxAddress = new IndividualAddress(Header.MakeUShort(data, index + 4)); // byte 4,5: IA
      ProjectInstallationId = Header.MakeUShort(data, index + 6);         // byte 6,7: project-installation id
      SerialNumber = new byte[6];
      Array.Copy(data, index + 8, SerialNumber, 0, 6);                    // byte 8-13: serial number
      byte[] multicast = new byte[4];
      Array.Copy(data, index + 14, multicast, 0, 4);                      // byte 14-17: routing multicast address
      MulticastAddress = new IPAddress(multicast);
      MacAddress = new byte[6];
      Array.Copy(data, index + 18, MacAddress, 0, 6);                     // byte 18-23: MAC address
      int nameLength = 0;
      while (nameLength < 30 && data[index + 24 + nameLength] != 0)
      {
        nameLength++;
      }
      FriendlyName = Encoding.Latin1.GetString(data, index + 24, nameLength); // byte 24-53: friendly name
    }

    public void ToByteArray(byte[] data, int index)
    {
      data[index] = (byte)TotalLength;                                    // byte 0: structure length
      data[index + 1] = 0x01;                                             // byte 1: description type code
      data[index + 2] = KnxMedium;                                        // byte 2: KNX medium
      data[index + 3] = DeviceStatus;                                     // byte 3: device status
      Header.SetUShort(KnxAddress.Address, data, index + 4);              // byte 4,5: IA
      Header.SetUShort(ProjectInstallationId, data, index + 6);           // byte 6,7: project-installation id
      Array.Copy(SerialNumber, 0, data, index + 8, 6);                    // byte 8-13: serial number
      Array.Copy(MulticastAddress.GetAddressBytes(), 0, data, index + 14, 4); // byte 14-17: routing multicast address
      Array.Copy(MacAddress, 0, data, index + 18, 6);                     // byte 18-23: MAC address
      byte[] name = Encoding.Latin1.GetBytes(FriendlyName);
      Array.Clear(data, index + 24, 30);
      Array.Copy(name, 0, data, index + 24, Math.Min(name.Length, 30));   // byte 24-53: friendly name
    }
  }
}
