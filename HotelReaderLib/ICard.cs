/*
 * Declares the dual COM interface that CardClass implements, listing card operations whose DispIds
 * match CardClass's. No InterfaceType is given, so the runtime binds calls through the vtable. The
 * order of these declarations must therefore match the COM interface's slot order. The DispIds
 * matter only to late-bound callers.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("DD12983A-0C1C-474E-9CDA-17A805DCA76D")]
    [ComImport()]
    public interface ICard {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IssueCard();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadCard();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CancelCard();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeepSound();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadEvent();
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GenUpdateCode([MarshalAs(UnmanagedType.BStr)] string snr, [MarshalAs(UnmanagedType.BStr)] ref string update_code, int expDays);
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetServerList();
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetUserList();
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UpdateCard();
    }
}
