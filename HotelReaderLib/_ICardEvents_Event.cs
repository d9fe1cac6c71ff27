namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Event interface of _ICardEvents; _ICardEvents_EventProvider connects its handlers to the
    /// reader's connection point.
    /// </summary>
    [ComEventInterface(typeof(_ICardEvents), typeof(_ICardEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _ICardEvents_Event {
        
        event _ICardEvents_ReadProgressEventHandler ReadProgress;
    }
}
