/*
 * Stand-in for the parts of the Microsoft C++ library (and the C++/CLI marshalling helpers) that the
 * module calls.
 */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include "stubs.h"

/* Marshalling buffers are allocated with new[], so they go back the same way. */
void FreeMarshalBuffer(void *buffer)
{
    low_free(buffer);
}

#define LOCKS 8

static pthread_mutex_t lockit_locks[LOCKS];
static pthread_once_t lockit_once = PTHREAD_ONCE_INIT;

static void lockit_init(void)
{
    pthread_mutexattr_t attr;
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    for (int i = 0; i < LOCKS; i++)
        pthread_mutex_init(&lockit_locks[i], &attr);
}

/* The library's locks, one recursive lock for each index. */
void LockitLock(int kind)
{
    pthread_once(&lockit_once, lockit_init);
    pthread_mutex_lock(&lockit_locks[kind % LOCKS]);
}

void LockitUnlock(int kind)
{
    pthread_mutex_unlock(&lockit_locks[kind % LOCKS]);
}

/* Without iterator debugging a container has no iterators to orphan or swap. */
void OrphanAll(void *container)
{
    (void)container;
}

void SwapAll(void *container, void *other)
{
    (void)container;
    (void)other;
}

/* An uncaught std::out_of_range or std::length_error: the message, then the end of the process. */
void ThrowOutOfRange(const char *message)
{
    fprintf(stderr, "std::out_of_range: %s\n", message);
    abort();
}

void ThrowLengthError(const char *message)
{
    fprintf(stderr, "std::length_error: %s\n", message);
    abort();
}

/*
 * A stream buffer as the library lays it out: its get and put pointers and counts live in cells,
 * reached through indirect pointers, so a file buffer can point them at its FILE's own fields.
 * Offsets: the own cells at +8/+12 (first), +24/+28 (next), +40/+44 (count); the indirect pointers
 * at +16/+20, +32/+36, +48/+52. All are 4-byte slots, as the module keeps them.
 */
#define SLOT(t, off) (*(uint32_t *)((char *)(t) + (off)))
#define CELL(t, off) (*(uint32_t *)PTR(SLOT(t, off)))


void Setg(void *t, char *first, char *next, char *last)
{
    CELL(t, 16) = LOW(first);
    CELL(t, 32) = LOW(next);
    CELL(t, 48) = (uint32_t)(last - next);
}

void Setp(void *t, char *first, char *last)
{
    CELL(t, 20) = LOW(first);
    CELL(t, 36) = LOW(first);
    CELL(t, 52) = (uint32_t)(last - first);
}

/* The buffer's pointers in its own cells, emptied. */
void StreamBufInit(void *t)
{
    char *self = t;
    SLOT(t, 16) = LOW(self + 8);
    SLOT(t, 20) = LOW(self + 12);
    SLOT(t, 32) = LOW(self + 24);
    SLOT(t, 36) = LOW(self + 28);
    SLOT(t, 48) = LOW(self + 40);
    SLOT(t, 52) = LOW(self + 44);
    Setg(t, NULL, NULL, NULL);
    Setp(t, NULL, NULL);
}

/* The buffer's pointers in the six cells given. */
void StreamBufInitCells(void *t, void *gfirst, void *gnext, void *gcount, void *pfirst, void *pnext, void *pcount)
{
    SLOT(t, 16) = LOW(gfirst);
    SLOT(t, 32) = LOW(gnext);
    SLOT(t, 48) = LOW(gcount);
    SLOT(t, 20) = LOW(pfirst);
    SLOT(t, 36) = LOW(pnext);
    SLOT(t, 52) = LOW(pcount);
}

char *Eback(void *t)
{
    return PTR(CELL(t, 16));
}

char *Gptr(void *t)
{
    return PTR(CELL(t, 32));
}

char *Egptr(void *t)
{
    return PTR(CELL(t, 32) + CELL(t, 48));
}

char *Pptr(void *t)
{
    return PTR(CELL(t, 36));
}

char *Epptr(void *t)
{
    return PTR(CELL(t, 36) + CELL(t, 52));
}

void Gbump(void *t, int count)
{
    CELL(t, 48) -= (uint32_t)count;
    CELL(t, 32) += (uint32_t)count;
}

char *DecrementGptr(void *t)
{
    CELL(t, 48) += 1;
    CELL(t, 32) -= 1;
    return PTR(CELL(t, 32));
}

/* The stand-in's stream buffers and ios objects own nothing (no locale is made for them). */
void StreamBufDestroy(void *t)
{
    (void)t;
}

void IosDestroy(void *t)
{
    (void)t;
}

/*
 * Facets: a tag at +0 and the reference count at +4; the char codecvt keeps at +8 whether it never
 * converts. Results of a conversion: 0 ok, 1 partial, 2 error, 3 no conversion.
 */
#define FACET_CODECVT 0xc0de

uint32_t CodecvtGetcat(void **facet, void *locale)
{
    (void)locale;
    if (facet != NULL && *facet == NULL) {
        uint32_t *cvt = low_alloc(12);
        cvt[0] = FACET_CODECVT;
        cvt[1] = 1;
        cvt[2] = 1;
        *facet = cvt;
    }
    return 2;
}

int CodecvtAlwaysNoconv(void *cvt)
{
    return ((uint32_t *)cvt)[2] != 0;
}

/* The char codecvt has no shift state, so there is never anything to write. */
int CodecvtUnshift(void *cvt, int *state, char *first, char *last, char **next)
{
    (void)state;
    (void)last;
    *next = first;
    return CodecvtAlwaysNoconv(cvt) ? 3 : 0;
}

/* Drops a reference; the facet is handed back when none is left (-1 marks one that stays). */
void *FacetDecref(void *facet)
{
    uint32_t *refs = (uint32_t *)facet + 1;
    if (*refs != 0 && *refs != UINT32_MAX)
        (*refs)--;
    return *refs == 0 ? facet : NULL;
}

/* The facets of the stand-in own nothing, so destroying one leaves only its memory to free. */
void FacetDestroy(void *facet)
{
    (void)facet;
}
