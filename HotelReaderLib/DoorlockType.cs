/*
 * Has the same seven names and values, 0 through 6, as CLockType, so the default value 0 is
 * NO_LOCK.
 */
namespace HotelReaderLib {
    
    
    public enum DoorlockType {
        
        NO_LOCK = 0,
        
        OIC_LOCK = 1,
        
        CIC_LOCK = 2,
        
        TEMIC_LOCK = 3,
        
        MIFARE_LOCK = 4,
        
        IBUTTON_LOCK = 5,
        
        MAGNETIC_LOCK = 6,
    }
}
