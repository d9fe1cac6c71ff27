/*
 * Drives a card encoder through a native library to read, write and erase guest key cards,
 * wrapping each outcome in a CardInfo with a Result flag and a status message. GetIdKhachSan
 * should run first, since it stores the derived number in IdKhachSan, which the read, write and
 * erase calls pass to the library. WriteCard also needs ListRooms to hold rows with RoomNo, BldNo,
 * FlrNo and RomID columns, and it advances the per-minute card counter through NextCard. All state
 * is static and shared by every caller.
 */
using System;
using System.Runtime.InteropServices;

namespace ConnectLock
{
    public class HomebikeLock
    {
        /// <summary>
        /// Native entry points imported by P/Invoke; each returns an int status, which the methods
        /// below treat as success when it is 0, and fills the buffer it is given.
        /// </summary>
        [DllImport("V9RF.dll")]
        public static extern int Buzzer(int sc);
        [DllImport("V9RF.dll")]
        public static extern int GetDLLVersionA(byte[] aType);
        [DllImport("V9RF.dll")]
        public static extern int Getcoid(byte[] dlscoid);
        [DllImport("V9RF.dll")]
        public static extern int ReadCard(byte[] carddata);
        [DllImport("V9RF.dll")]
        public static extern int CardEraseA(int coid, byte[] carddata);
        [DllImport("V9RF.dll")]
        public static extern int WriteGuestCardA(int dlscoid, byte cardno, byte dai, byte llock, char[] EDate, char[] RoomNo, byte[] cardhexstr);
        [DllImport("V9RF.dll")]
        public static extern int GetGuestCardinfoA(int dlscoid, byte[] carddata, byte[] lockno);

        /// <summary>
        /// Room table searched by WriteCard; Init leaves it empty, so until rows are added every
        /// write ends with a room-not-found result.
        /// </summary>
        public static System.Data.DataTable ListRooms;
        /// <summary>
        /// Stays 0 until GetIdKhachSan succeeds, and Init does not reset it.
        /// </summary>
        public static int IdKhachSan;
        public static DateTime NgayGhiThe { get; set; }
        /// <summary>
        /// Counter kept in 0..15 by NextCard and passed to the writer as the card number byte.
        /// </summary>
        public static int CardNo { get; set; }

        public static void Init()
        {
            CardNo = 0;
            NgayGhiThe = DateTime.Now;
            ListRooms = new System.Data.DataTable();
        }

        /// <summary>
        /// Compares the two times only to the minute by formatting both, so 10:05:10 and 10:05:50
        /// match; within one minute the counter runs 0,1,...,15 and wraps from 15 to 0, and any
        /// other minute resets it to 0.
        /// </summary>
        public static void NextCard(DateTime checkIn)
        {
            if (checkIn.ToString("dd/MM/yyyy HH:mm") == NgayGhiThe.ToString("dd/MM/yyyy HH:mm"))
            {
                CardNo++;
                if (CardNo == 16)
                {
                    CardNo = 0;
                }
            }
            else
            {
                CardNo = 0;
            }

            NgayGhiThe = checkIn;
        }


        public static CardInfo GetIdKhachSan()
        {
            var result = new CardInfo();
            result.Result = false;

            int i = 0;
            int res = 0;
            byte[] pdlscoid = new byte[20];
            string strhex = "";

            res = Getcoid(pdlscoid);
            if (res == 0)
            {
                // The first six bytes of the 20-byte buffer become six characters, kept in Data.
                for (i = 0; i < 6; i++)
                    strhex = strhex + ((char)pdlscoid[i]).ToString();
                result.Data = strhex;
                // Multiplication and % bind tighter than +, so this is the first two hex digits
                // times 65536 plus the last four hex digits modulo 16383; for "01000A" that gives
                // 1*65536 + (10 % 16383) = 65546. Non-hex characters make Convert.ToInt32 throw,
                // and nothing here catches it.
                i = Convert.ToInt32(strhex.Substring(0, 2), 16) * 65536 + Convert.ToInt32(strhex.Substring(2, 4), 16) % 16383;
                IdKhachSan = i;

                result.Result = true;
                result.Message = string.Format("Đọc thẻ thành công (result: {0})", i);
            }
            else
            {
                result.Result = false;
                result.Message = string.Format("Không lấy được ID khách sạn (result: {0})", res);
            }
            return result;

        }

