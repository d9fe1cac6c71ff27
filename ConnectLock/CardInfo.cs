namespace ConnectLock
{
    /// <summary>
    /// Result of a card operation, and an entry of Goodum's room list; plain properties only.
    /// </summary>
    public class CardInfo
    {
        public bool Result { get; set; }
        public string Message { get; set; }
        public string RoomName { get; set; }
        public string RoomName_ViewOnGui { get; set; }
        public string CardSerialNumber { get; set; }
        public string CardNo_SendToWeb { get; set; }
        public string CheckIn { get; set; }
        public string CheckOut { get; set; }
        public string CardNo { get; set; }
        public string LockNo { get; set; }
        public string ULock { get; set; }
        public string Data { get; set; }
    }
}
