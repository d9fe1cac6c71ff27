/*
 * Declares the dual COM interface behind LockEventClass, with RemoveAll and an Add that takes a
 * PerEvent object as an interface pointer.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Vtable binding follows declaration order, so RemoveAll must stay ahead of Add.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("6090AD0A-3B87-4FCE-B3F0-04C8EF23A512")]
    public interface ILockEvent {
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([MarshalAs(UnmanagedType.Interface)] PerEvent pEvent);
    }
}
