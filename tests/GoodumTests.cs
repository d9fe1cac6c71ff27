/*
 * Checks Goodum against the attached reader: loading the room list from a file, building card
 * numbers, configuring the lock type, and writing, reading and erasing a card. Goodum keeps its
 * room list and lock type in static state, so each card test loads its own rooms file first. The
 * card one test leaves behind is the one the next test finds.
 */
using System.IO;
using ConnectLock;
using Xunit;

// The stand-ins keep their one card in the process, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class GoodumTests
    {
        /// <summary>
        /// Each call writes a new temporary file with one line per argument and returns its path;
        /// the file is not deleted.
        /// </summary>
        private static string RoomsFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void GetListRoom_LoadsTrimmedPairsAndSkipsLinesWithoutEquals()
        {
            // The first line is trimmed on both sides of the equals sign, the second has no equals
            // sign and is dropped, and from the third only the second of its three fields is kept
            // as the room code.
            string ret = Goodum.GetListRoom(RoomsFile(" Phòng 101 = 0101 ", "no pair here", "P102=0102=extra"));

            Assert.Equal("", ret);
            Assert.Equal(2, Goodum._ListRoom.Count);
            Assert.Equal("Phòng 101", Goodum._ListRoom[0].RoomName_ViewOnGui);
            Assert.Equal("0101", Goodum._ListRoom[0].RoomName);
            Assert.Equal("0102", Goodum._ListRoom[1].RoomName);
        }

        [Fact]
        public void GetListRoom_MissingFileKeepsPreviousRooms()
        {
            // One room is loaded first, so the assertions can show that a failed load leaves the
            // earlier list in place instead of clearing it.
            Goodum.GetListRoom(RoomsFile("P101=0101"));

            string missing = Path.Combine(Path.GetTempPath(), "no-such-rooms.txt");
            Assert.Equal("Không tìm thấy file: " + missing, Goodum.GetListRoom(missing));
            Assert.Single(Goodum._ListRoom);
        }

        [Fact]
        public void GetCardNo_PadsTrimmedRoomToSixDigits()
        {
            // The trimmed room 305 is left-padded with zeros to 000305 and appended to the serial;
            // a null serial adds nothing, and a room longer than six digits is kept whole.
            Assert.Equal("12AB000305", Goodum.GetCardNo("12AB", " 305 "));
            Assert.Equal("1234567", Goodum.GetCardNo(null, "1234567"));
        }

        [Fact]
        public void Configuration_SetsLockTypeAndRegistry_RefusedTypeKeepsPrevious()
        {
            // true,false selects lock type 5 and stores 5 in the LockType registry value;
            // false,false is refused and keeps 5; false,true switches to 4.
            CardInfo ok = Goodum.Configuration(true, false);
            Assert.True(ok.Result);
            Assert.True(Goodum.Is5RF50());
            Assert.Equal(5, Goodum.Readreg("Software\\BrateRelLock", "LockType"));

            CardInfo refused = Goodum.Configuration(false, false);
            Assert.False(refused.Result);
            Assert.Equal("ERROR_INPUT", refused.Message);
            Assert.Equal(5, Goodum.LockType);

            Assert.True(Goodum.Configuration(false, true).Result);
            Assert.True(Goodum.Is4RF57());
            Assert.Equal(4, Goodum.Readreg("Software\\BrateRelLock", "LockType"));
        }

        [Fact]
        public void WriteCard_ThenReadCard_GivesRoomTimesAndSerial()
        {
            Goodum.GetListRoom(RoomsFile("Phòng 305=305"));

            // The room name is matched to its display name even with spaces around it; RoomName is
            // the code from the file, and CardNo_SendToWeb is the serial plus that code padded by
            // GetCardNo.
            CardInfo written = Goodum.WriteCard(" Phòng 305 ", "2412301400", "2412311200", true, false, true);
            Assert.True(written.Result, written.Message);
            Assert.Equal("Tạo thẻ thành công!SUCCESS", written.Message);
            Assert.Equal("305", written.RoomName);
            Assert.Equal(written.CardSerialNumber + "000305", written.CardNo_SendToWeb);

            CardInfo read = Goodum.ReadCard();
            Assert.True(read.Result, read.Message);
            Assert.Equal("305", read.RoomName);
            Assert.Equal("2412301400", read.CheckIn);
            Assert.Equal("2412311200", read.CheckOut);
            Assert.Equal(written.CardSerialNumber, read.CardSerialNumber);
        }

        [Fact]
        public void WriteCard_UnknownRoomWritesNothing()
        {
            // A card is written and then erased, so the failed write of an unknown name can be
            // seen to leave the card blank.
            Goodum.GetListRoom(RoomsFile("P101=0101"));
            Goodum.WriteCard("P101", "2412301400", "2412311200", true, true, true);
            Goodum.EarseCard();

            CardInfo ret = Goodum.WriteCard("P999", "2412301400", "2412311200", true, true, true);

            Assert.False(ret.Result);
            Assert.Equal("Lỗi: Không tìm thấy phòng có tên là: P999", ret.Message);
            Assert.Equal("ERROR_INVALIDCARD", Goodum.ReadCard().Message);
        }

        [Fact]
        public void WriteCard_FlagsAreWrittenAsBits()
        {
            Goodum.GetListRoom(RoomsFile("P101=0101"));
            Goodum.WriteCard("P101", "2412301400", "2412311200", true, false, true);

            var snr = new System.Text.StringBuilder(100);
            var room = new System.Text.StringBuilder(100);
            var checkin = new System.Text.StringBuilder(100);
            var checkout = new System.Text.StringBuilder(100);
            int iflags = 0;
            Assert.Equal(1, Goodum.TP_ReadGuestCardEx(snr, room, checkin, checkout, ref iflags));
            // 0x89 is bits 0x80, 0x08 and 0x01 for the flags true,false,true; false,true,false
            // reads back as 0, so the middle flag on its own sets no bit here.
            Assert.Equal(0x89, iflags);

            Goodum.WriteCard("P101", "2412301400", "2412311200", false, true, false);
            Goodum.TP_ReadGuestCardEx(snr, room, checkin, checkout, ref iflags);
            Assert.Equal(0, iflags);
        }

        [Fact]
        public void EarseCard_BlanksTheCard_ABlankCardFails()
        {
            Goodum.GetListRoom(RoomsFile("P101=0101"));
            Goodum.WriteCard("P101", "2412301400", "2412311200", true, true, true);

            CardInfo erased = Goodum.EarseCard();

            Assert.True(erased.Result);
            Assert.Equal("Xóa thẻ thành công!SUCCESS", erased.Message);
            CardInfo read = Goodum.ReadCard();
            Assert.False(read.Result);
            Assert.Equal("ERROR_INVALIDCARD", read.Message);

            // Erasing a blank card fails, and the reader's error code is appended to the failure
            // text, just as SUCCESS is appended to the success text.
            CardInfo again = Goodum.EarseCard();
            Assert.False(again.Result);
            Assert.Equal("Xóa thẻ thất bại!ERROR_INVALIDCARD", again.Message);
        }
    }
}
