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
