namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new CommonDoors()` creates CommonDoorsClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("47EAB7ED-D760-418C-86E0-457A3DDF557B")]
    [CoClass(typeof(CommonDoorsClass))]
    public interface CommonDoors : ICommonDoors {
    }
}
