/*
 * A four-byte response data block for tunnel connections. It holds the base two bytes, then the
 * individual address in bytes 2 and 3, read and written through Header's ushort helpers.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class CRDTunnel : CRD
  {
    public IndividualAddress KnxAddress;

    public CRDTunnel()
    {
      StructureLength = 4;
      ConnectionType = ConnectionType.TunnelConnection;
    }

    public override String ToString()
    {
      return String.Format("{0}, IA: {1}", base.ToString(), KnxAddress);
    }

    
    public override void FromByteArray(byte[] data, int index)
    {
      base.FromByteArray(data, index);
      // index is a local copy, so this offset is relative to the block start the caller passed.
      index += 2; // skip structurelength & conntype
      KnxAddress = new IndividualAddress(Header.MakeUShort(data, index));       // byte 2,3: IA
    }

    public override void ToByteArray(byte[] data, int index)
    {
      base.ToByteArray(data, index);
      index += 2; // skip structurelength & conntype
      Header.SetUShort(KnxAddress.Address, data, index);       // byte 2,3: IA
    }

    /// <summary>
    /// Only the length byte is checked, so any four-byte block matches whatever its type byte
    /// holds.
    /// </summary>
    public static bool IsOfType(byte[] data, int index)
    {
      return data[index] == 4;
    }
  }
}
