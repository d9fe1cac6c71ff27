/*
 * Wraps a creatable COM class that exposes only Clear, which the runtime forwards to the COM
 * object.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Callers use IPowerSW or PowerSW, since no class interface is generated.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("36DBE772-681F-4B6F-B59F-63413D8C6A9F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PowerSWClass : IPowerSW, PowerSW {
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }
}
