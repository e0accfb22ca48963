/*
 * Stand-in for the parts of the Microsoft C runtime and the C++ operators new/delete that the module
 * calls. All memory handed to the module comes from one region mapped below 2 GiB, because the module
 * keeps pointers in 4-byte slots.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <fcntl.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>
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

void *memchr(const void *buffer, int ch, size_t count)
{
    const unsigned char *p = buffer;
    for (size_t i = 0; i < count; i++)
        if (p[i] == (unsigned char)ch)
            return (void *)(p + i);
    return NULL;
}

/*
 * FILE as the Microsoft C runtime lays it out, since the module points its stream buffers at these
 * fields: the next byte, the bytes left (to read, or room to write), the buffer, the flags, the
 * descriptor, a one-byte buffer for unbuffered use, the buffer size. The lock follows, as it does there.
 */
typedef struct msvc_file {
    uint32_t ptr;
    int32_t cnt;
    uint32_t base;
    int32_t flag;
    int32_t file;
    int32_t charbuf;
    int32_t bufsiz;
    uint32_t tmpfname;
    pthread_mutex_t lock;
    struct msvc_file *next_open;
} msvc_file;

#define IOREAD 0x1
#define IOWRT 0x2
#define IONBF 0x4
#define IOMYBUF 0x8
#define IOEOF 0x10
#define IOERR 0x20
#define BUFSIZE 4096

static msvc_file *open_files;
static pthread_mutex_t open_files_lock = PTHREAD_MUTEX_INITIALIZER;

/* Writes out what the buffer holds; a stream that was reading gives back what it read ahead. */
static int flush_file(msvc_file *f)
{
    int result = 0;
    if (f->flag & IOWRT) {
        char *base = PTR(f->base);
        size_t count = (char *)PTR(f->ptr) - base;
        if (count != 0 && write(f->file, base, count) != (ssize_t)count) {
            f->flag |= IOERR;
            result = -1;
        }
    } else if ((f->flag & IOREAD) && f->cnt > 0) {
        lseek(f->file, -(off_t)f->cnt, SEEK_CUR);
    }
    f->ptr = f->base;
    f->cnt = 0;
    f->flag &= ~(IOWRT | IOREAD);
    return result;
}

static void get_buffer(msvc_file *f)
{
    if (f->base == 0) {
        f->base = LOW(low_alloc(BUFSIZE));
        f->bufsiz = BUFSIZE;
        f->flag |= IOMYBUF;
        f->ptr = f->base;
    }
}

/* The library's file open: the open mode is the stream's (in 1, out 2, ate 4, app 8, trunc 16). */
void *OpenFileShared(const char *filename, int mode, int prot)
{
    (void)prot;
    int flags;
    switch (mode & 0x1b) {
    case 0x01: flags = O_RDONLY; break;
    case 0x02: case 0x12: flags = O_WRONLY | O_CREAT | O_TRUNC; break;
    case 0x08: case 0x0a: flags = O_WRONLY | O_CREAT | O_APPEND; break;
    case 0x03: flags = O_RDWR; break;
    case 0x13: flags = O_RDWR | O_CREAT | O_TRUNC; break;
    case 0x09: case 0x0b: flags = O_RDWR | O_CREAT | O_APPEND; break;
    default: return NULL;
    }
    int fd = open(filename, flags, 0666);
    if (fd < 0)
        return NULL;
    if ((mode & 0x04) && lseek(fd, 0, SEEK_END) < 0) {
        close(fd);
        return NULL;
    }
    msvc_file *f = low_alloc(sizeof(msvc_file));
    memset(f, 0, sizeof(*f));
    f->file = fd;
    pthread_mutexattr_t attr;
    pthread_mutexattr_init(&attr);
    pthread_mutexattr_settype(&attr, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&f->lock, &attr);
    pthread_mutex_lock(&open_files_lock);
    f->next_open = open_files;
    open_files = f;
    pthread_mutex_unlock(&open_files_lock);
    return f;
}

