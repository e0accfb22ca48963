using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint IUnknown_Release(void* p0);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IDXGISwapChain_GetBuffer(IDXGISwapChain* p0, uint p1, _GUID* p2, void** p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IDXGISwapChain_Present(IDXGISwapChain* p0, uint p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ID3D11Device_CreateBuffer(ID3D11Device* p0, D3D11_BUFFER_DESC* p1, D3D11_SUBRESOURCE_DATA* p2, ID3D11Buffer** p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ID3D11DeviceContext_Map(ID3D11DeviceContext* p0, ID3D11Resource* p1, uint p2, uint p3, uint p4, D3D11_MAPPED_SUBRESOURCE* p5);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_Unmap(ID3D11DeviceContext* p0, ID3D11Resource* p1, uint p2);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_VSSetConstantBuffers(ID3D11DeviceContext* p0, uint p1, uint p2, ID3D11Buffer** p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_IASetVertexBuffers(ID3D11DeviceContext* p0, uint p1, uint p2, ID3D11Buffer** p3, uint* p4, uint* p5);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_IASetIndexBuffer(ID3D11DeviceContext* p0, ID3D11Buffer* p1, uint p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_IASetPrimitiveTopology(ID3D11DeviceContext* p0, uint p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_IASetInputLayout(ID3D11DeviceContext* p0, ID3D11InputLayout* p1);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_VSSetShader(ID3D11DeviceContext* p0, ID3D11VertexShader* p1, void* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_PSSetShader(ID3D11DeviceContext* p0, ID3D11PixelShader* p1, void* p2, uint p3);

    [DllImport("stubs", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ID3D11DeviceContext_DrawIndexed(ID3D11DeviceContext* p0, uint p1, uint p2, int p3);

    /// <summary>
    /// The application's message handler: keys, the left button, drags with it held and the wheel go
    /// to the input state at +16; everything else to the default procedure.
    /// </summary>
    internal static unsafe int SystemMessageHandler(SystemClass* t, HWND__* hwnd, uint umsg, uint wparam, int lparam) {
        switch (umsg)
        {
        // WM_KEYDOWN and WM_KEYUP carry the key code in wParam.
        case 256u:
            InputKeyDown((InputClass*)(*(int*)((nint)t + 16)), wparam);
            return 0;
        case 257u:
            InputKeyUp((InputClass*)(*(int*)((nint)t + 16)), wparam);
            return 0;
        // WM_LBUTTONDOWN and WM_MOUSEMOVE carry x in the low word of lParam and y in the high word.
        case 513u:
            InputMouseDown((InputClass*)(*(int*)((nint)t + 16)), (uint)(short)lparam, (uint)(short)(lparam >> 16));
            return 0;
        case 512u:
            if ((wparam & 1) != 0)
            {
                InputMouseMove((InputClass*)(*(int*)((nint)t + 16)), (uint)(short)lparam, (uint)(short)(lparam >> 16));
                return 0;
            }
            break;
        // WM_MOUSEWHEEL carries the signed wheel delta in the high word of wParam.
        case 522u:
            InputMouseWheel((InputClass*)(*(int*)((nint)t + 16)), ((short)(wparam >> 16) > 0) ? 1 : (-1));
            return 0;
        }
        return DefWindowProcW(hwnd, umsg, wparam, lparam);
    }

    /// <summary>
    /// Draws one frame: the viewer's image is copied into the array of the back buffer's CUDA
    /// resource (+172) with mode as the copy kind, then the swap chain (+136) presents it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool D3DRender(D3DClass* t, ViewerClass* viewer, uint mode) {
        if (t == null || viewer == null || *(int*)((nint)t + 136) == 0 || *(int*)((nint)t + 172) == 0)
        {
            return false;
        }
        cudaGraphicsResource** resources = (cudaGraphicsResource**)((nint)t + 172);
        if (cudaGraphicsMapResources(1, resources, null) != cudaError.cudaSuccess)
        {
            return false;
        }
        int array = 0;
        bool flag = cudaGraphicsSubResourceGetMappedArray((cudaArray**)(&array), (cudaGraphicsResource*)(*(int*)resources), 0u, 0u) == cudaError.cudaSuccess && cudaMemcpyToArray((cudaArray*)array, 0u, 0u, ViewerGetImageBuffer(viewer), (uint)(*(int*)((nint)viewer + 136) * *(int*)((nint)viewer + 132) * 3), (cudaMemcpyKind)mode) == cudaError.cudaSuccess;
        if (cudaGraphicsUnmapResources(1, resources, null) != cudaError.cudaSuccess || !flag)
        {
            return false;
        }
        return IDXGISwapChain_Present((IDXGISwapChain*)(*(int*)((nint)t + 136)), 0u, 0u) >= 0;
    }

    /// <summary>
    /// Unregisters the back buffer's CUDA resource, then releases and zeroes the Direct3D objects in
    /// the slots D3DConstruct zeroes, the swap chain at +136 last.
    /// </summary>
    internal static unsafe void D3DShutdown(D3DClass* t) {
        if (*(int*)((nint)t + 172) != 0)
        {
            cudaGraphicsUnregisterResource((cudaGraphicsResource*)(*(int*)((nint)t + 172)));
            *(int*)((nint)t + 172) = 0;
        }
        for (int num = 188; num >= 136; num -= 4)
        {
            if (num <= 156 || num >= 176)
            {
                ReleaseSlot((void*)((nint)t + num));
            }
        }
    }

    /// <summary>
    /// Releases the Direct3D object in a 4-byte slot, if there is one, and zeroes the slot.
    /// </summary>
    internal static unsafe void ReleaseSlot(void* slot) {
        if (*(int*)slot != 0)
        {
            IUnknown_Release((void*)(*(int*)slot));
            *(int*)slot = 0;
        }
    }

    internal static void ShutDownKernels() {
        kernelShutDown();
    }

    internal static void ResetDevice() {
        cudaDeviceReset();
    }

    /// <summary>
    /// Loads the model file: a vertex count, then x y z for each vertex. The vertices are kept at
    /// +24, the vertex count at +16 and the index count (one index a vertex) at +20.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ModelLoad(ModelClass* t, sbyte* filename) {
        float[] array;
        try
        {
            string[] array2 = File.ReadAllText(new string(filename)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int num = int.Parse(array2[0], CultureInfo.InvariantCulture);
            array = new float[num * 3];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = float.Parse(array2[i + 1], CultureInfo.InvariantCulture);
            }
        }
        catch (SystemException)
        {
            return false;
        }
        float* ptr = (float*)@new((uint)(array.Length * 4));
        Marshal.Copy(array, 0, (IntPtr)ptr, array.Length);
        *(int*)((nint)t + 24) = (int)ptr;
        *(int*)((nint)t + 16) = array.Length / 3;
        *(int*)((nint)t + 20) = array.Length / 3;
        return true;
    }

    /// <summary>
    /// Makes the vertex buffer (+0) from the vertices and the index buffer (+4) from the indices
    /// 0, 1, 2, ... on the device.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ModelInitializeBuffers(ModelClass* t, ID3D11Device* device) {
        int num = *(int*)((nint)t + 20);
        // D3D11_BUFFER_DESC: byte width, usage (0, default), bind flags (1 vertex, 2 index), CPU access.
        D3D11_BUFFER_DESC desc = default(D3D11_BUFFER_DESC);
        D3D11_SUBRESOURCE_DATA data = default(D3D11_SUBRESOURCE_DATA);
        *(int*)(&desc) = *(int*)((nint)t + 16) * 12;
        *(int*)((nint)(&desc) + 8) = 1;
        *(int*)(&data) = *(int*)((nint)t + 24);
        if (ID3D11Device_CreateBuffer(device, &desc, &data, (ID3D11Buffer**)t) < 0)
        {
            return false;
        }
        uint* ptr = (uint*)@new((uint)(num * 4));
        for (int i = 0; i < num; i++)
        {
            ptr[i] = (uint)i;
        }
        *(int*)(&desc) = num * 4;
        *(int*)((nint)(&desc) + 8) = 2;
        *(int*)(&data) = (int)ptr;
        int result = ID3D11Device_CreateBuffer(device, &desc, &data, (ID3D11Buffer**)((nint)t + 4));
        delete(ptr);
        return result >= 0;
    }

    internal static unsafe void ModelRenderBuffers(ModelClass* t, ID3D11DeviceContext* deviceContext) {
        uint stride = 12u;
        uint offset = 0u;
        ID3D11DeviceContext_IASetVertexBuffers(deviceContext, 0u, 1u, (ID3D11Buffer**)t, &stride, &offset);
        // 42 is DXGI_FORMAT_R32_UINT and 4 D3D11_PRIMITIVE_TOPOLOGY_TRIANGLELIST.
        ID3D11DeviceContext_IASetIndexBuffer(deviceContext, (ID3D11Buffer*)(*(int*)((nint)t + 4)), 42u, 0u);
        ID3D11DeviceContext_IASetPrimitiveTopology(deviceContext, 4u);
    }

    internal static unsafe void ModelShutdown(ModelClass* t) {
        for (int num = 4; num >= 0; num -= 4)
        {
            ReleaseSlot((void*)((nint)t + num));
        }
        if (*(int*)((nint)t + 24) != 0)
        {
            delete((void*)(*(int*)((nint)t + 24)));
            *(int*)((nint)t + 24) = 0;
        }
    }

    /// <summary>
    /// Writes the three matrices, transposed for the shader, into the matrix buffer at +12 and binds
    /// it to the vertex shader. False when the buffer cannot be mapped.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DepthShaderSetParameters(DepthShaderClass* t, ID3D11DeviceContext* deviceContext, D3DXMATRIX worldMatrix, D3DXMATRIX viewMatrix, D3DXMATRIX projectionMatrix) {
        D3DXMatrixTranspose(&worldMatrix, &worldMatrix);
        D3DXMatrixTranspose(&viewMatrix, &viewMatrix);
        D3DXMatrixTranspose(&projectionMatrix, &projectionMatrix);
        D3D11_MAPPED_SUBRESOURCE mapped = default(D3D11_MAPPED_SUBRESOURCE);
        ID3D11Resource* buffer = (ID3D11Resource*)(*(int*)((nint)t + 12));
        // 4 is D3D11_MAP_WRITE_DISCARD.
        if (ID3D11DeviceContext_Map(deviceContext, buffer, 0u, 4u, 0u, &mapped) < 0)
        {
            return false;
        }
        D3DXMATRIX* ptr = (D3DXMATRIX*)(*(int*)(&mapped));
        *ptr = worldMatrix;
        ptr[1] = viewMatrix;
        ptr[2] = projectionMatrix;
        ID3D11DeviceContext_Unmap(deviceContext, buffer, 0u);
        ID3D11DeviceContext_VSSetConstantBuffers(deviceContext, 0u, 1u, (ID3D11Buffer**)((nint)t + 12));
        return true;
    }

    /// <summary>
    /// Binds the input layout (+8), the vertex shader (+0) and the pixel shader (+4), then draws.
    /// </summary>
    internal static unsafe void DepthShaderRenderShader(DepthShaderClass* t, ID3D11DeviceContext* deviceContext, int indexCount) {
        ID3D11DeviceContext_IASetInputLayout(deviceContext, (ID3D11InputLayout*)(*(int*)((nint)t + 8)));
        ID3D11DeviceContext_VSSetShader(deviceContext, (ID3D11VertexShader*)(*(int*)t), null, 0u);
        ID3D11DeviceContext_PSSetShader(deviceContext, (ID3D11PixelShader*)(*(int*)((nint)t + 4)), null, 0u);
        ID3D11DeviceContext_DrawIndexed(deviceContext, (uint)indexCount, 0u, 0);
    }

    internal static unsafe void DepthShaderShutdownShader(DepthShaderClass* t) {
        for (int num = 12; num >= 0; num -= 4)
        {
            ReleaseSlot((void*)((nint)t + num));
        }
    }
}
