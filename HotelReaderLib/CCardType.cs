/*
 * Names fifteen card kinds with the values 1 through 15. The same names and values appear in
 * KeyCardType.
 */
namespace HotelReaderLib {
    
    
    /// <summary>
    /// No member has the value 0, so a default CCardType matches no name.
    /// </summary>
    public enum CCardType {
        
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
