/*
 * Wraps a native lock-card library so that the app can configure the lock type, write guest cards,
 * read them back and erase them. Each card call returns a CardInfo holding a success flag, a
 * message and a serial-plus-room string built by GetCardNo. WriteCard looks the room up in the
 * static _ListRoom, so GetListRoom must load the room file before any card is written.
 * Configuration sets the static LockType and saves it in the registry, and the Is5RF50 and Is4RF57
 * checks read that field.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ConnectLock
{
    public class Goodum
    {
        [DllImport("LockSDK.dll")]
        public static extern int TP_Configuration(Int16 LockType);
        [DllImport("LockSDK.dll")]
        public static extern int TP_MakeGuestCardEx(System.Text.StringBuilder card_snr, string room_no, string checkin_time, string checkout_time, Int16 iflags);   //làm thẻ khách nghi
        [DllImport("LockSDK.dll")]
        public static extern int TP_ReadGuestCard(System.Text.StringBuilder card_snr, System.Text.StringBuilder room_no, System.Text.StringBuilder checkin_time, System.Text.StringBuilder checkout_time); //đọc thẻ khách
        [DllImport("LockSDK.dll")]
        public static extern int TP_ReadGuestCardEx(System.Text.StringBuilder card_snr, System.Text.StringBuilder room_no, System.Text.StringBuilder checkin_time, System.Text.StringBuilder checkout_time, ref int iflags); //擴展類型的讀客人卡
        [DllImport("LockSDK.dll")]
        public static extern int TP_CancelCard(System.Text.StringBuilder card_snr);  //xóa thẻ
        [DllImport("LockSDK.dll")]
        public static extern int TP_GetCardSnr(System.Text.StringBuilder card_snr); //取卡號碼

        /// <summary>
        /// Pairs each name shown in the GUI with the room code sent to the library. GetListRoom
        /// fills it, and WriteCard only searches it.
        /// </summary>
        public static List<CardInfo> _ListRoom = new List<CardInfo>();

        /// <summary>
        /// Stays 0 until Configuration succeeds. It holds only the values 0, 4 or 5 that
        /// Configuration sends.
        /// </summary>
        public static int LockType;

        /// <summary>
        /// Turns a native return code into a text label. Only 1 means success, and any code not
        /// listed here, such as -6, becomes "ERROR". Callers append the label to their own message,
        /// so a successful write ends in "SUCCESS".
        /// </summary>
        public static string CheckErr(int iret)
        {
            string sret;
            switch (iret)
            {
                case 1:
                    sret = "SUCCESS";
                    break;
                case -1:
                    sret = "ERROR_NOCARD";
                    break;
                case -2:
                    sret = "ERROR_NOREADE";
                    break;
                case -3:
                    sret = "ERROR_INVALIDCARD";
                    break;
                case -4:
                    sret = "ERROR_CARDTYPE";
                    break;
                case -5:
                    sret = "ERROR_READCARD";
                    break;
                case -8:
                    sret = "ERROR_INPUT";
                    break;
                case -29:
                    sret = "ERROR_REG";
                    break;
                default:
                    sret = "ERROR";
                    break;
            }
            return sret;
        }

        public static bool Is5RF50()
        {
            if (LockType == 5)
            {
                return true;
            }

            return false;

        }

        public static bool Is4RF57()
        {
            if (LockType == 4)
            {
                return true;
            }

            return false;

        }


        public static CardInfo ReadCard()
        {
            var retCardInfo = new CardInfo()
            {
                Result = false,
                Message = string.Empty,
                RoomName = string.Empty,
                CardSerialNumber = "",
                CardNo_SendToWeb = ""
            };

            try
            {
                // The library writes into these buffers. Their capacity of 100 characters is the
                // most it can write into each one.
                StringBuilder card_snr = new StringBuilder(100);
                StringBuilder room_no = new StringBuilder(100);
                StringBuilder checkin_time = new StringBuilder(100);
                StringBuilder checkout_time = new StringBuilder(100);
                string stat = "";

                int iflags = 0;


                // The flags come back through the ref parameter. Their bits have the same meaning
                // as the bits WriteCard sets.
                int iret = TP_ReadGuestCardEx(card_snr, room_no, checkin_time, checkout_time, ref iflags);



                if (iret == 1)
                {

                    // CheckIn and CheckOut are filled only on this path. On failure they keep
                    // their default values.
                    retCardInfo.Result = true;
                    retCardInfo.RoomName = room_no.ToString();
                    retCardInfo.CardSerialNumber = card_snr.ToString();
                    retCardInfo.CheckIn = checkin_time.ToString();
                    retCardInfo.CheckOut = checkout_time.ToString();
                    retCardInfo.Message = "Đọc thẻ thành công!";
                    retCardInfo.CardNo_SendToWeb = GetCardNo(retCardInfo.CardSerialNumber, retCardInfo.RoomName);

                    stat = "card_snr: " + card_snr.ToString() + "\n";//Số seri thẻ
                    stat += "roomno: " + room_no.ToString() + "\n";//Số phòng
                    stat += "intime: " + checkin_time.ToString() + "\n";//ngày check in
                    stat += "outtime: " + checkout_time.ToString() + "\n";//ngày check out
                    stat += "iflags: 0x" + iflags.ToString("X1") + "\n";
                    if ((iflags & 1) != 0)
                        stat += "OPEN_BLOCK\n";//Thẻ cho phép mở khóa
                    if ((iflags & 8) == 0)
                        stat += "RELACE_OLDCARD\n";//thẻ thay thế cũ
                    if ((iflags & 128) != 0)
                        stat += "CHECKIN_TIME\n";//thẻ kiểm tra thời gian

                }
                else
                {
                    // On a failed read, the message is only the label from CheckErr.
                    retCardInfo.Message = CheckErr(iret);
                }
            }
            catch (Exception)
            {
                // An exception from the native call, for example when the DLL cannot be loaded,
                // ends up here with Result still false.
                retCardInfo.Message = "Lỗi đọc thẻ!";
            }

            return retCardInfo;

        }

        /// <summary>
        /// Despite its name, cardno is matched against RoomName_ViewOnGui and not used as a serial
        /// number. The three booleans are turned into the flag bits given to the library.
        /// </summary>
        public static CardInfo WriteCard(string cardno, string checkin, string checkout, bool choPhepMoKhoa, bool thayTheCu, bool kiemTraThoiGian)
        {
            var retCardInfo = new CardInfo()
            {
                Result = false,
                Message = "",
                RoomName = "",
                CardSerialNumber = "",
                CardNo_SendToWeb = ""
            };
            try
            {
                StringBuilder cardSerialNumber = new StringBuilder(100);

                    string RoomName = "";

                    // The search input is trimmed to match the trimmed names stored by
                    // GetListRoom. If there are duplicate GUI names, the first one wins.
                    var findRoom = _ListRoom.Where(x => x.RoomName_ViewOnGui == cardno.Trim()).FirstOrDefault();

                    // An empty _ListRoom, meaning GetListRoom was never run or found no file,
                    // makes every write stop here.
                    if (findRoom == null)
                    {
                        retCardInfo.Message = "Lỗi: Không tìm thấy phòng có tên là: " + cardno;
                        return retCardInfo;
                    }
                    else
                    {
                        RoomName = findRoom.RoomName;
                    }


                    // The old-card bit is set when thayTheCu is false. This is the reverse of the
                    // other two flags, and ReadCard shows RELACE_OLDCARD when that bit is clear.
                    // For example, true, false, true gives 0x01+0x08+0x80 = 0x89.
                    Int16 iflags = 0;
                    if (choPhepMoKhoa)
                        iflags += 0x01;//Thẻ cho phép mở khóa
                    if (thayTheCu == false)
                        iflags += 0x08;//thẻ thay thế cũ
                    if (kiemTraThoiGian)
                        iflags += 0x80;//thẻ kiểm tra thời gian

                    int iret = TP_MakeGuestCardEx(cardSerialNumber, RoomName, checkin, checkout, iflags);

                    // Room and serial are copied even when the call fails, so a failed write can
                    // still return a room name.
                    retCardInfo.RoomName = RoomName;
                    retCardInfo.CardSerialNumber = cardSerialNumber.ToString();


                    retCardInfo.Result = iret == 1;
                    retCardInfo.Message = (iret == 1 ? "Tạo thẻ thành công!" : "Tạo thẻ không thành công!");
                    retCardInfo.Message += CheckErr(iret);

                    retCardInfo.CardNo_SendToWeb = GetCardNo(retCardInfo.CardSerialNumber, retCardInfo.RoomName);
            }
            catch (Exception ex)
            {
                retCardInfo.Message = $"{ex.Message}\nLỗi trong quá trình tạo thẻ!";
            }

            return retCardInfo;
        }

        public static CardInfo EarseCard()
        {
            var retCardInfo = new CardInfo()
            {
                Result = false,
                Message = "",
                CardSerialNumber = "",
                RoomName = "",
                CardNo_SendToWeb = ""
            };

            try
            {
                // This buffer has the default capacity, unlike the capacity-100 buffers used for
                // reads and writes.
                StringBuilder card_snr = new StringBuilder();
                int iret = TP_CancelCard(card_snr);
                retCardInfo.Result = iret == 1;
                retCardInfo.Message = (iret == 1 ? "Xóa thẻ thành công!" : "Xóa thẻ thất bại!") + CheckErr(iret);
                // CardSerialNumber and RoomName are still the empty strings set above. GetCardNo
                // therefore gives "000000" here.
                retCardInfo.CardNo_SendToWeb = GetCardNo(retCardInfo.CardSerialNumber, retCardInfo.RoomName);

            }
            catch (Exception ex)
            {
                // On an exception the message is just the exception text, and Result stays false.
                retCardInfo.Message = $"{ex.Message}\n";
            }

            return retCardInfo;
        }


        /// <summary>
        /// Cấu hình
        /// </summary>
        /// <param name="card_5RF50">Loại thẻ</param>
        /// <param name="card_4RF57">Loại thẻ</param>
        /// <returns></returns>
        public static CardInfo Configuration(bool card_5RF50, bool card_4RF57)
        {
            var retCardInfo = new CardInfo()
            {
                Result = false,
                Message = ""
            };

            try
            {
                // The static LockType changes below only after the library accepts the value. If
                // both types are chosen, 4 wins because it is checked last; if neither is chosen,
                // 0 is sent.
                Int16 lockType = 0;
                if (card_5RF50)
                {
                    lockType = 5;
                }
                if (card_4RF57)
                {
                    lockType = 4;
                }
                int iret = TP_Configuration(lockType);
                if (iret == 1)
                {
                    LockType = lockType;
                    Savereg("LockType", lockType.ToString());
                    retCardInfo.Result = true;
                    retCardInfo.Message = "Thành công.";

                }
                // The label is appended in both cases. Success reads "Thành công.SUCCESS", and
                // failure is the label alone.
                retCardInfo.Message += CheckErr(iret);
            }
            catch (Exception ex)
            {
                // If the catch runs after a successful TP_Configuration, LockType has already
                // changed even though Result reports false.
                retCardInfo.Message = ex.Message ?? "";
            }

            return retCardInfo;

        }

        /// <summary>
        /// Ghép số thẻ và tên phòng, để gửi lên Web Server kiểm tra 
        /// </summary>
        /// <param name="cardSerialNumber">Số serien của thẻ</param>
        /// <param name="roomName">Tên phòng</param>
        /// <returns></returns>
        public static string GetCardNo(string cardSerialNumber, string roomName)
        {
            // Null inputs become empty strings so that the concatenation and Trim below cannot
            // throw.
            if (cardSerialNumber == null)
            {
                cardSerialNumber = "";
            }

            if (roomName == null)
            {
                roomName = "";
            }

            // The room is trimmed and left-padded with zeros to at least six characters, then
            // appended to the serial. For example, "AB12" and " 305" give "AB12000305". A room
            // longer than six characters is kept whole.
            return cardSerialNumber + roomName.Trim().PadLeft(6, '0');
        }


        /// <summary>
        /// Writes always go to the fixed Software\BrateRelLock subkey under HKEY_LOCAL_MACHINE. Any
        /// failure, such as missing rights, is swallowed, so the caller cannot tell whether the
        /// value was saved.
        /// </summary>
        public static void Savereg(string keyName, object value)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine;
                using (RegistryKey sk1 = rk.CreateSubKey("Software\\BrateRelLock"))
                    sk1?.SetValue(keyName, value);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads from any subkey path given by the caller. A missing key, a missing value or text
        /// that is not an integer all return 0, the same value as an unset LockType.
        /// </summary>
        public static int Readreg(string path, string keyName)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine;
                using (RegistryKey sk1 = rk.OpenSubKey(path))
                    return int.Parse(sk1.GetValue(keyName).ToString());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Works like Readreg but returns the raw text, with "" for every failure.
        /// </summary>
        public static string ReadregPath(string path, string keyName)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine;
                using (RegistryKey sk1 = rk.OpenSubKey(path))
                    return sk1.GetValue(keyName).ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Loads lines of the form "guiName=roomCode" and returns "" on success or an error text
        /// otherwise.
        /// </summary>
        public static string GetListRoom(string path)
        {
            string ret = "";
            try
            {
                if (File.Exists(path))
                {
                    var allRoom = File.ReadAllLines(path);

                    // The list is cleared only once the file exists, so a missing file keeps the
                    // previous rooms. An exception partway through the loop leaves a partial list.
                    _ListRoom.Clear();

                    foreach (string item in allRoom)
                    {
                        // Only the first two parts are used, so "101=A=B" maps 101 to "A". Lines
                        // without '=' are skipped.
                        string[] splitRoom = item.Split('=');
                        if (splitRoom.Length > 1)
                        {
                            _ListRoom.Add(new CardInfo() { RoomName_ViewOnGui = splitRoom[0].Trim(), RoomName = splitRoom[1].Trim() });
                        }
                    }
                }
                else
                {
                    ret = "Không tìm thấy file: " + path;
                }
            }
            catch (Exception ex)
            {
                ret = ex.Message;
            }

            return ret;
        }
    }




}
