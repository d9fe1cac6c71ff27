/*
 * Lets managed code create the COM object named by the class ID in its Guid, and call its Add and
 * Clear methods. The runtime forwards each call to that COM object instead of running managed
 * code.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// No class interface is generated, so callers reach these methods through IBlackList or
    /// BlackList.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    [Guid("30D4F449-7549-4639-92B8-22EFF03BDB73")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class BlackListClass : IBlackList, BlackList {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add(int snr);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }
}
