/*
 * Wraps a creatable COM class whose RemoveAll and Add are forwarded by the runtime to the COM
 * object. Add hands over a PerEvent as an interface pointer.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No class interface is generated, so callers reach these methods through ILockEvent or
    /// LockEvent.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("F2574E7A-425E-4073-98E4-8AC951D7972F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class LockEventClass : ILockEvent, LockEvent {
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface)] PerEvent pEvent);
    }
}
