/*
 * Stand-in for Direct3D 11, DXGI and D3DX (the renderer is not rebuilt). Objects live in the low
 * region and keep only the state that the module's calls touch; interface methods are exported under
 * their names in d3d11.h's C interface. Pointers handed over in memory (out-parameters, arrays, the
 * fields of descriptions) are 4-byte slots, as the module keeps them. Present writes the back buffer
 * as a binary PPM to the file named by VIEWER_FRAME, when that is set.
 */
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "stubs.h"

#define E_INVALIDARG ((int)0x80070057)
#define DXGI_ERROR_INVALID_CALL ((int)0x887a0001)
#define D3D11_CPU_ACCESS_WRITE 0x10000

typedef struct {
    uint32_t kind, refs;
} object;

typedef struct {
    object o;
    uint32_t back_buffer, presents;
} swap_chain;

typedef struct {
    object o;
    uint32_t byte_width, usage, bind_flags, cpu_access, data, mapped;
} buffer;

/* The context's state, in this order from +8: the bound input, constant buffer, shaders and draws. */
typedef struct {
    object o;
    uint32_t vertex_buffer, stride, offset, index_buffer, index_format, topology;
    uint32_t vs_constant_buffer, input_layout, vertex_shader, pixel_shader, draws, index_count;
} context;

static void *new_object(uint32_t kind, size_t size)
{
    object *o = low_alloc(size);
    memset(o, 0, size);
    o->kind = kind;
    o->refs = 1;
    return o;
}

uint32_t IUnknown_Release(object *o)
{
    if (--o->refs != 0)
        return o->refs;
    if (o->kind == KIND_SWAP_CHAIN)
        IUnknown_Release(PTR(((swap_chain *)o)->back_buffer));
    else if (o->kind == KIND_TEXTURE)
        low_free(PTR(((texture *)o)->data));
    else if (o->kind == KIND_BUFFER)
        low_free(PTR(((buffer *)o)->data));
    low_free(o);
    return 0;
}

/* The swap chain description: the buffer's width at +0 and height at +4. */
int D3D11CreateDeviceAndSwapChain(void *adapter, int driverType, void *software, uint32_t flags, const int *levels,
                                  uint32_t levelCount, uint32_t sdkVersion, const uint32_t *desc, uint32_t *swapChain,
                                  uint32_t *device, int *level, uint32_t *deviceContext)
{
    (void)adapter, (void)driverType, (void)software, (void)flags, (void)levels, (void)levelCount, (void)sdkVersion;
    if (desc == NULL || desc[0] == 0 || desc[1] == 0)
        return E_INVALIDARG;
    texture *back = new_object(KIND_TEXTURE, sizeof(texture));
    back->width = desc[0];
    back->height = desc[1];
    back->size = desc[0] * desc[1] * 3;
    back->data = LOW(low_alloc(back->size));
    memset(PTR(back->data), 0, back->size);
    swap_chain *chain = new_object(KIND_SWAP_CHAIN, sizeof(swap_chain));
    chain->back_buffer = LOW(back);
    if (swapChain != NULL)
        *swapChain = LOW(chain);
    if (device != NULL)
        *device = LOW(new_object(KIND_DEVICE, sizeof(object)));
    if (deviceContext != NULL)
        *deviceContext = LOW(new_object(KIND_CONTEXT, sizeof(context)));
    if (level != NULL)
        *level = 0xb000;
    return 0;
}

int IDXGISwapChain_GetBuffer(swap_chain *chain, uint32_t index, const void *riid, uint32_t *surface)
{
    (void)riid;
    if (index != 0 || surface == NULL)
        return DXGI_ERROR_INVALID_CALL;
    ((object *)PTR(chain->back_buffer))->refs++;
    *surface = chain->back_buffer;
    return 0;
}

int IDXGISwapChain_Present(swap_chain *chain, uint32_t syncInterval, uint32_t flags)
{
    (void)syncInterval, (void)flags;
    texture *back = PTR(chain->back_buffer);
    const char *path = getenv("VIEWER_FRAME");
    chain->presents++;
    if (path != NULL && *path != 0) {
        char header[64];
        int n = snprintf(header, sizeof header, "P6\n%u %u\n255\n", back->width, back->height);
        int fd = open(path, O_WRONLY | O_CREAT | O_TRUNC, 0666);
        if (fd < 0)
            return E_INVALIDARG;
        int ok = write(fd, header, n) == n && write(fd, PTR(back->data), back->size) == (ssize_t)back->size;
        close(fd);
        if (!ok)
            return E_INVALIDARG;
    }
    return 0;
}

