/*
 * Base for the connection response data block: reads and writes its first two bytes, the length
 * and then the connection type, at the caller's offset. Subclasses add any bytes after those two.
 */
using System;
using CysaTra.KnxIp.KnxIpMessages;

namespace DordaVex.KnxIp.KnxIpMessages
{
  public abstract class CRD
  {
    public int StructureLength;
    public ConnectionType ConnectionType;

    protected CRD()
    {
      
    }

    public override String ToString()
    {
      return String.Format("CRID Type={0}", ConnectionType);
    }

    public virtual void FromByteArray(byte[] data, int index)
    {
      // The post-increment moves the local index to the type byte, and the caller's offset is left
      // unchanged.
      StructureLength = data[index++];
      ConnectionType = (ConnectionType)data[index];
    }

    public virtual void ToByteArray(byte[] data, int index)
    {
      data[index++] = (byte)StructureLength;
      data[index] = (byte)ConnectionType;
    }
  }
}
