/*
 * Declares the dual COM interface behind ServersClass, with RemoveAll and an Add that takes a
 * Server object.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("0DFE71B6-6020-4833-A842-F00C52584D69")]
    public interface IServers {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
        
        /// <summary>
        /// The Server argument crosses as a COM interface pointer, and moving this member before
        /// RemoveAll would shift the vtable slots.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([MarshalAs(UnmanagedType.Interface)] Server pServer);
    }
}
