/*
 * Stand-in for the CUDA runtime's Direct3D interop and the module's CUDA kernels (the device is not
 * rebuilt): device memory and arrays are host memory, and the array of a registered Direct3D texture
 * is the texture's own memory. A device reset makes every registration stale. Errors are the runtime's
 * numbers: 1 invalid value, 21 invalid copy direction, 208 already mapped, 211 not mapped, 400 invalid
 * resource handle. Out-parameters and arrays of handles are 4-byte slots, as the module keeps them.
 */
#include <string.h>
#include "stubs.h"

typedef struct {
    uint32_t kind, data, size, row_bytes, last_copy_kind;
} cuda_array;

typedef struct {
    uint32_t kind, array, generation, mapped;
} graphics_resource;

static uint32_t device_generation;

static int check_resource(graphics_resource *r)
{
    return r == NULL || r->kind != KIND_RESOURCE || r->generation != device_generation ? 400 : 0;
}

int cudaGraphicsD3D11RegisterResource(uint32_t *out, texture *tex, uint32_t flags)
{
    (void)flags;
    if (tex == NULL || tex->kind != KIND_TEXTURE)
        return 400;
    cuda_array *a = low_alloc(sizeof(cuda_array));
    a->kind = KIND_ARRAY;
    a->data = tex->data;
    a->size = tex->size;
    a->row_bytes = tex->width * 3;
    a->last_copy_kind = 0;
    graphics_resource *r = low_alloc(sizeof(graphics_resource));
    r->kind = KIND_RESOURCE;
    r->array = LOW(a);
    r->generation = device_generation;
    r->mapped = 0;
    *out = LOW(r);
    return 0;
}

/* Maps or unmaps each resource; mapping one already mapped, or unmapping one that is not, fails. */
static int set_mapped(int count, const uint32_t *resources, uint32_t mapped)
{
    for (int i = 0; i < count; i++) {
        graphics_resource *r = PTR(resources[i]);
        if (check_resource(r) != 0)
            return 400;
        if (r->mapped == mapped)
            return mapped ? 208 : 211;
        r->mapped = mapped;
    }
    return 0;
}

int cudaGraphicsMapResources(int count, const uint32_t *resources, void *stream)
{
    (void)stream;
    return set_mapped(count, resources, 1);
}

int cudaGraphicsUnmapResources(int count, const uint32_t *resources, void *stream)
{
    (void)stream;
    return set_mapped(count, resources, 0);
}

int cudaGraphicsSubResourceGetMappedArray(uint32_t *out, graphics_resource *r, uint32_t index, uint32_t level)
{
    if (check_resource(r) != 0)
        return 400;
    if (!r->mapped)
        return 211;
    if (index != 0 || level != 0)
        return 1;
    *out = r->array;
    return 0;
}

/* Kinds 0 to 4: host to host, host to device, device to host, device to device, default. */
int cudaMemcpyToArray(cuda_array *dst, uint32_t wOffset, uint32_t hOffset, const void *src, uint32_t count, int kind)
{
    if (kind < 0 || kind > 4)
        return 21;
    if (dst == NULL || src == NULL || (uint64_t)hOffset * dst->row_bytes + wOffset + count > dst->size)
        return 1;
    uint64_t offset = (uint64_t)hOffset * dst->row_bytes + wOffset;
    memcpy((char *)PTR(dst->data) + offset, src, count);
    dst->last_copy_kind = (uint32_t)kind;
    return 0;
}

int cudaGraphicsUnregisterResource(graphics_resource *r)
{
    int result = check_resource(r);
    if (r != NULL && r->kind == KIND_RESOURCE) {
        r->kind = 0;
        low_free(PTR(r->array));
        low_free(r);
    }
    return result;
}

int cudaDeviceReset(void)
{
    device_generation++;
    return 0;
}

/* The stand-in kernels keep no device state between launches, so there is nothing to release. */
void kernelShutDown(void)
{
}
