/*
 * Stand-in for LockSDK.dll, the card encoder's native SDK that Goodum and Koler call.
 * It is not the vendor's library: it simulates one encoder with one card on it, kept in this
 * process; a blank card can't be read or cancelled. Codes follow Goodum.CheckErr: 1 success,
 * -3 invalid (blank) card, -8 bad input.
 * Mono loads it as libLockSDK.so from the folder of ConnectLock.dll.
 */
#include <stdio.h>
#include <string.h>

#define SUCCESS 1
#define ERROR_INVALIDCARD -3
#define ERROR_INPUT -8

static const char card_snr_of_card[] = "5A3C9E21";
static struct {
    int written;
    char room_no[64];
    char checkin_time[64];
    char checkout_time[64];
    short iflags;
} card;

static void copy_text(char *to, const char *from, size_t size)
{
    snprintf(to, size, "%s", from ? from : "");
}

int TP_Configuration(short LockType)
{
    if (LockType != 4 && LockType != 5)
        return ERROR_INPUT;
    return SUCCESS;
}

int TP_MakeGuestCardEx(char *card_snr, const char *room_no, const char *checkin_time,
                       const char *checkout_time, short iflags)
{
    if (room_no == NULL || room_no[0] == '\0')
        return ERROR_INPUT;
    copy_text(card.room_no, room_no, sizeof card.room_no);
    copy_text(card.checkin_time, checkin_time, sizeof card.checkin_time);
    copy_text(card.checkout_time, checkout_time, sizeof card.checkout_time);
    card.iflags = iflags;
    card.written = 1;
    strcpy(card_snr, card_snr_of_card);
    return SUCCESS;
}

int TP_MakeGuestCard(char *card_snr, const char *room_no, const char *checkin_time,
                     const char *checkout_time, short iflags)
{
    return TP_MakeGuestCardEx(card_snr, room_no, checkin_time, checkout_time, iflags);
}

int TP_ReadGuestCardEx(char *card_snr, char *room_no, char *checkin_time, char *checkout_time,
                       int *iflags)
{
    if (!card.written)
        return ERROR_INVALIDCARD;
    strcpy(card_snr, card_snr_of_card);
    strcpy(room_no, card.room_no);
    strcpy(checkin_time, card.checkin_time);
    strcpy(checkout_time, card.checkout_time);
    if (iflags)
        *iflags = card.iflags;
    return SUCCESS;
}

int TP_ReadGuestCard(char *card_snr, char *room_no, char *checkin_time, char *checkout_time)
{
    return TP_ReadGuestCardEx(card_snr, room_no, checkin_time, checkout_time, NULL);
}

int TP_CancelCard(char *card_snr)
{
    if (!card.written)
        return ERROR_INVALIDCARD;
    memset(&card, 0, sizeof card);
    strcpy(card_snr, card_snr_of_card);
    return SUCCESS;
}

int TP_GetCardSnr(char *card_snr)
{
    strcpy(card_snr, card_snr_of_card);
    return SUCCESS;
}
