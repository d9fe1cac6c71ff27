/*
 * Declares the dual COM interface behind CommonDoorsClass. Its single method, DisableAll, is
 * called through the vtable and carries DispId 2 for late binding.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("47EAB7ED-D760-418C-86E0-457A3DDF557B")]
    public interface ICommonDoors {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DisableAll();
    }
}
