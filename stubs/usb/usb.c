/*
 * Stand-in for the USB card reader and its driver usb.dll: not the vendor's driver.
 * It keeps the reader's settings in memory and answers the frames that USBWrapper's Usb
 * class sends, so the wrapper and the program run without the device.
 * Frame in:  AA 00 len payload[len] checksum BB (checksum = XOR of len and payload).
 * Reply:     30 bytes, AA 00 len cmd data..., read once by hidReadData; zeros when none waits.
 */
#include <string.h>

#define REPLY_SIZE 30
#define VERSION_TEXT "USB reader stand-in 1.0"

static unsigned char data_settings[16]; /* mode, 4 flags, 3 fixed bytes, 8 prefix/suffix bytes */
static unsigned char language;
static unsigned char qr[6];       /* baud, MF mode, light, card format, QR format, card enabled */
static unsigned char wiegand[4];  /* format, mode, direction, sensitivity */
static unsigned char reply[REPLY_SIZE];
static int reply_waiting;

static void answer(unsigned char cmd, const unsigned char *body, int count)
{
    memset(reply, 0, sizeof reply);
    reply[0] = 0xAA;
    reply[2] = (unsigned char)(count + 1);
    reply[3] = cmd;
    if (count > 0)
        memcpy(reply + 4, body, count);
    reply_waiting = 1;
}

static void take(const unsigned char *payload, int len)
{
    unsigned char cmd = payload[0];
    unsigned char arg = len > 1 ? payload[1] : 0;
    unsigned char body[REPLY_SIZE - 4] = { 0 };
    switch (cmd) {
    case 0x80: language = arg; break;
    case 0x82:
        memset(data_settings, 0, sizeof data_settings);
        memcpy(data_settings, payload + 1, len - 1 < 16 ? len - 1 : 16);
        break;
    case 0x83:
        memcpy(body + 1, data_settings, 16); /* mode lands at offset 5 of the reply */
        body[17] = language;
        answer(cmd, body, 18);
        return;
    case 0x87: answer(cmd, qr, 6); return;
    case 0x8A: answer(cmd, wiegand, 4); return;
    case 0xC0: answer(cmd, (const unsigned char *)VERSION_TEXT, (int)strlen(VERSION_TEXT)); return;
    case 0xCF:
        memset(qr, 0, sizeof qr);
        memset(wiegand, 0, sizeof wiegand);
        break;
    case 0xC4: qr[0] = arg; break;
    case 0xC7: qr[1] = arg; break;
    case 0xC8: qr[2] = arg; break;
    case 0xC6: qr[3] = arg; break;
    case 0xC9: qr[4] = arg; break;
    case 0xCD: qr[5] = arg; break;
    case 0xCA: wiegand[0] = arg; break;
    case 0xCB: wiegand[1] = arg; break;
    case 0xCC: wiegand[2] = arg; break;
    case 0xC3: wiegand[3] = arg; break;
    }
    answer(cmd, 0, 0);
}

void hidWriteData(int start, int length, unsigned char *data)
{
    const unsigned char *frame = data + start;
    int len, i;
    unsigned char checksum;
    if (length < 5 || frame[0] != 0xAA || frame[1] != 0 || frame[length - 1] != 0xBB)
        return;
    len = frame[2];
    if (len < 1 || length != len + 5)
        return;
    checksum = (unsigned char)len;
    for (i = 0; i < len; i++)
        checksum ^= frame[3 + i];
    if (frame[3 + len] != checksum)
        return;
    take(frame + 3, len);
}

void hidReadData(int start, int length, unsigned char *data)
{
    int count = length < REPLY_SIZE ? length : REPLY_SIZE;
    memset(data + start, 0, length);
    if (reply_waiting)
        memcpy(data + start, reply, count);
    reply_waiting = 0;
}
