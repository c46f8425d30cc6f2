/*
 * A two-byte response data block for device management connections, with nothing past the length
 * and type bytes.
 */
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public class CRDMgmt : CRD
  {
    public CRDMgmt()
    {
      StructureLength = 2;
      ConnectionType = ConnectionType.DeviceMgmtConnection;
    }

    public override void FromByteArray(byte[] data, int index)
    {
      base.FromByteArray(data, index);
    }

    /// <summary>
    /// Matches only when the length byte is 2 and the next byte is the management type.
    /// </summary>
    public static bool IsOfType(byte[] data, int index)
    {
      return data[index] == 0x02 && data[index + 1] == (byte)ConnectionType.DeviceMgmtConnection;
    }
  }
}
