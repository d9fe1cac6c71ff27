/*
 * Drives the interop classes and checks, through the log file the COM server writes, which calls
 * reached the reader and in what order. Each test instance points HOTELREADER_LOG at its own new
 * file, so each expected list begins with the object's creation.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using HotelReaderLib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The interop classes run against the COM server stand-in, which logs each call that
    /// reaches the reader to HOTELREADER_LOG.
    /// </summary>
    public class HotelReaderTests
    {
        /// <summary>
        /// A new GUID for each instance keeps tests from reading each other's lines, since xUnit
        /// builds a new instance for every test.
        /// </summary>
        private readonly string log = Path.Combine(Path.GetTempPath(), "reader-" + Guid.NewGuid().ToString("N") + ".log");

        public HotelReaderTests()
        {
            // Because it is set in the constructor, the variable is in place before a test creates
            // its first object, whose creation is the first line logged.
            Environment.SetEnvironmentVariable("HOTELREADER_LOG", log);
        }

        private string[] Reached()
        {
            return File.ReadAllLines(log);
        }

        /// <summary>
        /// One class that implements all three empty entry interfaces lets the same kind of object
        /// go to the Add methods of Clients, Servers and LockEvent.
        /// </summary>
        private class Entry : Client, Server, PerEvent
        {
        }

        [Fact]
        public void CardOperations_ReachTheReader_ReadingABlankCardFails()
        {
            Card card = new Card();
            card.IssueCard();
            card.ReadCard();
            card.UpdateCard();
            card.BeepSound();
            card.CancelCard();

            // After CancelCard the card is blank, so ReadCard's failing result surfaces as a
            // COMException; the log shows 0 updates before UpdateCard and 1 after.
            Assert.Throws<COMException>(() => card.ReadCard());
            Assert.Equal(new[]
            {
                "Card.CoCreateInstance", "Card.IssueCard", "Card.ReadCard issued card updates=0",
                "Card.UpdateCard updates=1", "Card.BeepSound", "Card.CancelCard", "Card.ReadCard blank card"
            }, Reached());
        }

        [Fact]
        public void GenUpdateCode_GivesTheCodeBackInUpdateCode()
        {
            // The class is created directly instead of through the coclass interface; the code
            // comes back in the ref argument, and index 1 skips the creation line.
            Card card = new CardClass();
            string updateCode = "";

            card.GenUpdateCode("00A1B2C3", ref updateCode, 30);

            Assert.EndsWith("-30", updateCode);
            Assert.Equal("Card.GenUpdateCode snr=00A1B2C3 expDays=30 update_code=" + updateCode, Reached()[1]);
        }

        [Fact]
        public void Lists_AreAskedOfTheReader()
        {
            Card card = new Card();
            card.GetServerList();
            card.GetUserList();
            card.ReadEvent();

            Assert.Equal(new[] { "Card.CoCreateInstance", "Card.GetServerList", "Card.GetUserList", "Card.ReadEvent" }, Reached());
        }

        [Fact]
        public void Collections_KeepWhatIsAddedUntilCleared()
        {
            BlackList blackList = new BlackList();
            blackList.Add(1001);
            blackList.Add(1002);
            blackList.Clear();
            Clients clients = new Clients();
            clients.RemoveAll();
            clients.Add(new Entry());
            Servers servers = new Servers();
            servers.RemoveAll();
            servers.Add(new Entry());
            LockEvent lockEvent = new LockEvent();
            lockEvent.RemoveAll();
            lockEvent.Add(new Entry());
            // A null entry is still counted, which takes the count to 2.
            lockEvent.Add(null);
            new CommonDoors().DisableAll();
            new PowerSW().Clear();

            Assert.Equal(new[]
            {
                "BlackList.CoCreateInstance", "BlackList.Add snr=1001 count=1", "BlackList.Add snr=1002 count=2", "BlackList.Clear count=0",
                "Clients.CoCreateInstance", "Clients.RemoveAll count=0", "Clients.Add object count=1",
                "Servers.CoCreateInstance", "Servers.RemoveAll count=0", "Servers.Add object count=1",
                "LockEvent.CoCreateInstance", "LockEvent.RemoveAll count=0", "LockEvent.Add object count=1", "LockEvent.Add null count=2",
                "CommonDoors.CoCreateInstance", "CommonDoors.DisableAll",
                "PowerSW.CoCreateInstance", "PowerSW.Clear count=0"
            }, Reached());
        }
    }
}