int fclose(msvc_file *f)
{
    int result = flush_file(f);
    if (close(f->file) != 0)
        result = -1;
    if (f->flag & IOMYBUF)
        low_free(PTR(f->base));
    pthread_mutex_lock(&open_files_lock);
    for (msvc_file **p = &open_files; *p != NULL; p = &(*p)->next_open) {
        if (*p == f) {
            *p = f->next_open;
            break;
        }
    }
    pthread_mutex_unlock(&open_files_lock);
    pthread_mutex_destroy(&f->lock);
    low_free(f);
    return result;
}

int fflush(msvc_file *f)
{
    int result = 0;
    if (f != NULL)
        return flush_file(f);
    pthread_mutex_lock(&open_files_lock);
    for (msvc_file *p = open_files; p != NULL; p = p->next_open)
        if (flush_file(p) != 0)
            result = -1;
    pthread_mutex_unlock(&open_files_lock);
    return result;
}

/* Modes: 0 full buffering, 0x40 line buffering (taken as full), 4 none. */
int setvbuf(msvc_file *f, char *buffer, int mode, uint32_t size)
{
    if (mode != 4 && (size < 2 || size > 0x7fffffff))
        return -1;
    flush_file(f);
    if (f->flag & IOMYBUF)
        low_free(PTR(f->base));
    f->flag &= ~(IOMYBUF | IONBF);
    if (mode == 4) {
        f->flag |= IONBF;
        f->base = LOW(&f->charbuf);
        f->bufsiz = 1;
    } else if (buffer == NULL) {
        f->base = LOW(low_alloc(size));
        f->bufsiz = (int32_t)size;
        f->flag |= IOMYBUF;
    } else {
        f->base = LOW(buffer);
        f->bufsiz = (int32_t)size;
    }
    f->ptr = f->base;
    f->cnt = 0;
    return 0;
}

int fgetc(msvc_file *f)
{
    if (f->flag & IOWRT)
        flush_file(f);
    if (f->cnt <= 0) {
        get_buffer(f);
        ssize_t n = read(f->file, PTR(f->base), (size_t)f->bufsiz);
        if (n <= 0) {
            f->flag |= n == 0 ? IOEOF : IOERR;
            f->cnt = 0;
            return -1;
        }
        f->ptr = f->base;
        f->cnt = (int32_t)n;
    }
    f->flag |= IOREAD;
    f->cnt--;
    unsigned char c = *(unsigned char *)PTR(f->ptr);
    f->ptr++;
    return c;
}

/* Pushes a byte back in front of what is left to read. */
int ungetc(int c, msvc_file *f)
{
    if (c == -1)
        return -1;
    if (f->flag & IOWRT)
        flush_file(f);
    get_buffer(f);
    if (f->cnt > 0 && f->ptr == f->base)
        return -1;
    if (f->cnt <= 0)
        f->ptr = f->base + 1;
    f->ptr--;
    f->cnt++;
    *(unsigned char *)PTR(f->ptr) = (unsigned char)c;
    f->flag = (f->flag | IOREAD) & ~IOEOF;
    return c & 0xff;
}

int fputc(int c, msvc_file *f)
{
    if (f->flag & IOREAD)
        flush_file(f);
    get_buffer(f);
    if (!(f->flag & IOWRT)) {
        f->flag |= IOWRT;
        f->ptr = f->base;
        f->cnt = f->bufsiz;
    }
    if (f->cnt <= 0) {
        if (flush_file(f) != 0)
            return -1;
        f->flag |= IOWRT;
        f->cnt = f->bufsiz;
    }
    *(unsigned char *)PTR(f->ptr) = (unsigned char)c;
    f->ptr++;
    f->cnt--;
    if ((f->flag & IONBF) && flush_file(f) != 0)
        return -1;
    return c & 0xff;
}

uint32_t fwrite(const void *buffer, uint32_t size, uint32_t count, msvc_file *f)
{
    const unsigned char *p = buffer;
    for (uint32_t i = 0; i < size * count; i++)
        if (fputc(p[i], f) == -1)
            return i / size;
    return count;
}

void _lock_file(msvc_file *f)
{
    pthread_mutex_lock(&f->lock);
}

void _unlock_file(msvc_file *f)
{
    pthread_mutex_unlock(&f->lock);
}

/* Ends the C runtime's use without ending the process: the open streams are flushed. */
void _cexit(void)
{
    fflush(NULL);
}
