namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new Clients()` creates ClientsClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("327FC145-1216-415A-ADC7-F2B74B87C318")]
    [CoClass(typeof(ClientsClass))]
    public interface Clients : IClients {
    }
}