/* D3D11_BUFFER_DESC: width, usage, bind and CPU access flags; the data's pointer at +0 of init. */
int ID3D11Device_CreateBuffer(object *device, const uint32_t *desc, const uint32_t *init, uint32_t *out)
{
    (void)device;
    if (desc == NULL || desc[0] == 0 || out == NULL)
        return E_INVALIDARG;
    buffer *b = new_object(KIND_BUFFER, sizeof(buffer));
    b->byte_width = desc[0];
    b->usage = desc[1];
    b->bind_flags = desc[2];
    b->cpu_access = desc[3];
    b->data = LOW(low_alloc(desc[0]));
    memset(PTR(b->data), 0, desc[0]);
    if (init != NULL && init[0] != 0)
        memcpy(PTR(b->data), PTR(init[0]), desc[0]);
    *out = LOW(b);
    return 0;
}

/* Only a buffer the CPU may write is mapped; the data's pointer goes to +0 of the mapping. */
int ID3D11DeviceContext_Map(context *ctx, buffer *b, uint32_t subresource, int type, uint32_t flags, uint32_t *mapped)
{
    (void)ctx, (void)type, (void)flags;
    if (b == NULL || b->o.kind != KIND_BUFFER || !(b->cpu_access & D3D11_CPU_ACCESS_WRITE) || b->mapped || subresource != 0)
        return E_INVALIDARG;
    b->mapped = 1;
    mapped[0] = b->data;
    mapped[1] = mapped[2] = b->byte_width;
    return 0;
}

void ID3D11DeviceContext_Unmap(context *ctx, buffer *b, uint32_t subresource)
{
    (void)ctx, (void)subresource;
    b->mapped = 0;
}

void ID3D11DeviceContext_VSSetConstantBuffers(context *ctx, uint32_t start, uint32_t count, const uint32_t *buffers)
{
    if (start == 0 && count != 0)
        ctx->vs_constant_buffer = buffers[0];
}

void ID3D11DeviceContext_IASetVertexBuffers(context *ctx, uint32_t start, uint32_t count, const uint32_t *buffers,
                                            const uint32_t *strides, const uint32_t *offsets)
{
    if (start == 0 && count != 0) {
        ctx->vertex_buffer = buffers[0];
        ctx->stride = strides[0];
        ctx->offset = offsets[0];
    }
}

void ID3D11DeviceContext_IASetIndexBuffer(context *ctx, void *b, uint32_t format, uint32_t offset)
{
    (void)offset;
    ctx->index_buffer = LOW(b);
    ctx->index_format = format;
}

void ID3D11DeviceContext_IASetPrimitiveTopology(context *ctx, uint32_t topology)
{
    ctx->topology = topology;
}

void ID3D11DeviceContext_IASetInputLayout(context *ctx, void *layout)
{
    ctx->input_layout = LOW(layout);
}

void ID3D11DeviceContext_VSSetShader(context *ctx, void *shader, void *classInstances, uint32_t count)
{
    (void)classInstances, (void)count;
    ctx->vertex_shader = LOW(shader);
}

void ID3D11DeviceContext_PSSetShader(context *ctx, void *shader, void *classInstances, uint32_t count)
{
    (void)classInstances, (void)count;
    ctx->pixel_shader = LOW(shader);
}

void ID3D11DeviceContext_DrawIndexed(context *ctx, uint32_t indexCount, uint32_t startIndex, int baseVertex)
{
    (void)startIndex, (void)baseVertex;
    ctx->draws++;
    ctx->index_count = indexCount;
}

float *D3DXMatrixTranspose(float *out, const float *m)
{
    float t[16];
    for (int r = 0; r < 4; r++)
        for (int c = 0; c < 4; c++)
            t[c * 4 + r] = m[r * 4 + c];
    for (int i = 0; i < 16; i++)
        out[i] = t[i];
    return out;
}
