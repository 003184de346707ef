using System;
using System.Management;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO.Ports;
using System.Collections.Concurrent;

namespace CylaVan
{
  /// <summary>
  /// Device connection description.
  /// </summary>
  public struct HPRDeviceInfo
  {
    /// <summary>
    /// Connection Type
    /// </summary>
    public enum HPRConnType { USB_HID = 0, COM_PORT = 1 }

    /// <summary>
    /// A default instance leaves conn null, and Equals and GetHashCode dereference it, so instances
    /// should come from the constructor.
    /// </summary>
    private string name; // name of device
    private string conn; // device connection string
    private HPRConnType typ; // connection type

    //-----------Public Methods ---------------//
    /// <summary>
    ///  Constructor
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="name"></param>
    /// <param name="type"></param>
    public HPRDeviceInfo(string connection, string name, HPRConnType type)
    {
      this.name = name; // name of device
      this.conn = connection; // path
      this.typ = type;
    }
    /// <summary>
    /// Connection 
    /// </summary>
    public string Connection { get { return conn; } }
    /// <summary>
    /// Connection Type
    /// </summary>
    public HPRConnType Type { get { return typ; } }

    /// <summary>
    /// ToString
    /// </summary>
    /// <returns></returns>
    public override String ToString()
    {
      // Only the name is returned. The connection and type do not appear.
      return name;
    }

    //================================================//
    public override bool Equals(Object obj)
    {
      if (obj.GetType() == typeof(HPRDeviceInfo))
      {
        HPRDeviceInfo x = (HPRDeviceInfo)obj;
        // Equality ignores the name. The same type and the same connection string match, whatever
        // the letter case.
        return (x.typ == typ &&
               x.conn.Equals(conn, StringComparison.OrdinalIgnoreCase));
      }
      else
        return base.Equals(obj);
    }
    public override int GetHashCode()
    {
      // COM_PORT adds 1 to the connection hash, so one path under the two types usually hashes
      // apart. The sum wraps without error at the int limit.
      return StringComparer.OrdinalIgnoreCase.GetHashCode(conn) + (typ == HPRConnType.COM_PORT ? 1 : 0);
    }
  } // end HPRDeviceInfo

  /// <summary>
  /// HPRDevice
  /// </summary>
  public abstract class HPRDevice : IDisposable
  {
    /// <summary>
    /// Byte Queue
    /// </summary>
    public static ConcurrentQueue<byte> ByteQueue = new ConcurrentQueue<byte>();
    /// <summary>
    /// Receive Queue
    /// </summary>
    public static ConcurrentQueue<String> RecQueue = new ConcurrentQueue<String>();

    /// <summary>
    /// Dispose
    /// </summary>
    public abstract void Dispose();
    /// <summary>
    /// Send
    /// </summary>
    /// <param name="txt"></param>
    public abstract void Send(String txt);
    /// <summary>
    /// Send
    /// </summary>
    /// <param name="binary"></param>
    public abstract void Send(Byte[] binary);
    /// <summary>
    /// Retrurns if its connected or not
    /// </summary>
    public abstract bool Connected { get; }

    // ------------- Internal components ----------------//
    /// <summary>
    /// Connection Info
    /// </summary>
    private HPRDeviceInfo dev;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="device"></param>
    public HPRDevice(HPRDeviceInfo device)
    {
      // HPRDeviceInfo is a struct, so Connection hands out a copy and callers cannot change the
      // stored info.
      dev = device; // copy device
    }
    /// <summary>
    /// Connection Info
    /// </summary>
    public HPRDeviceInfo Connection { get { return dev; } }

    /// <summary>
    /// Update connection status
    /// </summary>
    /// <param name="connected"></param>
    protected void connection_change(bool connected)
    {
    }
  }
}
