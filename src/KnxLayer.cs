/*
 * Byte codes for the KNX layer that a tunnel connection asks for.
 */
namespace CysaTra.KnxIp.KnxIpMessages
{
  public enum KnxLayer : byte
  {
    LinkLayer = 0x02,
    Raw = 0x04,
    BusMonitor = 0x80
  }
}