        public static CardInfo ReadCard()
        {
            var result = new CardInfo();
            result.Result = false;

            byte[] pcarddata = new byte[128];
            byte[] plockno = new byte[50];

            int res, i;
            string CheckIn = "";
            string CheckOut = "";
            string GuestName = "";
            string ULock = "";
            string RoomNo = "";
            string CardID = "";

            // The guest name and the 40-character lock string are built before the status is
            // checked, but only the success branch uses them; each byte becomes one char, zero
            // bytes included.
            res = GetGuestCardinfoA(IdKhachSan, pcarddata, plockno);
            for (i = 0; i < 40; i++)
            {
                GuestName = GuestName + ((char)pcarddata[i]).ToString();
            }

            string strLockNo = "";
            for (i = 0; i < 40; i++)
            {
                strLockNo = strLockNo + ((char)plockno[i]).ToString();
            }
            if (res == 0)
            {
                // Layout of plockno: characters 0-5 room, 6-17 check-in, 18-29 check-out, 30 the
                // ULock flag, 32-39 card ID; character 31 is skipped.
                for (i = 0; i < 6; i++)
                    RoomNo = RoomNo + ((char)plockno[i]).ToString();
                for (i = 6; i < 18; i++)
                    CheckIn = CheckIn + ((char)plockno[i]).ToString();
                for (i = 18; i < 30; i++)
                    CheckOut = CheckOut + ((char)plockno[i]).ToString();
                for (i = 32; i < 40; i++)
                    CardID = CardID + ((char)plockno[i]).ToString();
                ULock = ((char)plockno[30]).ToString();

                result = new CardInfo()
                {
                    CardNo = CardID,
                    LockNo = RoomNo,
                    CheckIn = CheckIn,
                    CheckOut = CheckOut,
                    ULock = ULock,
                    Data = GuestName,
                    Result = true,
                    Message = "Đọc thẻ thành công. " + strLockNo
                };
            }
            else if (res == 1)
            {
                // Codes 1, -2, -3 and -4 each get their own message; any other non-zero status
                // falls to the last branch with the raw code in its text.
                result.Result = false;
                result.Message = string.Format("Không thể kết nối với thẻ ({0})", res);
            }
            else if (res == -2)
            {
                result.Result = false;
                result.Message = string.Format("Thẻ không hợp lệ ({0})", res);
            }
            else if (res == -3)
            {
                result.Result = false;
                result.Message = string.Format("ID thẻ không khớp ({0})", res);
            }
            else if (res == -4)
            {
                result.Result = false;
                result.Message = string.Format("Thẻ trống hoặc đã bị hủy ({0})", res);
            }
            else
            {
                result.Result = false;
                result.Message = string.Format("Giá trị trả lại không xác định ({0})", res);
            }

            return result;
        }

        public static CardInfo WriteCard(string tenPhong, DateTime endDate)
        {
            var result = new CardInfo();
            result.Result = false;

            string BiRmNo = null;
            // Only the first row whose RoomNo text equals tenPhong is used.
            foreach (System.Data.DataRow dr in ListRooms.Rows)
            {
                if (dr["RoomNo"].ToString() == tenPhong)
                {
                    // Each field is right-aligned to at least two characters with spaces turned
                    // into zeros, so BldNo 1, FlrNo 3, RomID 5, RoomNo 12 gives "01030512"; a
                    // wider value is kept whole, which shifts the later fields.
                    BiRmNo = string.Format("{0,2}", dr["BldNo"]).Replace(" ", "0") +
                             string.Format("{0,2}", dr["FlrNo"]).Replace(" ", "0") +
                             string.Format("{0,2}", dr["RomID"]).Replace(" ", "0") +
                             string.Format("{0,2}", dr["RoomNo"]).Replace(" ", "0");
                    break;
                }
            }

            // With no match the method returns before the counter or the encoder is touched.
            if (BiRmNo == null)
            {
                result.Result = false;
                result.Message = "Không tìm thấy tên phòng " + tenPhong;
                return result;
            }


            NextCard(DateTime.Now); //Cap nhat lai thoi gian ghi the va the so
            // The number is taken after NextCard, so a write at a new minute gets 0 and not the
            // previous minute's value.
            byte bcardno = Convert.ToByte(CardNo);

            byte bdai = Convert.ToByte(0);
            byte block = Convert.ToByte(1);
            string strCardID = "";


            // Ten characters, two-digit year, month, day, then 24-hour hour and minute, filling
            // the ten-slot chEndDate array.
            string strEndDate = endDate.ToString("yyMMdd") + endDate.ToString("HHmm");
            byte[] pcarddata = new byte[128];
            char[] chBiRmNo = new char[6];
            char[] chEndDate = new char[10];
            int iRes;
            int i;
            // Only the first six characters of the room code are copied, which in the example
            // above is "010305".
            for (i = 0; i < 6; i++)
            {
                chBiRmNo[i] = Convert.ToChar(BiRmNo.Substring(i, 1));
            }
            for (i = 0; i < 10; i++)
            {
                chEndDate[i] = Convert.ToChar(strEndDate.Substring(i, 1));
            }
            iRes = WriteGuestCardA(IdKhachSan, bcardno, bdai, block, chEndDate, chBiRmNo, pcarddata);
            if (iRes == 0)
            {
                // On success the buzzer sounds, the first 32 output bytes become Data, and the
                // card number is characters 18-25 of that string.
                HomebikeLock.Buzzer(50);
                for (i = 0; i < 32; i++)
                {
                    strCardID = strCardID + ((char)pcarddata[i]).ToString();
                }
                result.Data = strCardID;
                result.CardNo = result.Data.Substring(18, 8);
                result.Result = true;
                result.Message = "Tạo thẻ thành công. " + result.Data;
            }
            else
            {
                result.Result = false;
                result.Message = "Tạo thẻ thất bại";
            }


            return result;
        }

        public static CardInfo DeleteCard()
        {
            var result = new CardInfo();
            result.Result = false;

            int i, res;
            string strid = "";
            byte[] plocno = new byte[128];
            // Erase writes what the card held into plocno, which the Data string is built from.
            res = CardEraseA(IdKhachSan, plocno);
            // The 400 ms pause follows every erase, whatever its status.
            System.Threading.Thread.Sleep(400);
            if (res == 0)
            {
                HomebikeLock.Buzzer(50);
                // On success the first 38 returned bytes become Data.
                for (i = 0; i < 38; i++)
                {
                    strid = strid + ((char)plocno[i]).ToString();
                }
                result.Result = true;
                result.Data = strid;
                result.Message = "Xóa thẻ thành công.";
            }
            else
            {
                result.Result = false;
                result.Message = "Xóa thẻ thất bại.";
            }

            return result;
        }
    }
}
