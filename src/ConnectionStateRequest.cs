/*
 * Builds and parses the 16-byte connection state request: the header, a channel id in byte 6, a
 * zero byte 7, and the control endpoint from byte 8. Clone round-trips the message through a
 * buffer of TotalLength bytes into a new instance.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class ConnectionStateRequest : Header
  {
    private HpaIv4 _hpaiControl;
    public byte Channel;

    public ConnectionStateRequest()
      : base(ServiceTypeId.ConnectionStateRequest)
    {
      _hpaiControl = new HpaIv4();
    }

    public override String ToString()
    {
      return String.Format("ConStateRequest ControlEP: {0}, Ch# {1}", _hpaiControl, Channel);
    }

    protected override int GetDefaultTotalLength()
    {
      return 6 + // KNXip header
             2 + // channel / stat
             8;  // hpai
    }

    public HpaIv4 ControlEndPoint { get { return _hpaiControl;} }

    public override void FromByteArray(byte[] data)
    {
      base.FromByteArray(data);
      Channel = data[6];     // byte 6: Channel Id
      // byte 7: Stuff
      _hpaiControl.FromByteArray(data, 8);
    }

    public override void ToByteArray(byte[] data)
    {
      base.ToByteArray(data);
      data[6] = Channel;     // byte 6: Channel Id
      data[7] = 0x00;        // byte 7: Stuff
      _hpaiControl.ToByteArray(data, 8);
    }

    public static bool IsOfType(byte[] data)
    {
      // 16 equals the 6 + 2 + 8 from GetDefaultTotalLength, so any other length is rejected even
      // when the header is valid.
      return data.Length == 16 &&
             IsValidHeader(data) &&
             MakeUShort(data, 2) == (ushort)ServiceTypeId.ConnectionStateRequest;
    }

    /// <summary>
    /// The copy goes through the byte form, so only the channel and the endpoint survive.
    /// </summary>
    public ConnectionStateRequest Clone()
    {
      byte[] data = new byte[TotalLength];
      ToByteArray(data);
      ConnectionStateRequest r = new ConnectionStateRequest();
      r.FromByteArray(data);
      return r;
    }
  }
}
