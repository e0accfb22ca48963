/*
 * Stand-in for the Win32 functions the module calls (KERNEL32, USER32): pointer encoding, the
 * performance counter and text conversion.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <time.h>
#include "stubs.h"

#define TOKENS 4096

/* An encoded pointer is a small token, so it fits in the module's 4-byte slots. */
static void *token_table[TOKENS];
static int token_count;
static pthread_mutex_t token_lock = PTHREAD_MUTEX_INITIALIZER;

/* Null stays null, so a null function is still seen as one once encoded. */
void *EncodePointer(void *ptr)
{
    int i;
    if (ptr == NULL)
        return NULL;
    pthread_mutex_lock(&token_lock);
    for (i = 0; i < token_count && token_table[i] != ptr; i++)
        ;
    if (i == token_count && token_count < TOKENS)
        token_table[token_count++] = ptr;
    pthread_mutex_unlock(&token_lock);
    return i < TOKENS ? (void *)(uintptr_t)((i + 1) << 4 | 0x5) : NULL;
}

void *DecodePointer(void *token)
{
    uintptr_t index = ((uintptr_t)token >> 4) - 1;
    if (((uintptr_t)token & 0xf) != 0x5 || index >= (uintptr_t)token_count)
        return NULL;
    return token_table[index];
}

/* The counter is the monotonic clock in nanoseconds. */
int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000;
    return 1;
}

/* Reads one UTF-8 sequence; malformed input gives U+FFFD. Returns the bytes used. */
static int utf8_decode(const unsigned char *s, int avail, uint32_t *cp)
{
    int len = s[0] < 0x80 ? 1 : (s[0] & 0xe0) == 0xc0 ? 2 : (s[0] & 0xf0) == 0xe0 ? 3 : (s[0] & 0xf8) == 0xf0 ? 4 : 0;
    if (len == 0 || len > avail) {
        *cp = 0xfffd;
        return 1;
    }
    uint32_t v = len == 1 ? s[0] : s[0] & (0x7f >> len);
    for (int i = 1; i < len; i++) {
        if ((s[i] & 0xc0) != 0x80) {
            *cp = 0xfffd;
            return i;
        }
        v = v << 6 | (s[i] & 0x3f);
    }
    *cp = v;
    return len;
}

/* Code page 3 (the thread's ANSI code page) is read as UTF-8. A length of -1 counts the null. */
int MultiByteToWideChar(uint32_t codePage, uint32_t flags, const char *src, int srcLen, uint16_t *dest, int destLen)
{
    (void)codePage;
    (void)flags;
    if (src == NULL || srcLen == 0 || destLen < 0)
        return 0;
    if (srcLen < 0) {
        srcLen = 0;
        while (src[srcLen] != 0)
            srcLen++;
        srcLen++;
    }
    int count = 0;
    for (int i = 0; i < srcLen;) {
        uint32_t cp;
        i += utf8_decode((const unsigned char *)src + i, srcLen - i, &cp);
        int units = cp >= 0x10000 ? 2 : 1;
        if (destLen != 0) {
            if (count + units > destLen)
                return 0;
            if (units == 2) {
                dest[count] = (uint16_t)(0xd800 + ((cp - 0x10000) >> 10));
                dest[count + 1] = (uint16_t)(0xdc00 + ((cp - 0x10000) & 0x3ff));
            } else {
                dest[count] = (uint16_t)cp;
            }
        }
        count += units;
    }
    return count;
}
