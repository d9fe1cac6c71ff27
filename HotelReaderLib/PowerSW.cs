namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new PowerSW()` creates PowerSWClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("F566A3E0-890A-4DDA-B297-91E2BBD1D72F")]
    [CoClass(typeof(PowerSWClass))]
    public interface PowerSW : IPowerSW {
    }
}
