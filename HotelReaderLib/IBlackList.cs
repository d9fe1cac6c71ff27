/*
 * Declares the dual COM interface that BlackListClass implements. Add takes an int and Clear takes
 * nothing.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because no InterfaceType is given, calls bind through the vtable in declaration order, so
    /// these members must not be reordered.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("520AF97D-D076-418D-9533-BE4C41D5B0FB")]
    public interface IBlackList {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add(int snr);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
    }
}
