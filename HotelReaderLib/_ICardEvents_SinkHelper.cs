/*
 * Implements _ICardEvents to receive ReadProgress calls and forwards each progress value to the
 * stored delegate. When no delegate is set, the call does nothing.
 */
namespace HotelReaderLib {
    using System.Runtime.InteropServices;
    

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ICardEvents_SinkHelper : _ICardEvents {

        /// <summary>
        /// While this is null, incoming ReadProgress calls are ignored.
        /// </summary>
        public _ICardEvents_ReadProgressEventHandler m_ReadProgressDelegate;
        /// <summary>
        /// Starts at 0, and nothing in this class reads or changes it otherwise.
        /// </summary>
        public int m_dwCookie;

        public void ReadProgress(int progress) {
            if (m_ReadProgressDelegate != null) {
                m_ReadProgressDelegate(progress);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink, and it
        /// starts with no delegate.
        /// </summary>
        internal _ICardEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ReadProgressDelegate = null;
        }
    }
}
