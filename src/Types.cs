/*
 * Declares the native types that the Module1 methods use only through pointers, plus the enums and
 * managed classes used at module load and unload. The structs carry no fields but a fixed Size
 * matching the native object, because code such as ModelLoad, D3DRender and FileBufEndWrite
 * reaches members as pointer plus byte offset, so the offsets used there must stay inside each
 * Size. The enums name only the values that this code compares against or casts to. The b
 * namespace holds the progress states that zb steps through, two exception types, and
 * ModuleUninitializer for unload handlers.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct GraphicsClass
{
}

/// <summary>
/// Four 4-byte slots: vertex shader +0, pixel shader +4, input layout +8 and matrix buffer +12;
/// DepthShaderShutdownShader releases them from +12 down to +0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct DepthShaderClass
{
}

/// <summary>
/// SystemMessageHandler reads the input object pointer from +16 of these 28 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct SystemClass
{
}

/// <summary>
/// Vertex buffer +0 and index buffer +4 are COM slots, +16 and +20 hold the vertex and index
/// counts, and +24 holds the vertex array; ModelLoad sets both counts equal, so 36 floats read give
/// 12 vertices and 12 indices.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct ModelClass
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct StopWatchInterface
{
}

/// <summary>
/// StopWatchConstruct fills +8 through +47, ending with the double at +40; the bytes after that, up
/// to 56, are not touched there.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal struct StopWatchWin
{
}

[StructLayout(LayoutKind.Sequential, Size = 292)]
[NativeCppClass]
internal struct InputClass
{
}

/// <summary>
/// The swap chain pointer sits at +136 and the CUDA resource at +172; D3DShutdown walks 4-byte
/// slots from +188 down to +136, skipping +160 to +172, so +188 is the last slot inside these 192
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 192)]
[NativeCppClass]
internal struct D3DClass
{
}

/// <summary>
/// D3DRender multiplies the ints at +136 and +132 by 3 to get the byte count to copy, so 640 and
/// 480 give 921600 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 528)]
[NativeCppClass]
internal struct ViewerClass
{
}

[StructLayout(LayoutKind.Sequential, Size = 528)]
[NativeCppClass]
internal struct VisualViewerClass
{
}

[StructLayout(LayoutKind.Sequential, Size = 132)]
[NativeCppClass]
internal struct TextFileReader
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CameraClass
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct dr
{
}

/// <summary>
/// Three packed floats, 12 bytes: the same stride that ModelRenderBuffers binds and that
/// ModelInitializeBuffers multiplies the vertex count by.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct float3
{
    internal float x;

    internal float y;

    internal float z;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct uchar4
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct VC_Params
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct RC_Params
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HMENU__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HICON__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDROP__
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HACCEL__
{
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct tagMSG
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct tagRECT
{
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct tagWNDCLASSEXW
{
}

[StructLayout(LayoutKind.Sequential, Size = 88)]
[NativeCppClass]
internal struct tagOFNW
{
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct tagMENUITEMINFOW
{
}

/// <summary>
/// StopWatchConstruct reads this as one 64-bit count of performance counter ticks per second.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _LARGE_INTEGER
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _GUID
{
}

/// <summary>
/// FileBufEndWrite writes to a file of this type through the pointer at +84 of a file buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct _iobuf
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// Sixteen floats; DepthShaderSetParameters writes three of these back to back, 192 bytes, into the
/// mapped matrix buffer.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct D3DXMATRIX
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct D3DXVECTOR3
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct D3DXQUATERNION
{
}

/// <summary>
/// The interface types are opaque: the code holds them only as pointers kept in 4-byte slots and
/// handed to the stub imports.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11Device
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11DeviceContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11Resource
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct IDXGIAdapter
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct IDXGISwapChain
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D10Blob
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3DInclude
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3DX11ThreadPump
{
}

[StructLayout(LayoutKind.Sequential, Size = 60)]
[NativeCppClass]
internal struct DXGI_SWAP_CHAIN_DESC
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _D3D_SHADER_MACRO
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11Buffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11InputLayout
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11VertexShader
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct ID3D11PixelShader
{
}

/// <summary>
/// ModelInitializeBuffers zeroes this and sets only the byte width at +0 and the bind flags at +8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct D3D11_BUFFER_DESC
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct D3D11_SUBRESOURCE_DATA
{
}

/// <summary>
/// DepthShaderSetParameters reads the mapped data pointer from +0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct D3D11_MAPPED_SUBRESOURCE
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct cudaArray
{
}

/// <summary>
/// D3DRender maps one of these, reads its array and unmaps it on each frame; D3DShutdown
/// unregisters it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct cudaGraphicsResource
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct CUstream_st
{
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct cudaChannelFormatDesc
{
}

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct cudaExtent
{
}

[StructLayout(LayoutKind.Sequential, Size = 160)]
[NativeCppClass]
internal struct cudaMemcpy3DParms
{
}

/// <summary>
/// Only success is named; D3DRender treats every other value as failure.
/// </summary>
internal enum cudaError
{
    cudaSuccess
}

/// <summary>
/// D3DRender casts its mode argument to this type, so 1 selects a host-to-device copy of the viewer
/// image.
/// </summary>
internal enum cudaMemcpyKind
{
    cudaMemcpyHostToHost,
    cudaMemcpyHostToDevice,
    cudaMemcpyDeviceToHost,
    cudaMemcpyDeviceToDevice
}

internal enum cudaChannelFormatKind
{
    cudaChannelFormatKindSigned
}

internal enum D3D_DRIVER_TYPE
{
    D3D_DRIVER_TYPE_UNKNOWN
}

internal enum D3D_FEATURE_LEVEL
{
    D3D_FEATURE_LEVEL_11_0 = 45056
}

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [NativeCppClass]
    internal struct am
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct cb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct ct
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct cv
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct cz
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct cw
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct cx
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct cy
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 60)]
    [NativeCppClass]
    internal struct ap
    {
    }

    /// <summary>
    /// StringStreamDestroy reaches this 68-byte buffer by stepping 76 bytes back from its argument.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 68)]
    [NativeCppClass]
    internal struct dd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 176)]
    [NativeCppClass]
    internal struct dc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 88)]
    [NativeCppClass]
    internal struct aq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 96)]
    [NativeCppClass]
    internal struct an
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 92)]
    [NativeCppClass]
    internal struct ar
    {
    }

    /// <summary>
    /// UseCodecvt returns the shared facet as this type, and FileBufEndWrite passes the one at +68
    /// of a file buffer to CodecvtUnshift.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct ao
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct ios_base
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct codecvt_base
    {
    }

    /// <summary>
    /// FacetNodeDestroy reads the facet pointer from +4, drops a reference, and destroys and
    /// deletes the facet only when FacetDecref returns non-null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct _Fac_node
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Container_base0
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Bool_struct
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    [NativeCppClass]
    internal struct _Nonscalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct exception
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    [NativeCppClass]
    internal struct bad_cast
    {
    }

    /// <summary>
    /// FileBufEndWrite uses the converter at +68, the write flag at +73, the conversion state at
    /// +76 and the file at +84 within these 88 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 88)]
    [NativeCppClass]
    internal struct ch
    {
        internal enum _Initfl
        {
            _Newfl,
            _Openfl,
            _Closefl
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct locale
    {
        [StructLayout(LayoutKind.Sequential, Size = 1)]
        [NativeCppClass]
        internal struct _Locimp
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        internal struct facet
        {
        }

        [StructLayout(LayoutKind.Sequential, Size = 4)]
        [NativeCppClass]
        internal struct id
        {
        }
    }
}

namespace msclr.interop.details
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct cr
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct cs
    {
    }
}

namespace b
{
    /// <summary>
    /// zb receives a pointer to this and passes the same address to GcRootSet as the place for each
    /// phase's failure message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    internal struct LanguageSupport
    {
    }

    internal class ThisModule
    {
    }

    internal class Progress
    {
        /// <summary>
        /// zb sets a phase to Started before its steps and to Finished after them, so a throw
        /// leaves that phase at Started.
        /// </summary>
        internal enum State
        {
            NotStarted,
            Started,
            Finished
        }
    }

    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message)
            : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// A second exception kept beside the inner one, set by the constructor and settable later.
        /// </summary>
        public Exception NestedException { get; set; }

        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }

    /// <summary>
    /// The handlers registered for the module's unload, run newest first when the domain unloads or
    /// the process exits.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Created once when the type initializes, which is when RunHandlers is subscribed to both
        /// events.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            // Subscribed to both events; the first event empties the stack, so the second finds
            // nothing to run.
            AppDomain.CurrentDomain.DomainUnload += RunHandlers;
            AppDomain.CurrentDomain.ProcessExit += RunHandlers;
        }

        internal void AddHandler(EventHandler handler)
        {
            Push(handler);
        }

        private void RunHandlers(object source, EventArgs arguments)
        {
            // Pops until the stack is empty, so handlers pushed by a running handler also run, and
            // a handler that throws leaves the rest on the stack.
            while (Count != 0)
            {
                ((EventHandler)Pop())(source, arguments);
            }
        }
    }
}
