/*
 * Declares the dual COM interface behind ClientsClass, with RemoveAll and an Add that takes a
 * Client.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("327FC145-1216-415A-ADC7-F2B74B87C318")]
    public interface IClients {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAll();
        
        /// <summary>
        /// Client crosses as an interface pointer, and these members bind by vtable position, so
        /// their order is fixed.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add([MarshalAs(UnmanagedType.Interface)] Client pClient);
    }
}
