namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new Servers()` creates ServersClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("0DFE71B6-6020-4833-A842-F00C52584D69")]
    [CoClass(typeof(ServersClass))]
    public interface Servers : IServers {
    }
}
