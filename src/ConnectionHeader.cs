using System;

namespace CysaTra.KnxIp.KnxIpMessages
{
  public enum ErrorCodes : byte
  {
    NoError = 0x00,
    ConnectionId = 0x21,
    DataConnection = 0x26,
    KnxConnection = 0x27
  }

  /// <summary>
  /// Connection header, 4 bytes: length, communication channel id, sequence counter, status.
  /// </summary>
  public class ConnectionHeader
  {
    public byte ChannelId;
    public byte SequenceCounter;
    public ErrorCodes Status;

    public override String ToString()
    {
      return String.Format("Ch# {0}, Seq# {1}, Status {2}", ChannelId, SequenceCounter, Status);
    }

    public void FromByteArray(byte[] data, int index)
    {
      ChannelId = data[index + 1];              // byte 1: channel id
      SequenceCounter = data[index + 2];        // byte 2: sequence counter
      Status = (ErrorCodes)data[index + 3];     // byte 3: status
    }

    public void ToByteArray(byte[] data, int index)
    {
      data[index] = 4;                          // byte 0: structure length
      data[index + 1] = ChannelId;              // byte 1: channel id
      data[index + 2] = SequenceCounter;        // byte 2: sequence counter
      data[index + 3] = (byte)Status;           // byte 3: status
    }
  }
}
