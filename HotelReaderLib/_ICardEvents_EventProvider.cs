/*
 * Bridges .NET event subscriptions to a COM connection point. Each handler added to ReadProgress
 * gets its own sink helper, which is advised on the point, and the returned cookie is kept for
 * removal. The point is looked up lazily on the first add and released when the last helper goes,
 * so a later add looks it up again. Both accessors lock on the instance.
 */
namespace HotelReaderLib {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Connects ReadProgress handlers to the reader's _ICardEvents connection point.
    /// </summary>
    internal sealed partial class _ICardEvents_EventProvider : _ICardEvents_Event, System.IDisposable
    {
        
        /// <summary>
        /// Set by the constructor; Init queries it whenever the connection point must be found
        /// again.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per added handler; null before the first add and after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means not yet found or already released, which tells the add accessor to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pPoint = null;
            System.Guid eventsIid = new System.Guid(new byte[] { 19, 149, 141, 199, 42, 211, 20, 73, 159, 68, 248, 174, 69, 70, 124, 179 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref eventsIid, out pPoint);
            this.m_ConnectionPoint = pPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        public event HotelReaderLib._ICardEvents_ReadProgressEventHandler ReadProgress {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    HotelReaderLib._ICardEvents_SinkHelper sinkHelper = new HotelReaderLib._ICardEvents_SinkHelper();
                    int dwCookie = 0;
                    // Advise returns the cookie that Unadvise needs later; adding the same
                    // delegate twice creates two helpers and two cookies.
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    sinkHelper.m_ReadProgressDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove {
                System.Threading.Monitor.Enter(this);
                try {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int helperCount = this.m_aEventSinkHelpers.Count;
                        int helperIndex = 0;
                        for (
                        ; (helperIndex < helperCount); 
                        ) {
                            HotelReaderLib._ICardEvents_SinkHelper sinkHelper = ((HotelReaderLib._ICardEvents_SinkHelper)(this.m_aEventSinkHelpers[helperIndex]));
                            // Only the first matching helper is removed, so a handler added twice
                            // needs two removes; with no match nothing changes.
                            if (((sinkHelper.m_ReadProgressDelegate != null) 
                                        && sinkHelper.m_ReadProgressDelegate.Equals(value))) {
                                this.m_aEventSinkHelpers.RemoveAt(helperIndex);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // helperCount was read before RemoveAt: with two helpers one
                                // remains and the point is kept; with one, the point is released
                                // and both fields go null, so the next add runs Init again.
                                if ((helperCount > 1)) {
                                    break;
                                }
                                else {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                            }
                            helperIndex = (helperIndex + 1);
                        }
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        public _ICardEvents_EventProvider(object pContainer)
        {
            // The cast throws if pContainer lacks the interface; a null container passes here but
            // makes the first add fail.
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(pContainer));
        }
        
        public void Dispose()
        {
            this.Finalize();
            // Stops the collector from calling Finalize again after it has just run here.
            System.GC.SuppressFinalize(this);
        }
    }
}
