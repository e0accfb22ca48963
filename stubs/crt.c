/*
 * Stand-in for the parts of the Microsoft C runtime and the C++ operators new/delete that the module
 * calls. All memory handed to the module comes from one region mapped below 2 GiB, because the module
 * keeps pointers in 4-byte slots.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/mman.h>
#include "stubs.h"

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

#define REGION_SIZE ((size_t)1 << 29)
#define CLASSES 30

static pthread_mutex_t region_lock = PTHREAD_MUTEX_INITIALIZER;
static char *region_next, *region_end;
static void *free_lists[CLASSES];

static int map_region(void)
{
    for (uintptr_t hint = 0x10000000; hint + REGION_SIZE <= 0x80000000u; hint += 0x10000000) {
        void *p = mmap((void *)hint, REGION_SIZE, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_NORESERVE | MAP_FIXED_NOREPLACE, -1, 0);
        if (p == (void *)hint) {
            region_next = p;
            region_end = region_next + REGION_SIZE;
            return 1;
        }
        if (p != MAP_FAILED)
            munmap(p, REGION_SIZE);
    }
    return 0;
}

/* Blocks are sized in powers of two from 16 bytes; a 16-byte header keeps the class. */
HIDDEN void *low_alloc(size_t size)
{
    int cls = 0;
    while (((size_t)16 << cls) < size + 16)
        cls++;
    if (cls >= CLASSES)
        return NULL;
    char *block = NULL;
    pthread_mutex_lock(&region_lock);
    if (free_lists[cls] != NULL) {
        block = free_lists[cls];
        free_lists[cls] = *(void **)block;
    } else if ((region_next != NULL || map_region()) && (size_t)(region_end - region_next) >= ((size_t)16 << cls)) {
        block = region_next;
        region_next += (size_t)16 << cls;
    }
    pthread_mutex_unlock(&region_lock);
    if (block == NULL)
        return NULL;
    *(int *)block = cls;
    return block + 16;
}

HIDDEN void low_free(void *p)
{
    if (p == NULL)
        return;
    char *block = (char *)p - 16;
    int cls = *(int *)block;
    pthread_mutex_lock(&region_lock);
    *(void **)block = free_lists[cls];
    free_lists[cls] = block;
    pthread_mutex_unlock(&region_lock);
}

/* The stand-in's open FILE streams; none until the FILE functions open one. */
static void flush_all_files(void)
{
}

void *new(uint32_t size)
{
    return low_alloc(size);
}

void delete(void *p)
{
    low_free(p);
}

void *NativeAlloc(uint32_t size)
{
    return low_alloc(size);
}

void *memmove(void *dest, const void *src, size_t count)
{
    unsigned char *d = dest;
    const unsigned char *s = src;
    if (d < s) {
        for (size_t i = 0; i < count; i++)
            d[i] = s[i];
    } else {
        for (size_t i = count; i > 0; i--)
            d[i - 1] = s[i - 1];
    }
    return dest;
}

/* Ends the C runtime's use without ending the process: the open streams are flushed. */
void _cexit(void)
{
    flush_all_files();
}

void *memchr(const void *buffer, int ch, size_t count)
{
    const unsigned char *p = buffer;
    for (size_t i = 0; i < count; i++)
        if (p[i] == (unsigned char)ch)
            return (void *)(p + i);
    return NULL;
}
