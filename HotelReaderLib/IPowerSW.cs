/*
 * Declares the dual COM interface behind PowerSWClass. Its one method, Clear, takes no arguments
 * and carries DispId 2 for late-bound callers.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("F566A3E0-890A-4DDA-B297-91E2BBD1D72F")]
    public interface IPowerSW {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
    }
}
