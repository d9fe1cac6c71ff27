/*
 * Stand-in for the card reader's COM server and for the one call of Windows' COM runtime that
 * Mono makes, CoCreateInstance from ole32.dll. It is not the vendor's server: it simulates one
 * reader with one card on it, kept in this process, and objects for the seven coclasses of
 * HotelReaderLib, each with IUnknown, IDispatch's slots and its own interface in declaration order.
 * Each call that reaches it is logged as one line to the file named by HOTELREADER_LOG, if set.
 * Mono finds it as libole32.so through LD_LIBRARY_PATH.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define E_NOTIMPL ((int32_t)0x80004001)
#define E_NOINTERFACE ((int32_t)0x80004002)
#define E_POINTER ((int32_t)0x80004003)
#define E_FAIL ((int32_t)0x80004005)
#define E_OUTOFMEMORY ((int32_t)0x8007000E)
#define REGDB_E_CLASSNOTREG ((int32_t)0x80040154)
#define MAX_ITEMS 256

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct Object Object;
typedef struct Class { const char *name, *clsid, *iid; void **vtbl; } Class;
struct Object {
    void **vtbl;
    int refs;
    const Class *cls;
    int count;
    intptr_t items[MAX_ITEMS];
};
typedef struct { void **vtbl; } Unknown;

/* The reader: its card is blank, or issued and then updated some times. */
static struct { int issued, updates; } card;

static void log_call(const Object *self, const char *method, const char *format, ...)
{
    const char *path = getenv("HOTELREADER_LOG");
    FILE *f = path ? fopen(path, "a") : NULL;
    va_list args;
    if (!f)
        return;
    fprintf(f, "%s.%s", self->cls->name, method);
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}

