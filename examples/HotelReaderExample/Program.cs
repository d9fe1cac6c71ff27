/*
 * Creates the reader's Card object, then issues, reads and cancels a card, asks for an update
 * code, and fills then clears a blacklist, printing a line after each call; each `new` on a
 * coclass interface creates its class through the COM server.
 */
using System;
using HotelReaderLib;

namespace HotelReaderExample
{
    /// <summary>
    /// Drives the card reader's COM server through the interop classes.
    /// </summary>
    class Program
    {
        static void Main()
        {
            Card card = new Card();
            card.IssueCard();
            Console.WriteLine("Card issued");
            card.ReadCard();
            Console.WriteLine("Card read");
            card.CancelCard();
            Console.WriteLine("Card cancelled");

            string updateCode = "";
            card.GenUpdateCode("00A1B2C3", ref updateCode, 30);
            Console.WriteLine("Update code for 00A1B2C3, 30 days: " + updateCode);

            BlackList blackList = new BlackList();
            blackList.Add(1001);
            blackList.Add(1002);
            Console.WriteLine("Blacklisted 1001 and 1002");
            blackList.Clear();
            Console.WriteLine("Blacklist cleared");
        }
    }
}
