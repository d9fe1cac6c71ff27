/*
 * Wraps a creatable COM class that has RemoveAll and Add, and the runtime forwards both to the COM
 * object.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("CBC86F75-0438-4437-88F7-BB02EECBE7CA")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ClientsClass : IClients, Clients {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAll();
        
        /// <summary>
        /// The Client argument is passed to the COM side as an interface pointer.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface)] Client pClient);
    }
}
