namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// One entry handed to ILockEvent.Add as an interface pointer; no member of it is called here.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("F7C81537-0E50-48BD-B1DF-434EA09A180F")]
    public interface PerEvent {
    }
}
