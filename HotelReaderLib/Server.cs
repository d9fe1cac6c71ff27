namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// One entry handed to IServers.Add as an interface pointer; no member of it is called here.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("427BD6E6-40A0-4B90-8CDE-7B72604DC2B8")]
    public interface Server {
    }
}
