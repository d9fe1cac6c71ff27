/*
 * Checks HomebikeLock's hotel code, writing, reading and deleting a card, and its per-minute card
 * counter. The room table, hotel code, counter and last write time are static. So InitWithRoom
 * runs Init, rebuilds the one-row table and rereads the hotel code before each card test.
 */
using System;
using ConnectLock;
using Xunit;

namespace Tests
{
    public class HomebikeLockTests
    {
        private static void InitWithRoom()
        {
            HomebikeLock.Init();
            HomebikeLock.ListRooms.Columns.Add("RoomNo");
            HomebikeLock.ListRooms.Columns.Add("BldNo");
            HomebikeLock.ListRooms.Columns.Add("FlrNo");
            HomebikeLock.ListRooms.Columns.Add("RomID");
            HomebikeLock.ListRooms.Rows.Add("305", "1", "3", "5");
            HomebikeLock.GetIdKhachSan();
        }

        [Fact]
        public void GetIdKhachSan_ReadsTheEncodersHotelCode()
        {
            HomebikeLock.Init();

            CardInfo ret = HomebikeLock.GetIdKhachSan();

            Assert.True(ret.Result);
            Assert.Equal("0A1B2C", ret.Data);
            // The six hex digits split as 0A times 65536 plus 1B2C: 10 × 65536 + 6956 = 662316.
            Assert.Equal(0x0A * 65536 + 0x1B2C, HomebikeLock.IdKhachSan);
        }

        [Fact]
        public void WriteCard_ThenReadCard_GivesRoomTimesAndCardId()
        {
            InitWithRoom();
            // Putting the last write a minute back, with the counter at 7, makes this write the
            // first one of its minute.
            HomebikeLock.NgayGhiThe = DateTime.Now.AddMinutes(-1);
            HomebikeLock.CardNo = 7;

            CardInfo written = HomebikeLock.WriteCard("305", new DateTime(2024, 12, 31, 12, 0, 0));
            Assert.True(written.Result, written.Message);
            Assert.Equal(32, written.Data.Length);
            // Characters 6 to 15 of the 32-character data hold the check-out time in yyMMddHHmm
            // form.
            Assert.Equal("2412311200", written.Data.Substring(6, 10));
            // The first card of a new minute is numbered 0, not with the last minute's number.
            Assert.Equal("00", written.Data.Substring(16, 2));

            CardInfo read = HomebikeLock.ReadCard();
            Assert.True(read.Result, read.Message);
            Assert.Equal("010305", read.LockNo);
            // When read back, check-out gains two digits for seconds; check-in is the time of
            // writing, so only its date part is compared.
            Assert.Equal("241231120000", read.CheckOut);
            Assert.Equal(DateTime.Now.ToString("yyMMdd"), read.CheckIn.Substring(0, 6));
            Assert.Equal("1", read.ULock);
            Assert.Equal(written.CardNo, read.CardNo);
            Assert.StartsWith(written.Data, read.Data);
        }

        [Fact]
        public void WriteCard_UnknownRoomWritesNothingAndKeepsTheNumber()
        {
            InitWithRoom();
            HomebikeLock.DeleteCard();
            // The counter is set to 3 so the test can show that a refused write does not advance
            // it; the card stays blank from DeleteCard.
            HomebikeLock.CardNo = 3;

            CardInfo ret = HomebikeLock.WriteCard("999", DateTime.Now);

            Assert.False(ret.Result);
            Assert.Equal("Không tìm thấy tên phòng 999", ret.Message);
            Assert.Equal(3, HomebikeLock.CardNo);
            Assert.Equal("Thẻ trống hoặc đã bị hủy (-4)", HomebikeLock.ReadCard().Message);
        }

        [Fact]
        public void ReadCard_OfAnotherHotelIsRefused()
        {
            InitWithRoom();
            HomebikeLock.WriteCard("305", DateTime.Now.AddDays(1));

            // Changing the static hotel code after the write makes the id stored on the card
            // differ from the one ReadCard compares it with.
            HomebikeLock.IdKhachSan += 1;
            CardInfo read = HomebikeLock.ReadCard();

            Assert.False(read.Result);
            Assert.Equal("ID thẻ không khớp (-3)", read.Message);
        }

        [Fact]
        public void DeleteCard_GivesWhatTheCardHeldAndBlanksIt()
        {
            InitWithRoom();
            CardInfo written = HomebikeLock.WriteCard("305", DateTime.Now.AddDays(1));

            CardInfo deleted = HomebikeLock.DeleteCard();

            Assert.True(deleted.Result);
            Assert.StartsWith(written.Data, deleted.Data);
            Assert.False(HomebikeLock.ReadCard().Result);
        }

        [Fact]
        public void NextCard_CountsWithinAMinuteAndRestartsInTheNext()
        {
            // Within the minute of the last write the count goes from 14 to 15; the next call, in
            // that same minute, gives 0; a call in a later minute restarts from 5 to 0.
            HomebikeLock.NgayGhiThe = new DateTime(2024, 12, 31, 10, 5, 1);
            HomebikeLock.CardNo = 14;

            HomebikeLock.NextCard(new DateTime(2024, 12, 31, 10, 5, 59));
            Assert.Equal(15, HomebikeLock.CardNo);
            HomebikeLock.NextCard(new DateTime(2024, 12, 31, 10, 5, 30));
            Assert.Equal(0, HomebikeLock.CardNo);

            HomebikeLock.CardNo = 5;
            HomebikeLock.NextCard(new DateTime(2024, 12, 31, 10, 6, 0));
            Assert.Equal(0, HomebikeLock.CardNo);
        }
    }
}
