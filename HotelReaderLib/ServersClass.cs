/*
 * Wraps a creatable COM class whose RemoveAll and Add run in the COM object, with the runtime
 * forwarding each call. Add passes a Server as an interface pointer.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With ClassInterfaceType.None, callers reach these methods through IServers or Servers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("16967262-AA7D-4CB6-877D-54537BF38CAD")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ServersClass : IServers, Servers {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface)] Server pServer);
    }
}
