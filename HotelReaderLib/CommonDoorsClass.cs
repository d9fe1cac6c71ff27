/*
 * Wraps a creatable COM class whose single method, DisableAll, takes no arguments and is forwarded
 * by the runtime to the COM object.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No class interface is generated, so callers use ICommonDoors or CommonDoors.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("45BDB2E8-59B4-401D-9B7E-AE71B8EBD205")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CommonDoorsClass : ICommonDoors, CommonDoors {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DisableAll();
    }
}
