/*
 * Plain data holder pairing a room's Name with its LockNo string.
 */
namespace ConnectLock
{
    public class Room
    {
        /// <summary>
        /// Both properties start null and accept any value unchecked.
        /// </summary>
        public string Name { get; set; }
        public string LockNo { get; set; }

    }
}
