/*
 * A four-byte request info block for tunnel connections: the base two bytes, the KNX layer in byte
 * 2, and byte 3 written as zero.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class CRITunnel : CRI
  {
    public KnxLayer Layer;

    public CRITunnel()
    {
      StructureLength = 4;
      ConnectionType = ConnectionType.TunnelConnection;
    }

    public override String ToString()
    {
      return String.Format("{0}, Layer: {1}", base.ToString(), Layer);
    }

    public override void FromByteArray(byte[] data, int index)
    {
      base.FromByteArray(data, index);
      // Byte 3 is not read back, so its value in incoming data is ignored.
      Layer = (KnxLayer)data[index + 2]; // layer
    }

    public override void ToByteArray(byte[] data, int index)
    {
      base.ToByteArray(data, index);
      index += 2;
      data[index++] = (byte) Layer; // layer
      data[index] = 0; // reserved
    }

    /// <summary>
    /// Tests only the length byte, so it matches any four-byte block whatever its type byte holds.
    /// </summary>
    public static bool IsOfType(byte[] data, int index)
    {
      return data[index] == 4;
    }
  }
}
