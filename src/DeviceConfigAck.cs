/*
 * Builds and parses the 10-byte device configuration acknowledgement: the header followed by a
 * 4-byte connection header at offset 6, reached through ConHeader.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class DeviceConfigAck : Header
  {
    private ConnectionHeader _conHeader;

    public DeviceConfigAck()
      : base(ServiceTypeId.DeviceConfigAck)
    {
      _conHeader = new ConnectionHeader();
      // The value set here matches the 6 + 4 that GetDefaultTotalLength returns.
      TotalLength = 6 + 4; // lets avoid calling the non-existing child class layers yet, so explicitly define total length
    }

    public override String ToString()
    {
      return String.Format("{0}, {1}", base.ToString(), _conHeader);
    }

    public ConnectionHeader ConHeader { get { return _conHeader;} }

    protected override int GetDefaultTotalLength()
    {
      return 6 + // KNXip header
             4;  // conheader: always 4 bytes
    }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      // The connection header reads its own four bytes from offset 6, so data must hold at least
      // 10 bytes.
      _conHeader.FromByteArray(data, 6); // byte 6-9 
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      _conHeader.ToByteArray(data, 6); // byte 6-9 
    }

    public static bool IsOfType(byte[] data)
    {
      // Only a 10-byte frame with a valid header and the acknowledgement service id matches.
      return data.Length == 10 &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.DeviceConfigAck;
    }
  }
}
