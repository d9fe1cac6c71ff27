/*
 * Declares the dispatch-only event interface that CardClass raises, and the managed delegate type
 * used for its ReadProgress handlers.
 */
namespace HotelReaderLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("C78D9513-D32A-4914-9F44-F8AE45467CB3")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ICardEvents {
        
        /// <summary>
        /// The interface is dispatch-only, so this call arrives by DispId 1 rather than by
        /// position.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReadProgress(int progress);
    }

    /// <summary>
    /// ComVisible(false) keeps the delegate from being exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _ICardEvents_ReadProgressEventHandler(int progress);
}
