/*
 * Names fifteen card kinds, 1 through 15, with the same names and values as CCardType, so a cast
 * through int converts between the two.
 */
namespace HotelReaderLib {
    
    
    /// <summary>
    /// There is no zero member, so default(KeyCardType) holds 0 and matches no name.
    /// </summary>
    public enum KeyCardType {
        
        AuthCard = 1,
        
        ClockCard = 2,
        
        DataCard = 3,
        
        SetCard = 4,
        
        DiableCard = 5,
        
        CheckoutCard = 6,
        
        EmergencyCard = 7,
        
        ControlCard = 8,
        
        BuildingCard = 9,
        
        FloorCard = 10,
        
        GuestCard = 11,
        
        CleaningCard = 12,
        
        MaintainCard = 13,
        
        MeetingCard = 14,
        
        MechanicalKey = 15,
    }
}
