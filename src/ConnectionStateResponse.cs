/*
 * Builds and parses the 8-byte connection state response: the header followed by a channel id and
 * a status byte read as ErrorCodes. There is no endpoint, so the frame ends at byte 7.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class ConnectionStateResponse : Header
  {
    public byte Channel;
    public ErrorCodes Status;

    public ConnectionStateResponse()
      : base(ServiceTypeId.ConnectionStateResponse)
    {
    }

    public override String ToString()
    {
      return String.Format("ConStateResponse Ch# {0}, Status {1}", Channel, Status);
    }

    protected override int GetDefaultTotalLength()
    {
      return 6 + // KNXip header
             2;  // Channel + Status
    }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      Channel = data[6];     // byte 6: Channel Id
      // The cast does not check the value, so a status byte with no named ErrorCodes member is
      // kept as its plain number.
      Status = (ErrorCodes)data[7];     // byte 7: Status
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      data[6] = Channel;     // byte 6: Channel Id
      data[7] = (byte)Status; // byte 7: Status
    }

    public static bool IsOfType(byte[] data)
    {
      // 8 equals the 6-byte header plus the channel and status bytes; any other size is rejected.
      return data.Length == 8 &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.ConnectionStateResponse;
    }

    /// <summary>
    /// Copies by writing to bytes and reparsing into a fresh response.
    /// </summary>
    public ConnectionStateResponse Clone()
    {
      byte[] data = new byte[TotalLength];
      ToByteArray(data);
      ConnectionStateResponse r = new ConnectionStateResponse();
      r.FromByteArray(data);
      return r;
    }
  }
}
