/*
 * Wraps a creatable COM class for card operations. Each extern method is a call that the runtime
 * forwards to the COM object. The ReadProgress event carries int progress reports that the object
 * raises through its _ICardEvents source interface. Most methods take no arguments and return
 * void, so nothing comes back through their signatures. GenUpdateCode is the only one that passes
 * data in both directions.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("HotelReaderLib._ICardEvents\0\0")]
    [ComImport()]
    [Guid("7D91A639-3BA5-4CB9-9913-6CDDB2CFF27B")]
    public class CardClass : ICard, Card, _ICardEvents_Event {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IssueCard();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReadCard();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CancelCard();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BeepSound();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReadEvent();
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GenUpdateCode([MarshalAs(UnmanagedType.BStr)] string snr, [MarshalAs(UnmanagedType.BStr)] ref string update_code, int expDays);
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetServerList();
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetUserList();
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateCard();
        
        /// <summary>
        /// Handlers receive the int progress that _ICardEvents.ReadProgress delivers.
        /// </summary>
        public virtual extern event _ICardEvents_ReadProgressEventHandler ReadProgress;
    }
}
