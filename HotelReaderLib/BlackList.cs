namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Coclass interface: `new BlackList()` creates BlackListClass through the COM server.
    /// </summary>
    [ComImport()]
    [Guid("520AF97D-D076-418D-9533-BE4C41D5B0FB")]
    [CoClass(typeof(BlackListClass))]
    public interface BlackList : IBlackList {
    }
}
