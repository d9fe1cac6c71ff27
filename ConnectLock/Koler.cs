/*
 * Declares P/Invoke entry points into LockSDK.dll for choosing a lock type, writing and reading
 * guest cards, cancelling a card and reading a card serial number. It also turns their integer
 * return codes into Vietnamese status text. The methods share no state in this class, and callers
 * pass each native result to CheckErr for display.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ConnectLock
{
    public class Koler
    {
        [DllImport("LockSDK.dll")]
        public static extern int TP_Configuration(
            short LockType
            );
        [DllImport("LockSDK.dll")]
        public static extern int TP_MakeGuestCard(
            StringBuilder card_snr, string room_no,String checkin_time, String checkout_time,
            short iflags
            );
        [DllImport("LockSDK.dll")]
        public static extern int TP_ReadGuestCard(
           StringBuilder card_snr, StringBuilder room_no, StringBuilder checkin_time, StringBuilder checkout_time
           );
        [DllImport("LockSDK.dll")]
        public static extern int TP_CancelCard(
            StringBuilder card_snr);
        [DllImport("LockSDK.dll")]
        public static extern int TP_GetCardSnr(
            StringBuilder card_snr);

        public static string CheckErr(int iret)
        {
            string s_ret = "";
            switch (iret)
            {
                case 1:
                    s_ret = "Thành công";
                    break;
                case -1:
                    s_ret = "Không có thẻ";
                    break;
                case -2:
                    s_ret = "Không có đầu đọc thẻ";
                    break;
                case -3:
                    s_ret = "Thẻ không hợp lệ";
                    break;
                case -4:
                    s_ret = "Lỗi loại thẻ";
                    break;
                case -5:
                    s_ret = "Đọc và ghi thẻ lỗi";
                    break;
                case -8:
                    s_ret = "Tham số không hợp lệ";
                    break;
                case -29:
                    s_ret = "Chưa đăng ký";
                    break;
                // Unlisted codes, including 0, -6 and -7, fall back to the same text as -1, so an
                // unknown failure reads as a missing card.
                default:
                    s_ret = "Không có thẻ";
                    break;
            }
            return s_ret;
        }
    }
}
