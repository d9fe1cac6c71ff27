/*
 * Stand-in for V9RF.dll, the card encoder's native SDK that HomebikeLock calls.
 * It is not the vendor's library: it simulates one encoder, whose hotel code is ENCODER_COID,
 * with one card on it, kept in this process. 0 is success; a blank card gives -4 and a card of
 * another hotel ID -3, as HomebikeLock.ReadCard reads them.
 * Mono loads it as libV9RF.so from the folder of ConnectLock.dll.
 */
#include <stdio.h>
#include <string.h>
#include <time.h>

#define ENCODER_COID "0A1B2C"
#define CARD_ID "7E31C4A9"

static struct {
    int written;
    int coid;
    unsigned char cardno, llock;
    char room[7];
    char checkin[13];
    char end_date[11];
    char data[33];
} card;

int Buzzer(int sc)
{
    return 0;
}

int GetDLLVersionA(unsigned char *aType)
{
    strcpy((char *)aType, "V9RF stand-in 1.0");
    return 0;
}

int Getcoid(unsigned char *dlscoid)
{
    strcpy((char *)dlscoid, ENCODER_COID);
    return 0;
}

int ReadCard(unsigned char *carddata)
{
    if (!card.written)
        return -4;
    strcpy((char *)carddata, card.data);
    return 0;
}

int CardEraseA(int coid, unsigned char *carddata)
{
    strcpy((char *)carddata, card.data);
    memset(&card, 0, sizeof card);
    return 0;
}

/* EDate is yyMMddHHmm and RoomNo building, floor and room, two digits each, neither ended by 0.
 * The card data is hotel ID, end date, card number in the minute, card ID (characters 18 to 25)
 * and room. */
int WriteGuestCardA(int dlscoid, unsigned char cardno, unsigned char dai, unsigned char llock,
                    const char *EDate, const char *RoomNo, unsigned char *cardhexstr)
{
    time_t now = time(NULL);
    card.coid = dlscoid;
    card.cardno = cardno;
    card.llock = llock;
    memcpy(card.room, RoomNo, 6);
    card.room[6] = '\0';
    memcpy(card.end_date, EDate, 10);
    card.end_date[10] = '\0';
    strftime(card.checkin, sizeof card.checkin, "%y%m%d%H%M%S", localtime(&now));
    snprintf(card.data, sizeof card.data, "%06X%s%02X%s%s", dlscoid & 0xFFFFFF, card.end_date,
             cardno, CARD_ID, card.room);
    card.written = 1;
    strcpy((char *)cardhexstr, card.data);
    return 0;
}

/* lockno: room 0-5, check-in 6-17, check-out 18-29, lock flag 30, card number 31, card ID 32-39. */
int GetGuestCardinfoA(int dlscoid, unsigned char *carddata, unsigned char *lockno)
{
    if (!card.written)
        return -4;
    if (dlscoid != card.coid)
        return -3;
    strcpy((char *)carddata, card.data);
    sprintf((char *)lockno, "%s%s%s00%d%X%s", card.room, card.checkin, card.end_date, card.llock,
            card.cardno & 0xF, CARD_ID);
    return 0;
}
