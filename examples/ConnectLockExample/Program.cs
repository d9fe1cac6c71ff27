/*
 * Runs the three lock helpers and the e-mail notice in turn against whatever encoder is attached,
 * printing each CardInfo result. Goodum loads its room list before writing, reading and erasing a
 * card. HomebikeLock needs Init, the four room-table columns and a row before it can find room
 * 305. SendEmail saves its settings before the notice is sent.
 */
using System;
using System.IO;
using ConnectLock;

namespace ConnectLockExample
{
    /// <summary>
    /// Runs the encoder jobs of ConnectLock one after another and prints each result.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Data is printed when set, otherwise CardNo_SendToWeb, so one line suits the results of
        /// both lock helpers.
        /// </summary>
        static void Print(string job, CardInfo info)
        {
            Console.WriteLine("{0}: {1} {2} {3}", job, info.Result, info.Message, info.Data ?? info.CardNo_SendToWeb);
        }

        static void Main()
        {
            Print("Goodum.Configuration", Goodum.Configuration(true, false));
            // An empty string between the quotes means rooms.txt beside the program loaded; the
            // count comes from the static list it fills.
            Console.WriteLine("Goodum.GetListRoom: '{0}' {1} rooms", Goodum.GetListRoom(Path.Combine(Common.GetStartPath(), "rooms.txt")), Goodum._ListRoom.Count);
            // Check-in is now in yyMMddHHmm form; check-out is the date two days ahead with 1200
            // appended, giving the same ten-digit form.
            Print("Goodum.WriteCard", Goodum.WriteCard("Phòng 101", DateTime.Now.ToString("yyMMddHHmm"), DateTime.Now.AddDays(2).ToString("yyMMdd") + "1200", true, false, true));
            CardInfo read = Goodum.ReadCard();
            Print("Goodum.ReadCard", read);
            Console.WriteLine("  room {0}, {1} to {2}, serial {3}", read.RoomName, read.CheckIn, read.CheckOut, read.CardSerialNumber);
            Print("Goodum.EarseCard", Goodum.EarseCard());

            HomebikeLock.Init();
            HomebikeLock.ListRooms.Columns.Add("RoomNo");
            HomebikeLock.ListRooms.Columns.Add("BldNo");
            HomebikeLock.ListRooms.Columns.Add("FlrNo");
            HomebikeLock.ListRooms.Columns.Add("RomID");
            HomebikeLock.ListRooms.Rows.Add("305", "1", "3", "5");
            Print("HomebikeLock.GetIdKhachSan", HomebikeLock.GetIdKhachSan());
            Print("HomebikeLock.WriteCard", HomebikeLock.WriteCard("305", DateTime.Now.AddDays(2)));
            read = HomebikeLock.ReadCard();
            Print("HomebikeLock.ReadCard", read);
            Console.WriteLine("  lock {0}, {1} to {2}, card {3}", read.LockNo, read.CheckIn, read.CheckOut, read.CardNo);
            Print("HomebikeLock.DeleteCard", HomebikeLock.DeleteCard());

            Console.WriteLine("SendEmail.Save: {0}", SendEmail.Save("desk@hotel.test", "secret", "manager@hotel.test", "Phòng {Ten_Phong} đã ghi thẻ", "Đã ghi thẻ cho phòng <b>{Ten_Phong}</b>.", true));
            string error = SendEmail.Write_SendEmail("305");
            Console.WriteLine("SendEmail.Write_SendEmail: {0}", error == "" ? "sent" : error);
        }
    }
}
