/* Shared declarations of the stand-in library (the module's outside native code on this machine). */
#ifndef STUBS_H
#define STUBS_H
#include <stddef.h>
#include <stdint.h>

#define HIDDEN __attribute__((visibility("hidden")))

/* Every block whose address the module keeps in a 4-byte slot comes from here. */
HIDDEN void *low_alloc(size_t size);
HIDDEN void low_free(void *p);
/* A pointer as the module stores it, and back. */
#define LOW(p) ((uint32_t)(uintptr_t)(p))
#define PTR(v) ((void *)(uintptr_t)(uint32_t)(v))

/* Direct3D objects: a kind and a reference count, then their own state. */
enum { KIND_DEVICE = 1, KIND_CONTEXT, KIND_SWAP_CHAIN, KIND_TEXTURE, KIND_BUFFER, KIND_RESOURCE, KIND_ARRAY };

typedef struct {
    uint32_t kind, refs;
    uint32_t width, height;
    uint32_t data, size; /* three bytes a pixel, RGB */
} texture;

#endif