static const char *guid_text(const GUID *g, char *text)
{
    sprintf(text, "%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X", g->d1, g->d2, g->d3,
            g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
    return text;
}

static int32_t QueryInterface(Object *self, const GUID *riid, void **ppv)
{
    char iid[40];
    guid_text(riid, iid);
    if (strcmp(iid, "00000000-0000-0000-C000-000000000046") && /* IUnknown */
        strcmp(iid, "00020400-0000-0000-C000-000000000046") && /* IDispatch */
        strcmp(iid, self->cls->iid)) {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    *ppv = self;
    self->refs++;
    return S_OK;
}

static uint32_t AddRef(Object *self)
{
    return ++self->refs;
}

static int holds_pointers(const Object *self)
{
    return strcmp(self->cls->name, "BlackList") != 0;
}

/* Collections of interface pointers hold a reference to each entry until they are cleared. */
static void release_items(Object *self)
{
    for (int i = 0; holds_pointers(self) && i < self->count; i++) {
        Unknown *item = (Unknown *)self->items[i];
        if (item)
            ((uint32_t (*)(Unknown *))item->vtbl[2])(item);
    }
    self->count = 0;
}

static uint32_t Release(Object *self)
{
    int refs = --self->refs;
    if (refs == 0) {
        release_items(self);
        free(self);
    }
    return refs;
}

static int32_t GetTypeInfoCount(Object *self, uint32_t *pctinfo)
{
    *pctinfo = 0;
    return S_OK;
}

static int32_t NotImplemented(void)
{
    return E_NOTIMPL;
}

#define IDISPATCH (void *)QueryInterface, (void *)AddRef, (void *)Release, \
    (void *)GetTypeInfoCount, (void *)NotImplemented, (void *)NotImplemented, (void *)NotImplemented

/* ICard */
static int32_t IssueCard(Object *self)
{
    card.issued = 1;
    card.updates = 0;
    log_call(self, "IssueCard", "");
    return S_OK;
}

static int32_t ReadCard(Object *self)
{
    if (!card.issued) {
        log_call(self, "ReadCard", " blank card");
        return E_FAIL;
    }
    log_call(self, "ReadCard", " issued card updates=%d", card.updates);
    return S_OK;
}

static int32_t CancelCard(Object *self)
{
    card.issued = card.updates = 0;
    log_call(self, "CancelCard", "");
    return S_OK;
}

static int32_t BeepSound(Object *self)
{
    log_call(self, "BeepSound", "");
    return S_OK;
}

static int32_t ReadEvent(Object *self)
{
    log_call(self, "ReadEvent", "");
    return S_OK;
}

/* A BSTR is a malloc'd block: its byte length, then the UTF-16 text and a 0. */
static uint16_t *new_bstr(const char *text)
{
    size_t length = strlen(text);
    uint32_t *block = malloc(4 + 2 * length + 2);
    if (!block)
        return NULL;
    block[0] = (uint32_t)(2 * length);
    uint16_t *bstr = (uint16_t *)(block + 1);
    for (size_t i = 0; i <= length; i++)
        bstr[i] = (uint8_t)text[i];
    return bstr;
}

static int32_t GenUpdateCode(Object *self, const uint16_t *snr, uint16_t **update_code, int32_t expDays)
{
    char snr_text[256] = "", code[32];
    uint32_t hash = 2166136261u;
    size_t length = snr ? ((const uint32_t *)snr)[-1] / 2 : 0;
    if (!update_code)
        return E_POINTER;
    for (size_t i = 0; i < length; i++) {
        hash = (hash ^ snr[i]) * 16777619u;
        if (i < sizeof snr_text - 1)
            snr_text[i] = (char)snr[i];
    }
    hash = (hash ^ (uint32_t)expDays) * 16777619u;
    snprintf(code, sizeof code, "%08X-%d", hash, expDays);

    uint16_t *bstr = new_bstr(code);
    if (!bstr)
        return E_OUTOFMEMORY;
    if (*update_code)
        free((uint32_t *)*update_code - 1);
    *update_code = bstr;
    log_call(self, "GenUpdateCode", " snr=%s expDays=%d update_code=%s", snr_text, expDays, code);
    return S_OK;
}

static int32_t GetServerList(Object *self)
{
    log_call(self, "GetServerList", "");
    return S_OK;
}

static int32_t GetUserList(Object *self)
{
    log_call(self, "GetUserList", "");
    return S_OK;
}

static int32_t UpdateCard(Object *self)
{
    if (!card.issued) {
        log_call(self, "UpdateCard", " blank card");
        return E_FAIL;
    }
    card.updates++;
    log_call(self, "UpdateCard", " updates=%d", card.updates);
    return S_OK;
}

/* The collections: BlackList keeps card serials, the others interface pointers. */
static int32_t Add(Object *self, intptr_t item)
{
    if (self->count == MAX_ITEMS)
        return E_OUTOFMEMORY;
    if (!holds_pointers(self)) {
        log_call(self, "Add", " snr=%d count=%d", (int32_t)item, self->count + 1);
    } else {
        Unknown *pointer = (Unknown *)item;
        if (pointer)
            ((uint32_t (*)(Unknown *))pointer->vtbl[1])(pointer);
        log_call(self, "Add", " %s count=%d", pointer ? "object" : "null", self->count + 1);
    }
    self->items[self->count++] = item;
    return S_OK;
}

static int32_t AddSnr(Object *self, int32_t snr)
{
    return Add(self, snr);
}

static int32_t Clear(Object *self)
{
    release_items(self);
    log_call(self, "Clear", " count=0");
    return S_OK;
}

static int32_t RemoveAll(Object *self)
{
    release_items(self);
    log_call(self, "RemoveAll", " count=0");
    return S_OK;
}

static int32_t DisableAll(Object *self)
{
    log_call(self, "DisableAll", "");
    return S_OK;
}

static void *card_vtbl[] = { IDISPATCH, (void *)IssueCard, (void *)ReadCard, (void *)CancelCard,
    (void *)BeepSound, (void *)ReadEvent, (void *)GenUpdateCode, (void *)GetServerList,
    (void *)GetUserList, (void *)UpdateCard };
static void *blacklist_vtbl[] = { IDISPATCH, (void *)AddSnr, (void *)Clear };
static void *remove_add_vtbl[] = { IDISPATCH, (void *)RemoveAll, (void *)Add };
static void *commondoors_vtbl[] = { IDISPATCH, (void *)DisableAll };
static void *powersw_vtbl[] = { IDISPATCH, (void *)Clear };

static const Class classes[] = {
    { "Card", "7D91A639-3BA5-4CB9-9913-6CDDB2CFF27B", "DD12983A-0C1C-474E-9CDA-17A805DCA76D", card_vtbl },
    { "BlackList", "30D4F449-7549-4639-92B8-22EFF03BDB73", "520AF97D-D076-418D-9533-BE4C41D5B0FB", blacklist_vtbl },
    { "Clients", "CBC86F75-0438-4437-88F7-BB02EECBE7CA", "327FC145-1216-415A-ADC7-F2B74B87C318", remove_add_vtbl },
    { "CommonDoors", "45BDB2E8-59B4-401D-9B7E-AE71B8EBD205", "47EAB7ED-D760-418C-86E0-457A3DDF557B", commondoors_vtbl },
    { "LockEvent", "F2574E7A-425E-4073-98E4-8AC951D7972F", "6090AD0A-3B87-4FCE-B3F0-04C8EF23A512", remove_add_vtbl },
    { "PowerSW", "36DBE772-681F-4B6F-B59F-63413D8C6A9F", "F566A3E0-890A-4DDA-B297-91E2BBD1D72F", powersw_vtbl },
    { "Servers", "16967262-AA7D-4CB6-877D-54537BF38CAD", "0DFE71B6-6020-4833-A842-F00C52584D69", remove_add_vtbl },
};

int32_t CoCreateInstance(const GUID *rclsid, void *pUnkOuter, uint32_t dwClsContext,
                         const GUID *riid, void **ppv)
{
    char clsid[40];
    guid_text(rclsid, clsid);
    *ppv = NULL;
    for (size_t i = 0; i < sizeof classes / sizeof classes[0]; i++) {
        if (strcmp(clsid, classes[i].clsid) == 0) {
            Object *self = calloc(1, sizeof *self);
            if (!self)
                return E_OUTOFMEMORY;
            self->vtbl = classes[i].vtbl;
            self->cls = &classes[i];
            log_call(self, "CoCreateInstance", "");
            int32_t hr = QueryInterface(self, riid, ppv);
            if (hr != S_OK)
                free(self);
            return hr;
        }
    }
    return REGDB_E_CLASSNOTREG;
}
