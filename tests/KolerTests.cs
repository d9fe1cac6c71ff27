/*
 * Calls Koler's reader functions directly: it configures the reader, makes a guest card, reads the
 * card and its serial back, cancels it, and confirms that a read then fails. Each function returns
 * 1 on success, and CheckErr turns a return code into text. StringBuilders of capacity 100 are the
 * output buffers the calls fill.
 */
using System.Text;
using ConnectLock;
using Xunit;

namespace Tests
{
    public class KolerTests
    {
        [Fact]
        public void DirectCalls_MakeReadAndCancelAGuestCard()
        {
            Assert.Equal("Thành công", Koler.CheckErr(Koler.TP_Configuration(5)));
            Assert.Equal("Tham số không hợp lệ", Koler.CheckErr(Koler.TP_Configuration(7)));

            var snr = new StringBuilder(100);
            Assert.Equal(1, Koler.TP_MakeGuestCard(snr, "0101", "2412301400", "2412311200", 0x01));

            var readSnr = new StringBuilder(100);
            var room = new StringBuilder(100);
            var checkin = new StringBuilder(100);
            var checkout = new StringBuilder(100);
            Assert.Equal(1, Koler.TP_ReadGuestCard(readSnr, room, checkin, checkout));
            Assert.Equal("0101", room.ToString());
            Assert.Equal("2412311200", checkout.ToString());
            Assert.Equal(snr.ToString(), readSnr.ToString());

            var cardSnr = new StringBuilder(100);
            Assert.Equal(1, Koler.TP_GetCardSnr(cardSnr));
            Assert.Equal(snr.ToString(), cardSnr.ToString());

            // Once the card is cancelled, the same read call no longer returns 1; the failure is
            // checked through its CheckErr text.
            Assert.Equal(1, Koler.TP_CancelCard(new StringBuilder(100)));
            int blank = Koler.TP_ReadGuestCard(readSnr, room, checkin, checkout);
            Assert.Equal("Thẻ không hợp lệ", Koler.CheckErr(blank));
        }
    }
}
