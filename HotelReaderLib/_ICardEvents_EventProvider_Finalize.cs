namespace HotelReaderLib {
    
    
    internal sealed partial class _ICardEvents_EventProvider {
        
        /// <summary>
        /// Undoes what the ReadProgress add accessor set up: each sink helper's cookie is
        /// unadvised and the connection point released. Throws nothing.
        /// </summary>
#pragma warning disable 0465
        public void Finalize()
#pragma warning restore 0465
        {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint != null)) {
                    int helperCount = this.m_aEventSinkHelpers.Count;
                    for (int helperIndex = 0; (helperIndex < helperCount); helperIndex = (helperIndex + 1)) {
                        HotelReaderLib._ICardEvents_SinkHelper sinkHelper = ((HotelReaderLib._ICardEvents_SinkHelper)(this.m_aEventSinkHelpers[helperIndex]));
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (System.Exception) {
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
