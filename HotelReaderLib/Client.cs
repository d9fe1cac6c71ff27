namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// One entry handed to IClients.Add as an interface pointer; no member of it is called here.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("7B360751-CE54-43B7-94AA-2B7AFAF111F9")]
    public interface Client {
    }
}
