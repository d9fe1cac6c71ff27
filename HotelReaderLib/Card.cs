namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new Card()` creates CardClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("DD12983A-0C1C-474E-9CDA-17A805DCA76D")]
    [CoClass(typeof(CardClass))]
    public interface Card : ICard, _ICardEvents_Event {
    }
}
